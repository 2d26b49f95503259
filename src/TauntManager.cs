/*
 * Runs a timed tapping challenge. StartTaunt shows a tap button and starts a once-per-second
 * countdown. Tap counts taps while the challenge is active. At 5 taps the player's taunt animation
 * plays and doneTaunt is set, which blocks later StartTaunt calls. At 15 taps the opponent's
 * multipliers are reset and 1000 points are awarded. Either a timeout or 15 taps resets the
 * counters, hides the button and sets passedTauntTurn.
 */
using UnityEngine;
using System.Collections;

public class TauntManager : MonoBehaviour {
	private bool tauntMode = false;
	private bool passedTauntTurn = false;
	private int numTapped = 0;
	private int numSeconds = 5;
	private int numTapsRequiredForDrop = 15;
	private int numTapsRequiredForTaunt = 5;
	private int secondsLeft = 5;
	private bool left;
	private ScoreManager scoreManager;
	public bool doneTaunt;
	// Use this for initialization
	void Start () {
		doneTaunt = false;
		scoreManager = GameObject.Find ("ScoreManager").GetComponent<ScoreManager>();
	}
	
	public void SetTauntMode(bool val) {
		tauntMode = val;
	}
	
	public int GetNumSeconds() {
		return numSeconds;
	}
	
	public bool InTauntMode() {
		return tauntMode;
	}
	public void SetPassedTauntTurn(bool val) {
			passedTauntTurn = val;
	}
	
	public bool PassedTauntTurn() {
			return passedTauntTurn;	
	}
	
	/// <summary>
	/// The coroutine restarts itself after each one-second wait, so with secondsLeft at 5 it ticks
	/// five times, about five seconds.
	/// </summary>
	IEnumerator Count() {
			if (secondsLeft > 0) {
			yield return new WaitForSeconds(1f);
					secondsLeft--;
			StartCoroutine("Count");
			}
			else {
					// Reset clears passedTauntTurn, so it must come before the flag is set true.
					Reset();
					ShowButton(false);
					passedTauntTurn = true;
					
			}
	}
	
	public void StartTaunt() {
			if (!doneTaunt) {
					tauntMode = true;
					left = true;
					ShowButton(true);
					StartCoroutine("Count");
			}
	}
	
	public void Tap() {
			if (!passedTauntTurn && tauntMode) {
					numTapped++;
			}
			// The equality checks make each threshold fire once per run; numTapped only grows in
			// taunt mode before the turn is passed.
			if (numTapped == numTapsRequiredForTaunt) {
				AnimManager playerAnimManager = GameObject.Find ("Player").GetComponent<AnimManager>();
				doneTaunt = true;
				playerAnimManager.DoTaunt();
			}
			if (numTapped == numTapsRequiredForDrop) {
				scoreManager.ResetOpponentMultipliers();
				scoreManager.assignPointsIgnoringMultipliers(1000);
					Reset();
					ShowButton(false);
					passedTauntTurn = true;
			}
			
	}
	
	public void Reset() {
		tauntMode = false;
		passedTauntTurn = false;
		numTapped = 0;
		// doneTaunt is not cleared here, so a reset does not allow a second taunt.
		secondsLeft = numSeconds;
	}
	
	public void ShowButton(bool val) {
			TapButton tap;
			// StartTaunt sets left to true, which selects the "GUI/2" button.
			if (left) {
					tap = GameObject.Find ("GUI/2").GetComponent<TapButton>();
			}
			else {
					tap = GameObject.Find ("GUI/5").GetComponent<TapButton>();
			}
			if (val) {
					tap.ShowButton();
			}
			else {
					tap.HideButton();
			}
	}
	
	public int GetNumTapped() {
			return numTapped;
	}
}
