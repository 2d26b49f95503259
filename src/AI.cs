/*
 * Drives the computer opponent in freestyle modes: each call to SelectTrick picks the opponent's
 * next trick and rolls the dice for its scoring, a dropped ball, a hype gesture and a balance
 * move. Update advances three timers (special, hype, balance) while activated, and SelectTrick
 * reads and resets them, so special and hype picks depend on Activate having started the clock.
 * Start turns the whole object off in other modes, finds the scene managers by object name and
 * resolves the opponent character and its AnimManager. Reset repeats that lookup after zeroing the
 * timers. All points go to the ScoreManager's opponent side.
 */
using System;
using UnityEngine;


public class AI : MonoBehaviour
{
	private float timeSinceLastSpecial;
	
	private float timeSinceLastHype;
	
	/// <summary>
	/// Seconds of activated time that must pass before a hype trick may be rolled; Start lowers it
	/// to 10 in showdown mode.
	/// </summary>
	private int requiredTimePassedForHypeTrick = 20;
	
	/// <summary>
	/// The chances below are tested as roll &lt;= p*100 with an integer roll in 0..99, so each
	/// admits one extra value: .05 passes on 6 of 100 rolls.
	/// </summary>
	private float hypePossibiltyPerTrick = .05f;
	
	private float failPossibility = .015f;

	private float balancePossibility = .03f;

	private int requiredTimePassedForBalance = 20;

	private float goodPerfectTapPossibility = .7f;

	private TrickManager trickManager;
	
	/// <summary>
	/// The last trick returned, handed back to the trick manager with each new pick.
	/// </summary>
	private Trick prev;
	
	private Trick selected;
	
	private GameManager gameManager;
	
	private AnimManager animManager;
	
	private CharacterManager characterManager;
	
	private ScoreManager scoreManager;
	
	/// <summary>
	/// Update only advances the timers while this is set; Activate and Deactivate toggle it.
	/// </summary>
	private bool activated;
	
	private Character thisCharacter;
	
	private float timeSinceLastBalance;

	private BeatManager beatManager;

	private void Start()
	{
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		this.beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();

		// Only freestyle showdown, freestyle battle and tutorial keep this object; every other
		// mode switches it off and skips the lookups below.
		if (this.gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_SHOWDOWN && this.gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_BATTLE && this.gameManager.gameMode != EGAMEMODES.E_G_TUTORIAL)
		{
			base.gameObject.SetActiveRecursively(false);
			return;
		}

		if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
			this.requiredTimePassedForHypeTrick = 10;

		this.trickManager = GameObject.Find("TrickManager").GetComponent<TrickManager>();
		this.characterManager = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		this.scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();

		// Only battle starts the timers here; in showdown and tutorial they stay at zero until
		// Activate is called.
		if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
			Activate();
		
		if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || this.gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
		{
			// The opponent's AnimManager sits on the first child of its character prefab;
			// SelectTrick needs it for drops, hype and balance.
			this.thisCharacter = this.characterManager.GetCharacterByName(this.gameManager.opponentName);
			this.animManager = this.thisCharacter.playerPrefab.transform.GetChild(0).gameObject.GetComponent<AnimManager>();
		}
	}
	
	public void Reset()
	{
		// Deactivate also clears the balance timer, which Activate leaves untouched.
		Deactivate();
		
		if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
			Activate();
		
		if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || this.gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
		{
			this.thisCharacter = this.characterManager.GetCharacterByName(this.gameManager.opponentName);
			this.animManager = this.thisCharacter.playerPrefab.transform.GetChild(0).gameObject.GetComponent<AnimManager>();
		}
	}
	
