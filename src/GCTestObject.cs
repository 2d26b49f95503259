/*
 * Names its game object after its class and shows each received string in a GUI text.
 */
using UnityEngine;

public class GCTestObject : MonoBehaviour 
{
	public GUIText statusText; 
	
	private void Awake()
	{
		gameObject.name = this.GetType().ToString(); 		
	}

	public void receiveTime( string data )
	{
		statusText.text = data; 
	}
}
