/*
 * Plays the time-attack walk-through as a timed sequence. Start builds the translated prefab
 * hidden and caches five sprites. The coroutine turns on the beat manager's walk-through timer,
 * then points the arrow at the timer. Next it shows a warning with a second arrow while triggering
 * the time-left alert for 3. After that it points the first arrow at the score, and finally turns
 * the timer off and ends, 11 s after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WalkThroughTimeAttack : WalkThrough 
{
    private PackedSprite Arrow;
	private PackedSprite Arrow2;
	private PackedSprite Score;
	private PackedSprite Timer;
	private PackedSprite Warning;
	
	private void Awake()
	{
	}	
		
	private void Start()
	{
		
		Init();
		
		GameObject tutorial = (GameObject)Instantiate( LanguageManager.instance.GetTranslatedResource("Time") );
		tutorial.name = "TimeAttack";
		tutorial.transform.parent = transform;
		tutorial.transform.localPosition = Vector3.zero;
		tutorial.transform.localRotation = new Quaternion(0,0,0,0);
		tutorial.transform.localScale = new Vector3(1,1,1);
		HidePackedChildren( tutorial, true );
		
		Arrow = tutorial.transform.FindChild("Arrow").gameObject.GetComponent<PackedSprite>();
        Arrow2 = tutorial.transform.FindChild("Arrow2").gameObject.GetComponent<PackedSprite>();
        Score = tutorial.transform.FindChild("Score").gameObject.GetComponent<PackedSprite>();
        Timer = tutorial.transform.FindChild("Timer").gameObject.GetComponent<PackedSprite>();
        Warning = tutorial.transform.FindChild("Warning").gameObject.GetComponent<PackedSprite>();
	
		StartCoroutine( "DoWalkThroughTimeAttack" );
	}
	
	public override void Tap(Finger f)
	{
		if (awaitingTap)
		{
			
		}
	}
	
	private IEnumerator DoWalkThroughTimeAttack()
	{
		yield return new WaitForSeconds( 2 );
		
		// Paired with WalkthroughShowTimer(false) just before EndWalkThrough, so the timer is only
		// shown during the walk-through.
		beatManager.WalkthroughShowTimer(true);
		
        Arrow.Hide(false);
        Timer.Hide(false);
		
		yield return new WaitForSeconds( 3 );
		
        Arrow.Hide(true);
        Timer.Hide(true);
        
        Warning.Hide(false);
        Arrow2.Hide(false);
        
		// Looks up TimeLeftNotify by name at this moment, so it throws if that object is missing.
		GameObject.Find("TimeLeftNotify").GetComponent<TimeLeftAlert>().ShowAlert(true, 3);
		
		yield return new WaitForSeconds( 3 );
		
        Warning.Hide(true);
        Arrow2.Hide(true);
        
        // The first arrow is reused, now shown beside the score caption.
        Arrow.Hide(false);
        Score.Hide(false);
        
		yield return new WaitForSeconds( 3 );
		
		beatManager.WalkthroughShowTimer(false);
		
		EndWalkThrough();
	}
}