	public Trick SelectTrick()
	{
		int roll;
		bool fail = false;

		// The integer overload of Random.Range excludes the top, so the threshold is 6 or 7
		// seconds; once it is passed, a special juggle replaces the normal pick and its full
		// points are added.
		if (this.timeSinceLastSpecial > UnityEngine.Random.Range(6, 8))
		{
			
			this.selected = this.trickManager.SelectRandomTrick(ETRICKTYPE.E_TT_SPECIAL_JUGGLE, this.prev, this.thisCharacter);
			

			this.scoreManager.AddOpponentScore(this.selected.GetPoints());
			
			this.timeSinceLastSpecial = 0f;
		} else
		{
			this.selected = this.trickManager.SelectRandomTrick(ETRICKTYPE.E_TT_JUGGLE, this.prev, this.thisCharacter);
			
			// The integer roll 0..3 is cast to a result; that result's points are added only when
			// scoreRoll lands in 0..40, which is 41 of 100 rolls.
			ERESULT result = (ERESULT)UnityEngine.Random.Range(0, 4);
			
			int scoreRoll = UnityEngine.Random.Range(0, 100);
			
			if (scoreRoll <= 40)
			{
				this.scoreManager.AddOpponentScore(this.scoreManager.GetPointsForResult(result));
			}
			
			roll = UnityEngine.Random.Range(0, 100);
			// failPossibility .015 gives a threshold of 1.5, so only rolls 0 and 1 fail. A fail
			// queues a dropped ball and a missed adjustment, and it skips the tap roll at the end.
			if (roll <= this.failPossibility * 100f)
			{
				fail = true;
				this.animManager.DropBallNextMove();
				this.scoreManager.AdjustOpponentScore(ERESULT.E_R_MISSED);
			}
		}
		
		// This is checked after the special or juggle pick, so a hype trick overrides that pick;
		// points from the overridden pick have already been added.
		if (this.timeSinceLastHype > this.requiredTimePassedForHypeTrick)
		{
			GestureTrick gestureTrick = null;
			
			roll = UnityEngine.Random.Range(0, 100);
			
			if (roll <= this.hypePossibiltyPerTrick * 100f)
			{
				this.selected = this.trickManager.SelectRandomHypeTrick(this.thisCharacter);
				
				gestureTrick = (GestureTrick)this.selected;
				
				this.scoreManager.AddOpponentScore(gestureTrick.GetPoints());
				
				this.animManager.timePassed = 0f;
				
				this.timeSinceLastHype = 0f;
			}
		}

		if (this.timeSinceLastBalance > this.requiredTimePassedForBalance)
		{
			
			roll = UnityEngine.Random.Range(0, 100);
			// Besides the 4-in-100 roll, a balance starts only while more than 15 seconds of the
			// clip remain to play.
			if (roll <= this.balancePossibility * 100f && beatManager.song.clip.length - beatManager.song.time > 15f)
			{
					this.animManager.TriggerBalance(this.trickManager.SelectBalanceTrick(this.animManager.GetJuggleArea(), this.thisCharacter));
					this.timeSinceLastBalance = 0f;
			}
		}

		// Tutorial replaces whatever was chosen above with a plain juggle trick; the scores and
		// the drop already rolled stay.
		if (this.gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
		{
			this.selected = this.trickManager.SelectRandomTrick(ETRICKTYPE.E_TT_JUGGLE, this.prev, this.thisCharacter);

		}

		if (!fail)
		{
			roll = UnityEngine.Random.Range(0, 100);
			
			// goodPerfectTapPossibility .7 admits rolls 0..70; within that band a second roll of
			// 0..40 picks result 1, otherwise result 0.
			if (roll <= this.goodPerfectTapPossibility * 100f)
			{
				int index = 0;
				roll = UnityEngine.Random.Range(0, 100);
				
				if (roll <= 40)
				{
					index = 1;
				}
				
				this.scoreManager.AdjustOpponentScore((ERESULT)index);
			}
			else
			{
				roll = UnityEngine.Random.Range(2, 3);
				this.scoreManager.AdjustOpponentScore((ERESULT)roll);
			}

		}
		
		this.prev = this.selected;
		
		return this.selected;
	}
	
	private void Update()
	{
		if (this.activated)
		{
			this.timeSinceLastSpecial += Time.deltaTime;
			this.timeSinceLastHype += Time.deltaTime;
			this.timeSinceLastBalance += Time.deltaTime;
		}
	}
	
	public void Activate()
	{
		this.activated = true;
		this.timeSinceLastSpecial = 0f;
		this.timeSinceLastHype = 0f;
	}
	
	public void Deactivate()
	{
		this.activated = false;
		this.timeSinceLastSpecial = 0f;
		this.timeSinceLastHype = 0f;
		this.timeSinceLastBalance = 0f;
	}
}
