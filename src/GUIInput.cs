using UnityEngine;

/// <summary>
/// Attaching this adds no behaviour; both callbacks are empty.
/// </summary>
public class GUIInput : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
