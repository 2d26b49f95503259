/*
 * Relays the start and end of the swipe tutorial to subscribers of ShowSwipeInstructions as true
 * or false. Both start overloads ignore their arguments, and the hype tutorial methods have empty
 * bodies.
 */
using UnityEngine;

public class GestureTutorialManager : MonoBehaviour 
{
	public GameObject GestureTutorialPrefab;

	GestureTutorial normalSwipe;
	GestureTutorial[] doubleSwipe = new GestureTutorial[2] {null, null};
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void StartNormalSwipeTutorial(EDIRECTION direction, float distance, bool loop)
	{	
		// The event is null when nothing is subscribed; this check avoids a NullReferenceException
		// when raising it.
		if(ShowSwipeInstructions != null)
		{
			ShowSwipeInstructions(true);
		}
			
	}
	
	public void StartNormalSwipeTutorial(Vector3 startPos, EDIRECTION direction, float distance, bool loop)
	{	
		if(ShowSwipeInstructions != null)
		{
			ShowSwipeInstructions(true);
		}
	}
	
	public void EndNormalSwipeTutorial()
	{
		if(ShowSwipeInstructions != null)
		{
			ShowSwipeInstructions(false);
		}
	}
	
	public void StartHypeSwipeTutorial()
	{
		
	}
	
	public void EndHypeSwipeTutorial()
	{
		
	}
	
	/// <summary>
	/// Raised with true by either start overload and with false by EndNormalSwipeTutorial.
	/// </summary>
	public event SimpleBoolDelegate ShowSwipeInstructions;
}
