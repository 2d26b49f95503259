/*
 * Extends the base trick into a three-phase balance move with a start clip, a loop clip and an end
 * clip, plus left and right loop clips whose names can be read but which get no events here.
 * Instantiate stores the clips, timing and per-second scores, and puts a Kick event on the end
 * clip. SetReceiveLocators should follow it: it fills the three locators, adds Receive events to
 * the three phase clips and a StartBalanceLoop event near the end of the start clip, and tags the
 * trick as a balance. StartAnim, LoopAnim and EndAnim then switch the current clip and the
 * reported receive locator together.
 */
using UnityEngine;

public class BalanceTrick : Trick
{	
	private AnimationState start;
	private AnimationState loop;
	private AnimationState end;
	private AnimationState loopLeft;
	private AnimationState loopRight;
	private AnimationState current;
	
	private GameObject startL;
	private GameObject loopL;
	private GameObject endL;
	private GameObject loopLLeft;
	private GameObject loopLRight;
	
	private string bName;
	
	private GameObject receiveLocator;
	
	private float scorePointsPerSec;
	private float hypePointsPerSec;

    public void Instantiate(AnimationState start, AnimationState loop, AnimationState end, AnimationState loopLeft, AnimationState loopRight, float receivePoint, float kickPoint, float scorePointsPerSec, float hypePointsPerSec)
	{
		// The base Instantiate is not called, so the type list starts empty here;
		// SetReceiveLocators appends the balance type later.
		trickTypes = new ETRICKTYPE[0];
		this.start = start;
		this.loop = loop;
		this.end = end;
		this.loopLeft = loopLeft;
		this.loopRight = loopRight;
		this.receivePoint = receivePoint;
		this.kickPoint = kickPoint;
		this.current = start;
		
		this.hypePointsPerSec = hypePointsPerSec;
		this.scorePointsPerSec = scorePointsPerSec;
		
		// Kick is placed on the end clip at kickPoint seconds, so it fires only during the ending
		// phase and not while starting or looping.
		AnimationEvent eventKick = new AnimationEvent();
        eventKick.functionName = "Kick";
        eventKick.time = kickPoint;
        eventKick.objectReferenceParameter = this;
        this.end.clip.AddEvent(eventKick);
	}
	
	public void SetReceiveLocators(GameObject startLocator, GameObject loopLocator, GameObject endLocator)
	{
		this.startL = startLocator;
		this.loopL = loopLocator;
		this.endL = endLocator;
		
		receiveLocator = startL;
		
	    // AddEvent changes each clip itself, so every further call of this method adds another
	    // full set of events and each of them then fires more than once.
	    AnimationEvent eventRecv1 = new AnimationEvent();
        eventRecv1.functionName = "Receive";
		eventRecv1.objectReferenceParameter = startL;
        eventRecv1.time = this.receivePoint;
        this.start.clip.AddEvent(eventRecv1);
	    AnimationEvent eventRecv2 = new AnimationEvent();
        eventRecv2.functionName = "Receive";
		eventRecv2.objectReferenceParameter = loopL;
        eventRecv2.time = 0.0f;
        this.loop.clip.AddEvent(eventRecv2);
	    AnimationEvent eventRecv3 = new AnimationEvent();
        eventRecv3.functionName = "Receive";
		eventRecv3.objectReferenceParameter = endL;
        eventRecv3.time = 0.1f;
        this.end.clip.AddEvent(eventRecv3);
		
		AnimationEvent eventLoop = new AnimationEvent();
        eventLoop.functionName = "StartBalanceLoop";
		// Example: a 2.0 s start clip gets StartBalanceLoop at 1.9 s, just before that clip
		// finishes.
		eventLoop.time = start.clip.length - 0.1f;
        eventLoop.objectReferenceParameter = this;
        start.clip.AddEvent(eventLoop);
		
		AddTrickType(ETRICKTYPE.E_TT_BALANCE);
	}
	
	public override string getClipName()
	{
		return start.clip.name;	
	}
	
	public AnimationState GetAnim()
	{
		return current;		
	}
	
	public void StartAnim()
	{
		// Clip and locator change together, so GetAnim and GetBalanceLocator report the same
		// phase.
		current = start;
		receiveLocator = startL;
	}
	
	public void LoopAnim()
	{
		current = loop;
		receiveLocator = loopL;
	}
	
	public void EndAnim()
	{
		current = end;
		receiveLocator = endL;
	}
	
	/// <summary>
	/// Returns a clip name, as do the other Get...LocatorName methods below.
	/// </summary>
	public string GetLoopLeftLocatorName()
	{
		return loopLeft.clip.name;	
	}
	
	public string GetLoopRightLocatorName()
	{
		return loopRight.clip.name;	
	}
	
	public GameObject GetBalanceLocator()
	{
		return receiveLocator;
	}
	
	public string GetStartLocatorName()
	{
		return start.clip.name;	
	}
	
	public string GetEndLocatorName()
	{
		return end.clip.name;	
	}
	
	public string GetLoopLocatorName()
	{
		return loop.clip.name;	
	}
	
	public float GetHypePointsPerSec()
	{
		return hypePointsPerSec;	
	}
	
	public float GetScorePointsPerSec()
	{
		return scorePointsPerSec;	
	}
}
