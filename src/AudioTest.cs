using UnityEngine;

/// <summary>
/// Any touch on any frame loads the frontend scene.
/// </summary>
public class AudioTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount>0)
		{
			Application.LoadLevel("0Frontend_old");
		}
	}
}
