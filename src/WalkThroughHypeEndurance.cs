/*
 * Plays the hype-endurance walk-through. It reveals meter captions at 3 s steps and moves the real
 * attention meter to match. Start builds the translated prefab hidden, then starts the coroutine.
 * The coroutine shows the meter caption, then full, then empty with a drop, then fill with a
 * partial refill. It adds the rest of the attention back before EndWalkThrough, 15 s after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WalkThroughHypeEndurance : WalkThrough 
{
	private PackedSprite Arrow;
	private PackedSprite Empty;
	private PackedSprite Fill;
	private PackedSprite Full;
	private PackedSprite Meter;

	private AttentionMeter attentionMeter;

	private void Awake()
	{
		// Fetched in Awake at the path Interface/AttentionMeter, so the coroutine can move the
		// meter without another lookup.
		attentionMeter = GameObject.Find("Interface/AttentionMeter").GetComponent<AttentionMeter>();
	}	
		
	private void Start()
	{
		Init();
		
		GameObject tutorial = (GameObject)Instantiate( LanguageManager.instance.GetTranslatedResource("Hype") );
		tutorial.name = "HypeEndurance";
		tutorial.transform.parent = transform;
		tutorial.transform.localPosition = Vector3.zero;
		tutorial.transform.localRotation = new Quaternion(0,0,0,0);
		tutorial.transform.localScale = new Vector3(1,1,1);
		HidePackedChildren( tutorial, true );
		
        Arrow = tutorial.transform.FindChild("arrow").gameObject.GetComponent<PackedSprite>();
        Empty = tutorial.transform.FindChild("empty").gameObject.GetComponent<PackedSprite>();
        Fill = tutorial.transform.FindChild("fill").gameObject.GetComponent<PackedSprite>();
        Full = tutorial.transform.FindChild("full").gameObject.GetComponent<PackedSprite>();
        Meter = tutorial.transform.FindChild("meter").gameObject.GetComponent<PackedSprite>();
		
		
		StartCoroutine( "DoWalkThroughHypeEndurance" );
	}
	
	public override void Tap(Finger f)
	{
		if (awaitingTap)
		{
			
		}
	}
	
	IEnumerator DoWalkThroughHypeEndurance()
	{
		yield return new WaitForSeconds( 3 );
		
        Arrow.Hide(false);
        Meter.Hide(false);
        
		yield return new WaitForSeconds( 3 );
		
        Meter.Hide(true);
        Full.Hide(false);
        
		yield return new WaitForSeconds( 3 );
		
        Full.Hide(true);
        Empty.Hide(false);
        
		// The three AddAttention calls sum to zero (-90 + 55 + 35). Unless the meter clamps, it
		// ends where it began.
		attentionMeter.AddAttention(-90);
		
		yield return new WaitForSeconds( 3 );
		
		Empty.Hide(true);
        Fill.Hide(false);
        
		// Refills part of the drop while the fill caption is shown. The last 35 follows just
		// before the walk-through ends.
		attentionMeter.AddAttention(55);
		
		yield return new WaitForSeconds( 3 );
		
		attentionMeter.AddAttention(35);
		EndWalkThrough();
	}
}
