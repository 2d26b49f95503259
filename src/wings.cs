using UnityEngine;

public class wings : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		animation.Play("wings");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
