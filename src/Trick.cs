/*
 * Describes one juggling trick as a ScriptableObject: its animation and fail clips, kick and
 * receive times within the clip, difficulty, points, allowed players, types and the tricks that
 * may follow it. Instantiate resets the arrays and adds a Kick event to the animation clip;
 * SetReceiveLocator later adds a Receive event. AddEvent changes the clip itself, so each of these
 * calls adds another event. The Add methods grow arrays one slot at a time, and SelectNextTrick
 * picks a follow-up at random.
 */
using System;
using UnityEngine;

[Serializable]
public class Trick : ScriptableObject, System.ICloneable
{
	private string trickName;
	private Trick[] possibleNextMoves;
	protected float kickPoint;
	protected float receivePoint;
	private AnimationState animState;
	private AnimationState animFail;
	private EDIFFICULTYLEVEL difficultyLevel;
	private GameObject receiveLocator;
	private float points;
	/// <summary>
	/// Starts empty so CanBeExecutedByPlayer can run before Instantiate; Instantiate replaces it
	/// with another empty array.
	/// </summary>
	public EPLAYER[] players = new EPLAYER[] {};
	
	private string formattedTrickname;
	
	protected ETRICKTYPE[] trickTypes;
	
	/// <summary>
	/// Same setup as the overload below, except that points is left unchanged.
	/// </summary>
	public void Instantiate(string trickName, float receivePoint, float kickPoint, AnimationState animState, EDIFFICULTYLEVEL difficultyLevel, AnimationState animFail)
	{	
		this.possibleNextMoves = new Trick[0];
		this.trickTypes = new ETRICKTYPE[0];
		this.players = new EPLAYER[0];
		
		this.trickName = trickName;
		this.kickPoint = kickPoint;
		this.receivePoint = receivePoint;
		this.animState = animState;
		this.animFail = animFail;
		this.difficultyLevel = difficultyLevel;
		
		// Kick fires at kickPoint seconds into animState's clip, with this trick as the object
		// parameter, so animState must be non-null here.
		AnimationEvent eventKick = new AnimationEvent();
        eventKick.functionName = "Kick";
        eventKick.time = this.kickPoint;
        eventKick.objectReferenceParameter = this;
        this.animState.clip.AddEvent(eventKick);
	}
	
	public void Instantiate(string trickName, float receivePoint, float kickPoint, AnimationState animState, EDIFFICULTYLEVEL difficultyLevel, AnimationState animFail, float points)
	{	
		this.points = points;
		this.possibleNextMoves = new Trick[0];
		this.trickTypes = new ETRICKTYPE[0];
		this.players = new EPLAYER[0];
		
		this.trickName = trickName;
		this.kickPoint = kickPoint;
		this.receivePoint = receivePoint;
		this.animState = animState;
		this.animFail = animFail;
		this.difficultyLevel = difficultyLevel;
		
		AnimationEvent eventKick = new AnimationEvent();
        eventKick.functionName = "Kick";
        eventKick.time = this.kickPoint;
        eventKick.objectReferenceParameter = this;
        this.animState.clip.AddEvent(eventKick);
	}
	
	public void SetName(string s)
	{
		formattedTrickname = s;	
	}
	
	/// <summary>
	/// Returns the name given to SetName; trickName from Instantiate is kept in a separate field.
	/// </summary>
	public string GetName()
	{
		return formattedTrickname;	
	}
	
	public float GetPoints()
	{
		return points;	
	}
	
	public object Clone()
	{
	    // Shallow copy: the clone starts with the same array and AnimationState references as the
	    // source, and each Add method replaces the array only on the object it is called on.
	    return this.MemberwiseClone();
	}
	
	public void SetAnimationState(AnimationState state)
	{
		animState = state;
	}
	
	public void SetAnimFail(AnimationState fail)
	{
		animFail = fail;
	}
	
	public AnimationState GetFailClip()
	{
		return animFail;	
	}
	
	public bool CanBeExecutedByPlayer(EPLAYER player)
	{
		// E_P_ALL matches whether it is the argument or any entry in players; an empty players
		// list rejects every other player.
		if(player == EPLAYER.E_P_ALL)
		{
			return true;	
		}
		
		foreach(EPLAYER p in players)
		{
			if(p == EPLAYER.E_P_ALL)
			{
				return true;	
			}
			
			if(p == player)
			{
				return true;	
			}
		}
		
		return false;
	}
	
	public void SetReceiveLocator(GameObject locator)
	{
		receiveLocator = locator;
		
		// With equal receive and kick times no Receive event is added, leaving only Kick at that
		// moment.
		if(kickPoint != receivePoint)
		{
			//Create an animation event for the receiving time
			AnimationEvent eventReceive = new AnimationEvent();
	        eventReceive.functionName = "Receive";
			eventReceive.objectReferenceParameter = receiveLocator;
	        eventReceive.time = receivePoint;
	        animState.clip.AddEvent(eventReceive);
		}
	}
	
	public GameObject GetReceiveLocator()
	{
		return receiveLocator;
	}
	
	public void AddPossibleNextMove(Trick move)
	{
		Array.Resize<Trick>(ref possibleNextMoves, possibleNextMoves.Length + 1);
		possibleNextMoves[possibleNextMoves.Length - 1] = move;
	}
	
	public void AddPlayer(EPLAYER player)
	{
		Array.Resize<EPLAYER>(ref players, players.Length + 1);
		players[players.Length - 1] = player;
	}
	
	public void AddTrickType(ETRICKTYPE trickType)
	{
		Array.Resize<ETRICKTYPE>(ref trickTypes, trickTypes.Length + 1);
		trickTypes[trickTypes.Length - 1] = trickType;
	}
	
	public string GetFormattedName()
	{
		return formattedTrickname;
	}
	
	public override string ToString()
	{
		// Uses the virtual getClipName, so a BalanceTrick reports its start clip name.
		return getClipName();
	}
	
	public virtual string getClipName()
	{
		return animState.clip.name;	
	}
	
	public float GetKickTime()
	{
		return kickPoint;	
	}
	
	public float GetReceiveTime()
	{
		return receivePoint;	
	}
	
	public Trick SelectNextTrick(float timeLeft)
	{
		// Integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can come
		// up; timeLeft is not read. With no moves, Range(0, 0) returns 0 and the lookup throws
		// IndexOutOfRangeException.
		return possibleNextMoves[UnityEngine.Random.Range(0, possibleNextMoves.Length)];
	}
	
	/// <summary>
	/// Clip length in seconds, the same time base as the kick and receive points.
	/// </summary>
	public float GetTotalTrickTime()
	{
		return animState.clip.length;	
	}
	
	public EDIFFICULTYLEVEL GetDifficultyLevel()
	{
		return difficultyLevel;	
	}
	
	public AnimationState GetAnimState()
	{
		return animState;	
	}
	
	public bool HasTrickType(ETRICKTYPE trickType)
	{
		// Linear scan; a type added twice still matches once.
		foreach(ETRICKTYPE type in trickTypes)
		{
			if(trickType == type)
			{
				return true;
			}
		}
		
		return false;
	}
}
