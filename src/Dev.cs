using UnityEngine;

public class Dev : ScriptableObject 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// The message is discarded, so calls produce no output.
	/// </summary>
	public static void Log(string log) {
	}
}
