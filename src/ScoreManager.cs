/*
 * Keeps the human player's score and the rival's score for a match, and turns each timed tap
 * result into points, hype, streaks, combos, ball drops and achievements. adjustScore is the main
 * entry point: it updates counters, scores through assignPoints (which applies the combo and
 * reward multipliers), checks combos through CheckGainedCombo and passes the hype change to the
 * HypeManager. The rival's results go through AdjustOpponentScore and AddOpponentScore, which use
 * separate multipliers. Timed effects such as the 10-second doubling run as coroutines. GetRanking
 * reads the collected counters at the end to grade the run, and Reset returns everything to its
 * starting state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	/// <summary>
	/// Hype gained per result type. Only GOOD, PERFECT and UPPERBODY are above zero, so only those
	/// results extend a streak in adjustScore.
	/// </summary>
	private const float GOOD = 10f;
	private const float PERFECT = 15f;
	private const float LATE = 0f;
	private const float EARLY = 0f;
	private const float MISSED = 0f;
	
	private const float ROTATE = 3.0f;
	private const float UPPERBODY = 3.0f;
	
	/// <summary>
	/// Number of consecutive successes needed before hits add hype. It is also the count of hypes
	/// without a miss that earns an achievement.
	/// </summary>
	private const int REQUIRED_STREAK = 5;
	
	private const int SCORE_PERFECT = 50;
	private const int SCORE_UPPERBODY = 50;
	private const int SCORE_GOOD = 30;
	private const int SCORE_EARLY = 10;
	private const int SCORE_LATE = 10;
	private const int SCORE_MISSED = 0;
	
	private int misses = 0;
	/// <summary>
	/// Counters that decide when the ball is dropped: three consecutive misses in the don't-drop
	/// mode, or five misses since the last drop in any mode.
	/// </summary>
	private int MAX_CONSECUTIVE_MISSES = 3;
	private int MAX_MISSES = 5;
	private int consecutiveMisses = 0;
	private int missesSinceLastDrop = 0;
	
	public int consecutiveSuccesses = 0;
	private int consecutivePerfects = 0;
	private int numTooEarly = 0;
	private int numTooLate = 0;
	private int numGood = 0;
	private int numPerfect = 0;
	private int numUpperbody = 0;

	private int consecutiveAISuccesses = 0;
	private int consecutiveAIPerfects = 0;
	private int numAITooEarly = 0;
	private int numAITooLate = 0;
	private int numAIGood = 0;
	private int numAIPerfect = 0;
	
	public Trick trick;
	public Combo[] combos;
	
	HypeManager hypeManager = null;
	BallScript ballScript = null;
	GUIScript guiScript = null;
	GameManager gameManager = null;
	AnimManager animManager = null;
	AttentionMeter attentionMeter = null;
	
	bool ballDropped = false;
	float opponentScore = 0;
	/// <summary>
	/// Score multipliers. The human's points are multiplied by comboMultiply × rewardMultiply, and
	/// the rival's by opponentMultiplier × comboMultiplyAI.
	/// </summary>
	private float comboMultiply = 1.0f;
	private float comboMultiplyAI = 1.0f;	
	private float rewardMultiply = 1.0f;
	private float opponentMultiplier = 1.0f;	
	public float score = 0;
	public bool allowBallToBeDropped = true;
	private bool canHype = true;
	TextMesh opponentScoreText = null;
	TextMesh text = null;
	Font highRes, lowRes;
	
	//for extinction mode
	int drops = 0;
	DontDropGui dontDropGui = null;
	int longestStreak;
	int timesFlown;
	int timesBalanced;
	int timesHyped;
	bool reachedGolden;
	int numHypesWithoutMissing;
	
	/// <summary>
	/// Looks up collaborators by scene object name, so objects named GameManager, HypeManager,
	/// Football and GUI must exist, along with the child objects OpponentScore and text.
	/// </summary>
	void Awake ()
	{
		gameManager		= GameObject.Find("GameManager").GetComponent<GameManager>();
		hypeManager 	= GameObject.Find("HypeManager").GetComponent<HypeManager>();
		ballScript 		= GameObject.Find("Football").GetComponent<BallScript>();
		guiScript 		= GameObject.Find("GUI").GetComponent<GUIScript>();
		opponentScoreText = this.transform.FindChild("OpponentScore").GetComponent<TextMesh>();
		text 			  = this.transform.FindChild("text").GetComponent<TextMesh>(); 	
	}
	
	public int set_misses {
		set {
			misses = 1;
		}
	}
	
	public bool TappedOnly()
	{
		return timesBalanced==0 && timesHyped==0 && gameManager.gameMode != EGAMEMODES.E_G_TUTORIAL;
	}
	public void AllowBallToBeDropped(bool val)
	{
		allowBallToBeDropped = val;
	}
	
	public void CanHype(bool val)
	{
		canHype = val;
	}

	/// <summary>
	/// Returns the rival's share of the combined score, or 0.5 before anyone scores. For example,
	/// score 300 and opponent 100 gives 100/400 = 0.25. When only the player has scored, 1 -
	/// score/total works out to 0.
	/// </summary>
	public float GetDeltaScore()
	{
		float tempTotal = opponentScore + score;
		if (score == 0 && opponentScore == 0)
		{
			return 0.5f;
		}
		else if (opponentScore == 0)
		{
			return 1.0f - score/tempTotal;
		}
		else
		{
			return opponentScore/tempTotal;
		}
	}
	
	public int GetTotalDrops()	{ return drops; }
	
	public void ResetCombos()
	{
		foreach (Combo combo in combos)
				combo.gainedCombo = false;
		guiScript.ResetCombo();
	}
	
	/// <summary>
	/// The loop runs from the end of the array backwards, so the last assignment wins. The combo
	/// picked is the lowest-index one not yet gained whose requiredTaps is at or below numTaps, and
	/// at most one combo is awarded per call.
	/// </summary>
	public void CheckGainedCombo(int numTaps)
	{
		Combo gainedCombo = null;
		for(int i = combos.Length-1; i >=0; i--)
		{
			if (combos[i].gainedCombo == false && numTaps >= combos[i].requiredTaps)
				gainedCombo = combos[i];
		}
		if (gainedCombo != null)
		{
			gainedCombo.gainedCombo = true;
			guiScript.ShowCombo(gainedCombo);
			// The 50-tap combo doubles comboMultiply. Outside the tutorial it also triggers the
			// wings effect and achievements. This uses animManager, which is only assigned in
			// Start.
			if (gainedCombo.requiredTaps == 50)
			{
				if(gameManager.gameMode != EGAMEMODES.E_G_TUTORIAL)
				{
					guiScript.SwitchSliderImage(ESLIDEREFFECTS.E_SFX_AFTER_WINGS, true);
					animManager.FlapFlap();
					GameCenterInterface.instance.QueueAchievement("He_Has_Wings.peldavex");
					++timesFlown;
					if(timesFlown >= 2)
					{
						GameCenterInterface.instance.QueueAchievement("Double_the_Fun.peldavex");
					}
					CheckAchievement();
				}
				comboMultiply = 2.0f;
			}
		}
		else //didn't get a combo
		{
			ballScript.EnableTrail(false);
		}
		// The doubled multiplier holds from the 50-tap combo until the streak breaks.
		if (numTaps < 50)
			comboMultiply = 1.0f;
	}
	
	
	/// <summary>
	/// Outside the two freestyle modes, the rival's score text is moved to (0,5,0) and the player's
	/// text is shifted 0.91 units left. Mode-specific widgets are looked up only for the modes that
	/// use them, so they stay null in the other modes.
	/// </summary>
	void Start ()
	{
		if (gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_SHOWDOWN && gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_BATTLE)
		{
			opponentScoreText.transform.position = new Vector3(0, 5, 0);
			
			Vector3 pos = text.transform.position;
			pos.x -= 0.91f;
			text.transform.position =pos;
		}
		
		animManager = gameManager.currentPlayer.GetComponent<AnimManager>();	//an object controlling a player's animations
		
		if (gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL)
		{
			dontDropGui = GameObject.Find("Balls").GetComponent<DontDropGui>();	//for extinction 
		}
		if (gameManager.gameMode == EGAMEMODES.E_G_CAREER)
		{
			attentionMeter = GameObject.Find("AttentionMeter").GetComponent<AttentionMeter>();
		}
	}
	
	public void ShowScores(bool val)
	{
		text.GetComponent<MeshRenderer>().enabled = val;
	}
	
	public void HideScoreGUI(bool val)
	{
		text.text = string.Empty;
		opponentScoreText.text = string.Empty;
	}
	
	void Update () 
	{
		if (!gameManager.IsInWalkThrough() && gameManager.gameMode != EGAMEMODES.E_G_TUTORIAL)
		{
			opponentScoreText.GetComponent<MeshRenderer>().enabled = true;
		}
		
		// reachedGolden makes the 20000-point achievement queue only once, and Reset does not
		// clear it.
		if (score >= 20000 && !reachedGolden)
		{
			reachedGolden = true;
			GameCenterInterface.instance.QueueAchievement("Golden.peldavex");
		}
	}
	
	
	public float GetScore()			{ return score; }
	public float GetOpponentScore() { return opponentScore; }
	
	/// <summary>
	/// Results at or below E_R_GOOD in the enum's order extend the rival's streak and a miss ends
	/// it; from 50 on the rival's combo multiplier is 2.
	/// </summary>
	public void AdjustOpponentScore(ERESULT tapResult)
	{
		AddOpponentScore(GetPointsForResult(tapResult));
		if(tapResult <= ERESULT.E_R_GOOD)
			consecutiveAISuccesses++;
		else if(tapResult == ERESULT.E_R_MISSED)
			consecutiveAISuccesses = 0;
		if (consecutiveAISuccesses >= 50)
		{
			comboMultiplyAI = 2.0f;
		}
		else
		{
			comboMultiplyAI = 1.0f;
		}
	}
	
	public void OpponentDidHype()
	{
		StartCoroutine("TempOpponentMultiplier");
	}
	
	/// <summary>
	/// Doubles the rival's points for 10 seconds and then sets the multiplier back to 1.
	/// </summary>
	IEnumerator TempOpponentMultiplier()
	{
		opponentMultiplier = 2.0f;
		yield return new WaitForSeconds(10);
		opponentMultiplier = 1.0f;
	}
	
	public void AddOpponentScore(float amount)
	{
		// For example, a perfect worth 50 with both rival multipliers at 2 adds 200.
		opponentScore += amount*opponentMultiplier*comboMultiplyAI;
		opponentScoreText.text = opponentScore.ToString();
	}
	
	public void SetOpponentMultiply(float m)
	{
		opponentMultiplier = m;
	}
	
	public void ResetOpponentMultipliers()
	{
		comboMultiplyAI = 1.0f;
		opponentMultiplier = 1.0f;
	}
	
	public float GetOpponentMultiply()
	{
		return opponentMultiplier;
	}
	
	public void SetRewardMultiply(float m)
	{
		rewardMultiply = m;
	}
	
	public int GetTotalMisses()
	{
		return misses;
	}
	
	public float GetRewardMultiply()
	{
		return rewardMultiply;
	}
	
	/// <summary>
	/// CheckGainedCombo(0) drops comboMultiply back to 1, and ResetCombos then clears every combo's
	/// gained flag. In the don't-drop and career modes it also resets that mode's widget, which was
	/// found in Start.
	/// </summary>
	public void Reset()
	{
		ResetHype();
		misses = 0;
		consecutiveMisses = 0;
		consecutiveSuccesses = 0;
		missesSinceLastDrop = 0;
		numGood = 0;
		numPerfect = 0;
		numTooEarly = 0;
		numTooLate = 0;
		score = 0;
		longestStreak = 0;
		comboMultiply = 1.0f;
		rewardMultiply = 1.0f;
		text.text = "0";
		opponentScore = 0;
		opponentScoreText.text = "0";
		opponentMultiplier = 1.0f;
		drops = 0;
		
		comboMultiplyAI = 1.0f;
		consecutiveAISuccesses = 0;
		consecutiveAIPerfects = 0;
		numAIGood = 0;
		numAIPerfect = 0;
		numAITooLate = 0;
		numAITooLate = 0;
		
		timesFlown = 0;
		timesBalanced = 0;
		timesHyped = 0;

		CheckGainedCombo(0);
		ResetCombos();
		
		if (gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL)
		{
			dontDropGui.Reset();
		}
		if (gameManager.gameMode == EGAMEMODES.E_G_CAREER)
		{
			attentionMeter.Reset();
		}
	}

	/// <summary>
	/// The rival's points: early and late are worth GOOD (10), good is worth 30, perfect is worth
	/// 50, and every other result is worth 0.
	/// </summary>
	public float GetPointsForResult(ERESULT r)
	{
		switch (r)
		{
		case ERESULT.E_R_EARLY:			return GOOD;
		case ERESULT.E_R_GOOD:			return SCORE_GOOD;
		case ERESULT.E_R_PERFECT:		return SCORE_PERFECT;
		case ERESULT.E_R_LATE:			return GOOD;
		default:						return 0;
		}
	}
	
	public void ResetHype()
	{
		hypeManager.ResetHype();
	}
	
	public void BalancingBall(BalanceTrick balanceTrick) {
		assignPoints(balanceTrick.GetScorePointsPerSec());
		if(canHype)
			hypeManager.adjustHypeLevel(balanceTrick.GetHypePointsPerSec());
	}
	
	public float getHype()
	{
		return hypeManager.getHypeLevel();
	}
	
	public void setBallDropped() {
		 ballDropped = true;
		 consecutiveMisses = 0;
		 missesSinceLastDrop = 0;
		 
	}
	
	public void setBallInGame() {
		ballDropped = false;
	}
	
	public bool ballIsDropped() {
		return ballDropped;
	}	/* ballIsDropped() */
	
	public void DecreaseHypeOverTime(float time)
	{
		StartCoroutine("waitDecrease", time);
	}
	
	public bool HasSufficientHypeForTrick(float time)
	{
		// For example, a 2.5-second trick needs hype strictly above 50.
		float requiredLevel = time*20f;	//20 hype per second
		return (hypeManager.getHypeLevel() > requiredLevel);
	}
	
	/// <summary>
	/// While time is left and hype is positive, this restarts itself every 0.1 seconds with 0.1
	/// less time.
	/// </summary>
	IEnumerator waitDecrease(float timeLeft)
	{
		if (timeLeft >= 0 && hypeManager.getHypeLevel()>0)
		{
			yield return new WaitForSeconds(.1f);
			StartCoroutine("waitDecrease", timeLeft-.1f);
		}
	}
	
	/// <summary>
	/// Adds points straight to the score, bypassing comboMultiply and rewardMultiply.
	/// </summary>
	public void assignPointsIgnoringMultipliers(float score) {
		this.score += score;
		text.text = this.score.ToString();
	}
	
	public void assignPoints(float score) {
		// For example, SCORE_GOOD 30 with the combo and reward multipliers both at 2 adds 120.
		this.score += score*comboMultiply*rewardMultiply;
		text.text = this.score.ToString();
	}
	
	public int GetConsecutiveSuccesses()
	{
		return consecutiveSuccesses;
	}
	
	public int GetLongestStreak()
	{
		return longestStreak;
	}
	
	void CheckAchievement()
	{
		//hype, balance, trick
		if(timesBalanced>0 && timesHyped>0 && timesFlown>0)
		{
			GameCenterInterface.instance.QueueAchievement("All_Over_the_Place.peldavex");
		}
	}

	public void adjustScore(ERESULT type)
	{
		// Only results for the human player's object count. Results for any other current player
		// are ignored here.
		if(gameManager.currentPlayer.transform.parent.name == gameManager.humanPlayerName)
		{
			float hypeChangeAmt = 0;
			switch(type)
			{
				case ERESULT.E_R_GOOD:
					hypeChangeAmt = GOOD;
					numGood++;
					assignPoints(SCORE_GOOD);
					if(gameManager.gameMode == EGAMEMODES.E_G_CAREER)
					{
						attentionMeter.AddAttention(1);
					}
					break;
	
				case ERESULT.E_R_PERFECT:
					hypeChangeAmt = PERFECT;
					numPerfect++;
					consecutivePerfects++;
					assignPoints(SCORE_PERFECT);
				
					if(gameManager.gameMode == EGAMEMODES.E_G_CAREER)
					{
						attentionMeter.AddAttention(2);
					}
					break;
	
				case ERESULT.E_R_LATE:	
					hypeChangeAmt = LATE;
					numTooLate++;
					assignPoints(GOOD);
					break;
	
				case ERESULT.E_R_EARLY:		
					hypeChangeAmt = EARLY;
					numTooEarly++;
					assignPoints(GOOD);
					break;
					
				case ERESULT.E_R_UPPERBODY:		
					hypeChangeAmt = UPPERBODY;
					numUpperbody++;
				
					assignPoints(SCORE_PERFECT);

					break;
					
				case ERESULT.E_R_MISSED:	
					// A miss after the ball has been dropped changes nothing except resetting
					// consecutivePerfects below. Otherwise it breaks the streak, clears the combos
					// and the hype run, and counts toward the drop limits.
					if (!ballDropped)
					{
						consecutiveSuccesses = 0;
						ResetCombos();
						guiScript.ResetCombo();
						hypeChangeAmt = MISSED;
						
						consecutiveMisses++;
						missesSinceLastDrop++;
						misses++;
						numHypesWithoutMissing =0;
						SwitchSliderBack();
						if(gameManager.gameMode == EGAMEMODES.E_G_CAREER)
						{
							attentionMeter.AddAttention(-1);
						}
					}	
					break;
			}
			if(type != ERESULT.E_R_PERFECT)
				consecutivePerfects = 0;
	
			// Early and late hits keep hypeChangeAmt at 0, so they neither extend nor break the
			// streak. Hype is withheld until the streak reaches REQUIRED_STREAK: the 4th good in a
			// row gives 0 hype, and the 5th gives 10.
			if(hypeChangeAmt > 0)
			{
				consecutiveMisses = 0;
				
				consecutiveSuccesses++;
				if(consecutiveSuccesses > longestStreak)
					longestStreak = consecutiveSuccesses;
				if(consecutiveSuccesses < REQUIRED_STREAK)
					hypeChangeAmt = 0;

			}
			
			CheckGainedCombo(consecutiveSuccesses);
			
			//check for DROPS IN EXTINCTION!!
			if(gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL && consecutiveMisses >= MAX_CONSECUTIVE_MISSES)
			{
				consecutiveMisses = 0;
				missesSinceLastDrop = 0;
				
				if(allowBallToBeDropped)
					animManager.DropBallNextMove();
			}
			
			if (missesSinceLastDrop >= MAX_MISSES) {
				consecutiveMisses = 0;
				missesSinceLastDrop = 0;
				if(allowBallToBeDropped)
					animManager.DropBallNextMove();
			}
			
			if(canHype)
				hypeManager.adjustHypeLevel (hypeChangeAmt);
		}
	}
	
	public void ReportDrop()
	{
		drops++;
		
		if(gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL)
		{
			dontDropGui.UpdateGui(drops);	
		}
		
		// In the don't-drop mode the third drop loses the game.
		if (gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL && drops >= 3)
		{
			//lose
			gameManager.Lose();
		}
		
			
	}
	
	public void ReportBalance()
	{
		timesBalanced++;
		CheckAchievement();
	}
	
	IEnumerator LoseGame()
	{
		yield return new WaitForSeconds(1);
		gameManager.Lose();	
	}
	
	public void ReportSuccessfulHype()
	{
		timesHyped++;
		numHypesWithoutMissing++;
		
		// Five hypes in a row queue the achievement and restart the count. A miss in adjustScore
		// sets the count back to zero.
		if(numHypesWithoutMissing>=REQUIRED_STREAK)
		{
			GameCenterInterface.instance.QueueAchievement("Murphy_Law.peldavex");
			numHypesWithoutMissing = 0;
		}
		
		if (gameManager.gameMode == EGAMEMODES.E_G_CAREER)
		{
			attentionMeter.AddAttention(25);
		}
			
		CheckAchievement();
	}
	
	public void ActivateTempMultiplier()
	{
		StartCoroutine("EnableTempMultiplier");
	}
	
	/// <summary>
	/// Doubles the reward multiplier and shows the hype slider image for 10 seconds, then sets both
	/// back.
	/// </summary>
	IEnumerator EnableTempMultiplier()
	{
		SetRewardMultiply(2.0f);
		guiScript.SwitchSliderImage(ESLIDEREFFECTS.E_SFX_AFTER_HYPE, true);
		
		yield return new WaitForSeconds(10);
		SwitchSliderBack();
		SetRewardMultiply(1.0f);
	}
	
	public void SwitchSliderBack()
	{
		guiScript.SwitchSliderImage(ESLIDEREFFECTS.E_SFX_NORMAL, true);
	}
	
	/// <summary>
	/// Fewer misses earn a better grade. For example, 12 misses is above 10 but not above 20, so
	/// the grade is E_R_B.
	/// </summary>
	private ERANKINGS GetRankingForMisses()
	{
		       if (misses > 40) { return ERANKINGS.E_R_D;
		} else if (misses > 20) { return ERANKINGS.E_R_C;
		} else if (misses > 10) { return ERANKINGS.E_R_B;
		} else if (misses >  5) { return ERANKINGS.E_R_A;
		} else  					 { return ERANKINGS.E_R_S;
		}
	}


	private ERANKINGS GetRankingForStreaks()
	{
		// The tutorial and freestyle showdown modes reach S at a streak of 45. Below that they
		// fall through to the normal thresholds.
		if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL ||
			gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
		{
			if (longestStreak >= 45)
				return ERANKINGS.E_R_S;
		}
			
			
		if (longestStreak >= 75) 				return ERANKINGS.E_R_S;
		else if (longestStreak > 50) 			return ERANKINGS.E_R_A;
		else if (longestStreak > 25) 			return ERANKINGS.E_R_B;
		else if (longestStreak > 10) 			return ERANKINGS.E_R_C;
		else  							return ERANKINGS.E_R_D;
	}
	
	private ERANKINGS GetRankingForPerfects()
	{
		if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL ||
			gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
		{
			if (numPerfect >= 25)
				return ERANKINGS.E_R_S;
		}
			
		if		(numPerfect >= 50) 			return ERANKINGS.E_R_S;
		else if (numPerfect >= 30) 			return ERANKINGS.E_R_A;
		else if (numPerfect >= 15) 			return ERANKINGS.E_R_B;
		else if (numPerfect >= 10) 			return ERANKINGS.E_R_C;
		else  				  	 			return ERANKINGS.E_R_D;
	}
	
	/// <summary>
	/// The final grade is the worst of the three partial grades. This relies on a better grade
	/// having a higher enum value (E_R_D is 0, E_R_S is 4).
	/// </summary>
	public ERANKINGS GetRanking()
	{
		ERANKINGS r = GetRankingForMisses();
		if (GetRankingForPerfects() < r) r = GetRankingForPerfects();
		if (GetRankingForStreaks()  < r) r = GetRankingForStreaks();
		
		return r;		
	}
}
