using System;
using UnityEngine;
using System.Collections;

using ptMaskVO;

/// <summary>
/// Balance mini-game: an indicator drifts sideways and the player pushes it back; it fails once the
/// indicator passes ±1.2 on x.
/// </summary>
public class BalanceManager : MonoBehaviour {
	
	public GameObject indicator;
	public GameObject _indicator;
	public GameObject bar;
	
	PackedSprite indicatorSprite;
	PackedSprite barSprite;

	float maxLeft;
	float maxRight;
	
	float currentTime;
	float totalTime;
	float startTime;
	
	float minTime = 0.01f;
	float maxTime = 0.1f;
	
	/// <summary>
	/// Left is positive x and right negative; the bound checks compare against these signs.
	/// </summary>
	float balanceLimitLeft = 1.2f;
	float balanceLimitRight = -1.2f;
	
	bool balancing = false;
	
	
	ChallengeManager challengeManager;
	AnimManager animManager;
	GameManager gameManager;
	ScoreManager scoreManager;
	AttentionMeter attentionMeter;
	
	bool challengeCompleted = false;
	
	Vector3 moveBy = Vector3.zero;
	
	bool tiltRight = false;
	
	Vector3 startPos;
	
	public float incValue = 1.5f;
	
	
	InputPadAxis kBalance;
	InputPadAxis pBalance;
	
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		animManager = gameManager.currentPlayer.GetComponent<AnimManager>();
		challengeManager = GameObject.Find("ChallengeManager").GetComponent<ChallengeManager>();
		scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		
		// The attention meter exists only in normal mode; every use is guarded by the same check.
		if (gameManager.gameMode == EGAMEMODES.E_GM_NORMAL)
			attentionMeter = GameObject.Find("AttentionMeter").GetComponent<AttentionMeter>();
		
		indicatorSprite = indicator.GetComponent<PackedSprite>();
		barSprite = bar.GetComponent<PackedSprite>();
		
		startPos = indicatorSprite.transform.localPosition;
		
