/*
 * Plays the battle walk-through as a timed slide show. Start builds the translated prefab under
 * this object with every sprite hidden. The coroutine then shows the brook sprite after 2 s, swaps
 * it for the camera sprite 3 s later, and ends the walk-through after 3 more seconds, 8 s in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WalkThroughBattle : WalkThrough 
{
	private PackedSprite Brook;
	private PackedSprite Cam;
	
	private void Awake()
	{
	}	
	
	private void Start()
	{
		Init();
		
		GameObject tutorial = (GameObject)Instantiate( LanguageManager.instance.GetTranslatedResource("Battle") );
		tutorial.name = "TimeAttack";
		tutorial.transform.parent = transform;
		tutorial.transform.localPosition = Vector3.zero;
		tutorial.transform.localRotation = new Quaternion(0,0,0,0);
		tutorial.transform.localScale = new Vector3(1,1,1);
		HidePackedChildren( tutorial, true );
		
        Brook = tutorial.transform.FindChild("brook").gameObject.GetComponent<PackedSprite>();
        Cam = tutorial.transform.FindChild("camera").gameObject.GetComponent<PackedSprite>();
		
		// The string must match the coroutine's method name exactly.
		StartCoroutine( "DoWalkThroughBattle" );
	}
	
	public override void Tap(Finger f)
	{
		if (awaitingTap)
		{
			
		}
	}
	
	private IEnumerator DoWalkThroughBattle()
	{
		yield return new WaitForSeconds( 2 );
		
        Brook.Hide(false);
		
		yield return new WaitForSeconds( 3 );
        Brook.Hide(true);
        Cam.Hide(false);
		
		yield return new WaitForSeconds( 3 );
		EndWalkThrough();
	}
}
