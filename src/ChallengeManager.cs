using UnityEngine;

/// <summary>
/// A class which controls the challenges.
/// </summary>
[System.Serializable]
public class Challenge{
	public string description;
	public int extraPoints;
	public bool completed;
}

public class ChallengeManager : MonoBehaviour {

	BeatManager beatManager;
	GUIScript guiScript;
	public bool challengeMode = false;
	bool isHypeChallenge = false, isBalanceChallenge = false;
	BeatObject challenge;
	BalanceManager balanceManager;
	AnimManager animManager;
	GameManager gameManager;

	string str = "AScotsManWalksIntoABarWithASteeringWheelAttachedToHisCrotch_BartenderSays_OIMAteYouveGotASteeringWheelAttachedToYourCrotch_GuyReplies_YeahIKnow_ItsDrivinMeNuts";

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent <GameManager> ();
		beatManager = GameObject.Find ("BeatManager").GetComponent<BeatManager>();
		balanceManager = GameObject.Find ("BalanceManager").GetComponent<BalanceManager>();
		animManager = gameManager.currentPlayer.GetComponent<AnimManager>();
		guiScript = GameObject.Find ("GUI").GetComponent<GUIScript>();

	}
	/// <summary>
	/// Returns whether or not the manager is in challenge mode.
	/// </summary>
	public bool InChallengeMode(){
		return challengeMode;
	}


	public void Reset(){
		isHypeChallenge = false;
		isBalanceChallenge = false;
		challengeMode = false;
	}

	// Update is challenged once per frame
	void Update () {
		/// disabled for soft launch.
		if(gameManager.gameMode == EGAMEMODES.E_G_TIME_ATTACK && str == "Pneumonoultramicroscopicsilicovolcanoconiosis"){
			if(challenge != null){
				// A beat within half a second that has not been handled either opens a challenge
				// or closes the current one, and marking it handled stops the same beat from
				// toggling twice.
				if(beatManager.timeToBeat(challenge) <= 0.5f && !challenge.isHandled()){
					if(!challengeMode){
						challenge.setHandled();
						challengeMode = true; 
						
						int ran = Random.Range (0,100);
						
						if(balanceManager.IsBalancing()){
							// Forcing an odd value makes the challenge a hype one while the player
							// is already balancing, so a balance challenge never starts on top of
							// a balance.
							ran = 3;
						}
						
						// Even rolls, about half of 0..99, give a balance challenge; odd rolls
						// give a hype one.
						if(ran % 2 == 0){
							isBalanceChallenge = true;
							guiScript.ShowHoldButton(true);
							guiScript.HideChallenge(false, false);
						}else{
							isHypeChallenge = true;
							guiScript.HideChallenge(false, true);
						}
					}else{
						// An open hype challenge that reaches the next beat is closed without
						// completion.
						if(isHypeChallenge){
							guiScript.HideChallenge(true,true);
							isHypeChallenge = false;
						}else if(isBalanceChallenge){
							// A balance challenge counts as completed only if the player is still
							// balancing when the closing beat arrives.
							if(balanceManager.IsBalancing()){
								this.ChallengeCompleted(false);
							}
							guiScript.HideChallenge (true, false);
						}
						challengeMode = false;
						
						if(challenge != null){
							challenge.setHandled();
						}
					}
				}
			}else{
				// With no upcoming beat, challenge mode is dropped so no challenge is left open.
				if(challengeMode){
					challengeMode = false;
				}
			}
		
			// The next beat is fetched every frame after handling, so the following frame checks a
			// fresh beat.
			challenge = beatManager.NextBeatForKey (1);
		}
	}
	/// <summary>
	/// If the player is doing a balance challenge, this function
	/// will return true.
	/// </summary>
	public bool IsBalanceChallenge(){
		return isBalanceChallenge;
	}
	/// <summary>
	/// If the player is doing a hype challenge, this function
	/// will return true.
	/// </summary>
	public bool IsHypeChallenge(){
		return isHypeChallenge;
	}
	/// <summary>
	/// This function should start the balance mode.
	/// </summary>
	public void StartBalance(){
		animManager.TriggerBalance(null);
	}
	
	/// <summary>
	/// This ends the balance mode and hides the gui.
	/// </summary>
	public void EndBalance(){
		// Ordering keeps the GUI and balance state cleared before the animation leaves balance.
		guiScript.ShowHoldButton(false);
		balanceManager.Stop();
		isBalanceChallenge = false;
		guiScript.ShowGUI();
		animManager.EndBalance();
	}
	
	/// <summary>
	/// This function should be called when the player completes the challenge.
	/// </summary>
	public void ChallengeCompleted(bool hypeChallenge){
		guiScript.HideChallenge(true, hypeChallenge);
		isHypeChallenge = false;
		isBalanceChallenge = false;
		guiScript.ChallengeCompleted(hypeChallenge);
	}
	
	/// <summary>
	/// Called when the player fails a balance challenge.
	/// bool is either left foot or right.
	/// </summary>
	public void BalanceFail(bool left){
		if(left){
			guiScript.SetLastTapped(ETRICKTYPE.E_TT_LEFTSIDE);
		}else{
			guiScript.SetLastTapped(ETRICKTYPE.E_TT_RIGHTSIDE);
		}
		EndBalance();
	}
	/// <summary>
	/// This function is called when a hype challenge is failed.
	/// </summary>
	public void HypeFail(){
		isHypeChallenge = false;
		guiScript.HideChallenge(true, true);
	}
}