		// Indicator movement is clamped to ±2, beyond the ±1.2 fail limits, so a failure is always
		// reachable.
		maxRight = 2f;
		maxLeft = -maxRight;
		kBalance = InputCenter.instance.Find("KeyboardBalanceAxis") as InputPadAxis;
		pBalance = InputCenter.instance.Find("PadLeftHorizontal") as InputPadAxis;
		
	}
	
	
	/// <summary>
	/// Resets this instance.
	/// </summary>
	public void Reset() {
		balancing = false;
		this.indicatorSprite.Hide(true);
		this.barSprite.Hide(true);
	}
	
	
	/// <summary>
	/// Plays this instance and activates the balance spinning
	/// </summary>
	public void Play() {
		
		indicatorSprite.transform.localPosition = startPos;
		
		balancing = true;
		// The starting drift direction is random, 50/50.
		tiltRight = UnityEngine.Random.Range(0, 2) == 1;
		
		indicatorSprite.Hide(false);
		barSprite.Hide(false);
		
		// SetRandomForce scales with time since this, so it must be set before the call below.
		startTime = Time.time;
		
		scoreManager.ReportBalance();
		challengeCompleted = false;
		
		SetRandomForce();
		// A chain left waiting from an earlier balance is stopped, so one chain reports.
		StopCoroutine("ReportBalancePoints");
		StartCoroutine("ReportBalancePoints");
	}
	
	
	/// <summary>
	/// Reports the balance points.
	/// </summary>
	/// <returns>
	/// The balance points.
	/// </returns>
	private IEnumerator ReportBalancePoints() {
		// Restarts itself every second while balancing; after Stop the next check fails and the
		// chain ends.
		yield return new WaitForSeconds(1.00f);
		// while still balancing, report the points every second
		if (IsBalancing()) { 
			scoreManager.BalancingBall(animManager.GetCurrentBalance());
			if (gameManager.gameMode == EGAMEMODES.E_GM_NORMAL)
				attentionMeter.AddAttention(1);
				
			StartCoroutine("ReportBalancePoints");
		}
	}
	
	
	/// <summary>
	/// Stops this instance, disables the balance spinning
	/// </summary>
	public void Stop() {
		balancing = false;
		indicatorSprite.Hide(true);
		barSprite.Hide(true);
	}
	
	public bool IsBalancing() { return balancing; }
	
	// Update is called once per frame
	void Update () {
		
		
		// determine the strength of the mouse or stick force: 
		// the longer the player plays, the stronger the force
		// the spin changes direction with random intervals between given time frames
		if (balancing && !gameManager.IsPauzed()) {
			
			// A new random push fires once the 0.01 to 0.1 second interval picked in
			// SetRandomForce has passed.
			if (totalTime + currentTime < Time.time) {
				SetRandomForce();
				
			}
			
			
			// completeChallenge
			if (Time.time - startTime >= 5 && !challengeCompleted && challengeManager.IsBalanceChallenge()) {
				challengeCompleted = true;
				challengeManager.ChallengeCompleted(false);
			}
			
			// achievement for tutorial challenge
			if (Time.time - startTime >= 7) {
				GameCenterInterface.instance.QueueAchievement("Stop_Hammer_Time.peldavex");
			}
			float moveAmount = 0.00f;
			if (tiltRight)
				moveAmount = incValue;
			else
				moveAmount = -incValue;
			
			// Any input overrides the drift this frame; positive input moves the indicator toward
			// negative x. The pad is checked second, so it wins over the keyboard.
			if(kBalance.amount != 0)
			{
				// Rerolls the drift direction so letting go leaves the indicator drifting an
				// unpredictable way.
				tiltRight = UnityEngine.Random.Range(0, 2) == 1;
				moveAmount = kBalance.amount > 0 ? -incValue : incValue;
			}
			
			if(pBalance.amount != 0)
			{
				tiltRight = UnityEngine.Random.Range(0, 2) == 1;
				moveAmount = pBalance.amount > 0 ? -incValue : incValue;
				
			}
			
			// Frame-rate independent: at incValue 1.5 this is 1.5 units per second, about 0.025 at
			// 60 fps.
			float mv = moveAmount * Time.deltaTime;
			Vector3 ip = indicator.transform.localPosition;
			
			ip.x += mv;
			
			if (ip.x < maxLeft)
				ip.x = maxLeft;
			if (ip.x > maxRight)
				ip.x = maxRight;
			
			indicator.transform.localPosition = ip;
			
			// calculate whether the indicator is wihtin the left or right boundaries
			if (OutLeftBound()) {
				challengeManager.BalanceFail(true);
			}
			// The else pairs only with the right check, so the animation still syncs on a frame
			// past the left bound.
			if (OutRightBound()) {
				challengeManager.BalanceFail(true);
			}
			else { // we haven't gone outside the boundary, gotta sync the opponent's boards indicator with that of the player
				// Inside ±0.35 the centered loop plays.
				if (indicator.transform.localPosition.x > 0.35f) {
					animManager.BalanceLoopRight();
				}
				else if (indicator.transform.localPosition.x < -0.35f) {
					animManager.BalanceLoopLeft();
				}
				else {
					animManager.BalanceLoop();
				}
			}
		}
	}
	
	/// <summary>
	/// Determines whether the indicator is outside the left boundary
	/// </summary>
	bool OutLeftBound() {
		return indicator.transform.localPosition.x > balanceLimitLeft;
	}
	
	/// <summary>
	/// Determines whether the indicator is outside the right boundary
	/// </summary>
	bool OutRightBound() {
		return indicator.transform.localPosition.x < balanceLimitRight;
	}
	
	
	/// <summary>
	/// Determines the random force the mouse or stick apply to the spin, along with a random movement in that direction
	/// </summary>
	void SetRandomForce() {
		// The push range grows with balancing time: after 10 seconds s is 1.5, so pushes fall
		// between -1.5 and 1.5.
		float s = (Time.time - startTime) * 0.15f;
		
		totalTime = Time.time;
		currentTime = UnityEngine.Random.Range(minTime, maxTime);
		moveBy.x = UnityEngine.Random.Range(-s, s);
		
		// Each push tweens over 0.75 seconds while new ones start every 0.01 to 0.1 seconds, so
		// tweens overlap and add up on top of the drift.
		iTween.MoveBy(indicator, moveBy, 0.75f);
	}
	
}
