/*
 * Plays the don't-drop-the-ball walk-through as a timed sequence. Start builds the translated
 * prefab with every sprite hidden and caches four of them. The coroutine then reveals captions at
 * 3 s steps while moving the ball interface through the states it describes. Last, it resets that
 * interface and ends the walk-through, 12 s after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WalkThroughDontDropTheBall : WalkThrough 
{
	private PackedSprite Arrow; 
	private PackedSprite Chances; 
	private PackedSprite Lose;
	private PackedSprite MissLose;
	
	private DontDropGui dontDropGUI;
	
	private void Awake()
	{
		// Looked up in Awake, before Start calls Init, so the Interface/Balls object must already
		// exist when this component wakes.
		dontDropGUI = GameObject.Find("Interface/Balls").GetComponent<DontDropGui>();
	}	
		
	private void Start()
	{
		Init();
		
		GameObject tutorial = (GameObject)Instantiate( LanguageManager.instance.GetTranslatedResource("DontDrop") );
		tutorial.name = "DontDropTheBall";
		tutorial.transform.parent = transform;
		tutorial.transform.localPosition = Vector3.zero;
		tutorial.transform.localRotation = new Quaternion(0,0,0,0);
		tutorial.transform.localScale = new Vector3(1,1,1);
		HidePackedChildren( tutorial, true );
		
		Arrow = tutorial.transform.FindChild("arrow").gameObject.GetComponent<PackedSprite>();
		Chances = tutorial.transform.FindChild("chances").gameObject.GetComponent<PackedSprite>();
		Lose = tutorial.transform.FindChild("lose").gameObject.GetComponent<PackedSprite>();
		MissLose = tutorial.transform.FindChild("missLose").gameObject.GetComponent<PackedSprite>();
		
		
		
		StartCoroutine( "DoWalkThroughDontDrop" );
	}
	
	public override void Tap(Finger f)
	{
		if (awaitingTap)
		{
			
		}
	}
	
	IEnumerator DoWalkThroughDontDrop()
	{
		yield return new WaitForSeconds( 3 );

        Arrow.Hide(false);
        Chances.Hide(false);
		
		yield return new WaitForSeconds( 3 );
		
        Chances.Hide(true);
        MissLose.Hide(false);
		// Keeps the ball interface in step with the miss caption shown just above.
		dontDropGUI.UpdateGui(1);
		
		yield return new WaitForSeconds( 3 );
		
        MissLose.Hide(true);
        Lose.Hide(false);
		// Moves the ball interface on to the losing state that the Lose caption describes.
		dontDropGUI.UpdateGui(3);
		
		yield return new WaitForSeconds( 3 );
		
		// Restores the ball interface changed above before control goes back to the game.
		dontDropGUI.Reset();
		EndWalkThrough();
	}
}
