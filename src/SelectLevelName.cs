/*
 * Fades this object's material to full opacity when a SelectedIndexChange message names its
 * LevelNumber, and to 0.1 otherwise. Start subscribes and OnDisable unsubscribes.
 */
using UnityEngine;

public class SelectLevelName : MonoBehaviour 
{
	public int LevelNumber;
	Material DisplayMaterial;

	Color CurrentColor = new Color(0.7f,0.7f,0.7f,1);
	Color CurrentColorWant = new Color(0.7f,0.7f,0.7f,1);


	// Use this for initialization
	void Start () {
	
		DisplayMaterial = gameObject.GetComponent<Renderer>().material;
		Messenger<int>.AddListener("SelectedIndexChange", new Callback<int>(SelectedIndexChange));
	}

	void OnDisable()
	{
		Messenger<int>.RemoveListener("SelectedIndexChange", new Callback<int>(SelectedIndexChange));
	}
	
	void SelectedIndexChange(int index)
	{
		if (index == LevelNumber)
		{
			CurrentColorWant = new Color(1,1f,1f,1f);
		}
		else
		{
			CurrentColorWant = new Color(1,1f,1f,0.1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// Lerp by deltaTime closes roughly that fraction of the remaining gap each frame.
		CurrentColor = Color.Lerp(CurrentColor,CurrentColorWant,Time.deltaTime);

		DisplayMaterial.color = CurrentColor;
	}
}
