/*
 * Turns touches into game input and watches for idleness. While a round plays with the GUI shown
 * outside the tutorial and don't-drop-the-ball modes, more than five seconds without a tap
 * triggers the ball's idle animation once. When touching begins, a two-state loop wraps each of up
 * to two touches in a Finger, wires its swipe and hold events, and counts it as a tap. It then
 * feeds the Fingers fresh touch data each frame until all touches end. Tap routes by game state,
 * or to GameModeFairy without a GameManager.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	
	private EInputMode inputMode;
	private GameManager gameManager;
	private GestureManager gestManager;
	private BeatManager beatManager;
	private AnimManager animManager;
	private EndResults endResultsScript;
	private GUIScript guiScript;
	
	private Finger finger1;
	private Finger finger2;

	private float lastTapped;
	public bool idleTriggered;
	private bool canSlide = true;
	private float delay;
	
	private float maxIdleTime = 5f;
	
	// Use this for initialization
	void Start () {
		GameObject tempGameManager = GameObject.Find("GameManager");
		if(tempGameManager != null) {
			gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();	
			guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();
			gestManager = GameObject.Find("GestureManager").GetComponent<GestureManager>();
			beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
			animManager = gameManager.currentPlayer.GetComponent<AnimManager>();
			endResultsScript = GameObject.Find("EndResultsScreen").GetComponent<EndResults>();
		}
	}

	
	// Update is called once per frame

	void Update() {
	
		if(gameManager != null) {
			// Example: no tap since 12.0 s; at 17.1 s the gap exceeds 5, so the idle animation
			// starts, and idleTriggered holds it until Tap clears it. Any other state keeps
			// resetting lastTapped.
			if(!idleTriggered && gameManager.currentState == ESTATE.E_S_PLAYING && !guiScript.IsHidden() && gameManager.gameMode != EGAMEMODES.E_G_TUTORIAL && gameManager.gameMode != EGAMEMODES.E_G_DONT_DROP_THE_BALL) {
				if((Time.time - lastTapped) > maxIdleTime) {
					animManager.TriggerBallIdle();
					idleTriggered = true;
				} else {
				}
			} else {
				lastTapped = Time.time;
			}
		}
		
		switch(inputMode) {
		case EInputMode.E_IM_INACTIVE: //0 finger //inactive state
			
			// The second touch is wrapped before the first, so its Tap runs first.
			if(Input.touchCount >= 2) {
				STouch t2 =new STouch(Input.touches[1]);
				finger2 = new Finger(2, t2);
				finger2.Swiped += new Finger.SwipeEventHandler(HandleSwipe);	
				finger2.Holding +=new Finger.HoldEventHandler(HandleHold);
				Tap(finger2);
			}
			
			if(Input.touchCount > 0) {
				inputMode = EInputMode.E_IM_TAP;
				STouch t = new STouch(Input.touches[0]);
				finger1 = new Finger(1, t);
				finger1.Swiped += new Finger.SwipeEventHandler(HandleSwipe);	
				finger1.Holding +=new Finger.HoldEventHandler(HandleHold);
				Tap(finger1);
			}

			// This is set unconditionally. The check after the switch restores INACTIVE when no
			// touch exists, so TAP persists only once a touch began.
			inputMode = EInputMode.E_IM_TAP;
			break;
		case EInputMode.E_IM_TAP://1 finger //currently registering a tap
			if(Input.touchCount == 0) {
				inputMode = EInputMode.E_IM_INACTIVE;
				finger1 = null;
				finger2 = null;
			}
			
			if(Input.touchCount > 1) {
				// A second finger arriving after the first is created and tapped here; later
				// frames only update it.
				if(finger2 == null) {
					STouch t2 =new STouch(Input.touches[1]);
					finger2 = new Finger(2, t2);
					finger2.Swiped += new Finger.SwipeEventHandler(HandleSwipe);	
					finger2.Holding +=new Finger.HoldEventHandler(HandleHold);
					Tap(finger2);
				} else {
					STouch t2 = new STouch(Input.touches[1]);
					finger2.UpdateInfo(t2);
				}
			}
			
			if(Input.touchCount > 0) {
				STouch t = new STouch(Input.touches[0]);
				finger1.UpdateInfo(t);
				// Dropping to one touch forgets the second Finger, so a new second touch counts as
				// a fresh tap.
				if(Input.touchCount == 1) {
					finger2 = null;
				}
			}
			break;

		}
		if(Input.touchCount == 0) {
			inputMode = EInputMode.E_IM_INACTIVE;
		}
	}
	
	public void Tap(Finger f) {
		lastTapped = Time.time;
		if(gameManager!=null) {
			if(gameManager.currentState == ESTATE.E_S_IDLE) {
				if(guiScript.CanTap()) {
					guiScript.HideTapCountdown();
					gameManager.currentState = ESTATE.E_S_IDLE_BALL;
					
					beatManager.PlayDelayed();
				} else if(gameManager.IsInWalkThrough()) {
					GameObject.Find("Walkthrough").GetComponent<WalkThrough>().Tap(f);
				}
			} else if(gameManager.currentState == ESTATE.E_S_ENDED) {
				endResultsScript.Tap(f);
			} else {
				// A tap during the idle animation ends it through animManager.Tapped before the
				// GUI sees the tap.
				if(idleTriggered) {
					idleTriggered = false;
					animManager.Tapped();
				}
				guiScript.Tap(f);
			}
		} else {
			GameObject.Find("GameModeFairy").GetComponent<GameModeFairy>().Tap(f);
		}
	}
	
	/// <summary>
	/// Holds do nothing during a gesture sequence, while paused or without a GameManager.
	/// </summary>
	public void HandleHold(object f) {
		Finger finger = (Finger)f;
		if(gameManager != null && !gameManager.gestureMode && !gameManager.IsPauzed()) {
			guiScript.Holding(finger);
		}
	}
	
	public void AllowSwipes(bool val) {
		canSlide = val;
	}
	
	/// <summary>
	/// Outside gesture mode swipes go to the GUI; inside it they go to GestureManager. Without a
	/// GameManager they are dropped.
	/// </summary>
	public void HandleSwipe(object f) {
		if(canSlide && gameManager != null) {
			Finger finger = (Finger)f;
			if(!gameManager.gestureMode) {
				guiScript.Swiped(finger.GetSwipeInfo());
			} else {
				gestManager.Swiped(finger.GetSwipeInfo());
			}
		}
	}
}
