/*
 * Runs a four-swipe gesture challenge. Awake builds fourteen four-direction sequences, and Start
 * maps each direction to plain, wrong and success arrow templates. Initialize takes a target from
 * the trick manager, draws it as a row of arrow clones and starts a 1.5-second limit for the first
 * swipe. InputManager forwards swipes to Swiped, which stores each of the first four in
 * currentGesture, plays a good or fail sound, redraws the row and starts a one-second settle
 * timer. When a second passes with no new swipe, the gesture is judged: a match plays Gestured and
 * a success row, otherwise SwipeFail runs, and gestureMode ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GestureManager : MonoBehaviour {
	
	public Gesture[] gestures;
	/// <summary>
	/// Swipes stored for the current target; it is null between challenges and recreated on the
	/// first swipe.
	/// </summary>
	public Gesture currentGesture;
	/// <summary>
	/// Target of the running challenge, set by Initialize and compared against currentGesture.
	/// </summary>
	private Gesture gestureExample;
	private GameManager gameManager;
	private AnimManager animManager;
	private ScoreManager scoreManager;
	private GUIScript guiScript;
	private TrickManager trickManager;
	/// <summary>
	/// These maps are filled in Start and keyed by direction. Their scene objects are templates
	/// that get cloned into rows, and showSprite also shows them directly.
	/// </summary>
	private Hashtable gestureArrows = new Hashtable();
	private Hashtable gestureArrowsWrong = new Hashtable();
	private Hashtable gestureArrowsSuccess = new Hashtable();
	/// <summary>
	/// Read by TimeLimit: while it is true the timeout does nothing except clear it.
	/// </summary>
	private bool alreadyFailed;
	public GameObject left;
	public GameObject right;
	public GameObject up;
	public GameObject down;
	
	public GameObject leftWrong;
	public GameObject rightWrong;
	public GameObject upWrong;
	public GameObject downWrong;
	
	public GameObject leftSuccess;
	public GameObject rightSuccess;
	public GameObject upSuccess;
	public GameObject downSuccess;
	/// <summary>
	/// Previous target, handed to the trick manager when the next target is picked.
	/// </summary>
	private Gesture lastGesture;
	
	private PackedSprite gestureBG; 
	
	/// <summary>
	/// Swipes accepted so far. ShowFailGesture draws that many arrows in plain style and the rest
	/// as wrong.
	/// </summary>
	private int numCorrect;
	
	private InputManager inputManager;
	private SoundEffectManager soundEffectManager;
	
	/// <summary>
	/// Set only in tutorial mode, so it is null in other modes; each use here sits behind a
	/// tutorial-mode check.
	/// </summary>
	private TutorialScript tutorialScript;

	
	void Awake() {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		scoreManager = GameObject.Find ("ScoreManager").GetComponent<ScoreManager>();
		guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();
		trickManager = GameObject.Find("TrickManager").GetComponent<TrickManager>();
		inputManager = GameObject.Find ("InputManager").GetComponent<InputManager>();
		
		gestures = new Gesture[14];
		
		//left, right, left, right
		gestures[0] = new Gesture();
		gestures[0].AddDirection(EDIRECTION.E_D_LEFT);
		gestures[0].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[0].AddDirection(EDIRECTION.E_D_LEFT);
		gestures[0].AddDirection(EDIRECTION.E_D_RIGHT);
		
		//down, down, left, right
		gestures[1] = new Gesture();
		gestures[1].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[1].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[1].AddDirection(EDIRECTION.E_D_LEFT);
		gestures[1].AddDirection(EDIRECTION.E_D_RIGHT);
		
		//right, up, up, down
		gestures[2] = new Gesture();
		gestures[2].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[2].AddDirection(EDIRECTION.E_D_UP);
		gestures[2].AddDirection(EDIRECTION.E_D_UP);
		gestures[2].AddDirection(EDIRECTION.E_D_DOWN);
		
		//right, left, down, up
		gestures[3] = new Gesture();
		gestures[3].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[3].AddDirection(EDIRECTION.E_D_LEFT);
		gestures[3].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[3].AddDirection(EDIRECTION.E_D_UP);
		
		//up, down, up, down
		gestures[4] = new Gesture();
		gestures[4].AddDirection(EDIRECTION.E_D_UP);
		gestures[4].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[4].AddDirection(EDIRECTION.E_D_UP);
		gestures[4].AddDirection(EDIRECTION.E_D_DOWN);
		
		//down, left, right, right
		gestures[5] = new Gesture();
		gestures[5].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[5].AddDirection(EDIRECTION.E_D_LEFT);
		gestures[5].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[5].AddDirection(EDIRECTION.E_D_RIGHT);
		
		//down, down, up, up
		gestures[6] = new Gesture();
		gestures[6].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[6].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[6].AddDirection(EDIRECTION.E_D_UP);
		gestures[6].AddDirection(EDIRECTION.E_D_UP);
		
		//left, down, right, up
		gestures[7] = new Gesture();
		gestures[7].AddDirection(EDIRECTION.E_D_LEFT);
		gestures[7].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[7].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[7].AddDirection(EDIRECTION.E_D_UP);
		
		//left, up, right, right
		gestures[8] = new Gesture();
		gestures[8].AddDirection(EDIRECTION.E_D_LEFT);
		gestures[8].AddDirection(EDIRECTION.E_D_UP);
		gestures[8].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[8].AddDirection(EDIRECTION.E_D_RIGHT);
		
		//right, right, right, up
		gestures[9] = new Gesture();
		gestures[9].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[9].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[9].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[9].AddDirection(EDIRECTION.E_D_UP);
		
		//down, left, down, up
		gestures[10] = new Gesture();
		gestures[10].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[10].AddDirection(EDIRECTION.E_D_LEFT);
		gestures[10].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[10].AddDirection(EDIRECTION.E_D_UP);
		
		//up, right, down, left
		gestures[11] = new Gesture();
		gestures[11].AddDirection(EDIRECTION.E_D_UP);
		gestures[11].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[11].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[11].AddDirection(EDIRECTION.E_D_LEFT);
		
		//right, down, up, right
		gestures[12] = new Gesture();
		gestures[12].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[12].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[12].AddDirection(EDIRECTION.E_D_UP);
		gestures[12].AddDirection(EDIRECTION.E_D_RIGHT);
		
		//down, up, right, up
		gestures[13] = new Gesture();
		gestures[13].AddDirection(EDIRECTION.E_D_DOWN);
		gestures[13].AddDirection(EDIRECTION.E_D_UP);
		gestures[13].AddDirection(EDIRECTION.E_D_RIGHT);
		gestures[13].AddDirection(EDIRECTION.E_D_UP);
		
	}
	
	// Use this for initialization
	void Start () {
		// Cached from the player current at Start; UpdatePlayer refreshes it when another player
		// takes over.
		animManager = gameManager.currentPlayer.GetComponent<AnimManager>();
		
		// Templates are found by absolute scene path; a missing object gives null here and a null
		// entry in the maps below.
		left = GameObject.Find ("/Interface/GestureArrows/left");
		right = GameObject.Find ("/Interface/GestureArrows/right");		
		down = GameObject.Find ("/Interface/GestureArrows/down");
		up = GameObject.Find ("/Interface/GestureArrows/up");
		
		leftWrong = GameObject.Find ("/Interface/GestureArrowsWrong/left");
		rightWrong = GameObject.Find ("/Interface/GestureArrowsWrong/right");		
		downWrong = GameObject.Find ("/Interface/GestureArrowsWrong/down");
		upWrong = GameObject.Find ("/Interface/GestureArrowsWrong/up");
		
		leftSuccess = GameObject.Find ("/Interface/GestureArrowsSuccess/left");
		rightSuccess = GameObject.Find ("/Interface/GestureArrowsSuccess/right");		
		downSuccess = GameObject.Find ("/Interface/GestureArrowsSuccess/down");
		upSuccess = GameObject.Find ("/Interface/GestureArrowsSuccess/up");
		
		soundEffectManager = GameObject.Find("SoundEffectManager").GetComponent<SoundEffectManager>();
		
		gestureBG = GameObject.Find("/Interface/GestureBG").GetComponent<PackedSprite>();
		gestureBG.Hide(true);
		
				
		gestureArrows.Add (EDIRECTION.E_D_LEFT, left);
		gestureArrows.Add (EDIRECTION.E_D_RIGHT, right);
		gestureArrows.Add (EDIRECTION.E_D_DOWN,down);
		gestureArrows.Add (EDIRECTION.E_D_UP,up);
		
		gestureArrowsWrong.Add (EDIRECTION.E_D_LEFT, leftWrong);		
		gestureArrowsWrong.Add(EDIRECTION.E_D_RIGHT,rightWrong);		
		gestureArrowsWrong.Add(EDIRECTION.E_D_DOWN,downWrong);
		gestureArrowsWrong.Add(EDIRECTION.E_D_UP, upWrong);
		
		gestureArrowsSuccess.Add (EDIRECTION.E_D_LEFT, leftSuccess);		
		gestureArrowsSuccess.Add (EDIRECTION.E_D_RIGHT, rightSuccess);		
		gestureArrowsSuccess.Add (EDIRECTION.E_D_DOWN,downSuccess);
		gestureArrowsSuccess.Add (EDIRECTION.E_D_UP, upSuccess);
		
		if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL) {
			tutorialScript = GameObject.Find("TutorialScript").GetComponent<TutorialScript>();
		}
		

	}
	
	public Gesture GetGesture() {
		return gestures[1];
	}
	
	public void Initialize(ETRICKTYPE juggleArea) {
		gestureExample = gestures[UnityEngine.Random.Range(0, gestures.Length)];
		
		numCorrect = 0;
		// The previous target goes in, and the new one is kept as lastGesture for the next call.
		gestureExample = trickManager.GetRandomGestureTrick(lastGesture);
		lastGesture = gestureExample;
		
		ShowGestureExample(gestureExample);
		
		float time = 1.5f;
		if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL && tutorialScript.FirstTimeHyping()) {
			tutorialScript.AwaitSwipe(gestureExample.directions[0]);
		}
		// The limit only fails a challenge that got no swipe at all; once a swipe exists,
		// GestureIntervalTime decides the outcome.
		StartCoroutine("TimeLimit", time);
		
	}
	
	/// <summary>
	/// Call this after the current player changes, so Gestured and FailedTrick reach that player's
	/// AnimManager.
	/// </summary>
	public void UpdatePlayer() {
		animManager = gameManager.currentPlayer.GetComponent<AnimManager>();
	}

	
	/// <summary>
	/// Example: 1.5 s after Initialize there is no swipe and gestureMode is still on, so the row
	/// and plain templates are hidden and the challenge fails through SwipeFail.
	/// </summary>
	IEnumerator TimeLimit(float time) {
		yield return new WaitForSeconds(time);
		if(!alreadyFailed) {
			if(currentGesture == null || currentGesture.GetLength() == 0) {
				//failed
				if(gameManager.gestureMode) {
					currentGesture = null;
					gameManager.gestureMode = false;
					HideGestureExample();
					HideSprites();
					SwipeFail();
				}
			}
		} else {
			alreadyFailed = false;
		}
	}
	
	public IEnumerator ShowFailGesture(Gesture g) {
		float maxSpriteWidth = 1.5f;
		// This centres the row on x = 0. For four arrows xPos = 2 * 1.5 = 3, minus 0.75 for an
		// even count gives 2.25, so the arrows land at 2.25, 0.75, -0.75 and -2.25.
		float xPos = (g.GetLength()/2)*maxSpriteWidth;
		if(g.GetLength()%2 == 0) //if even
		{
			xPos -= maxSpriteWidth/2f;
		}
		// All clones share one parent named GestureExample so that HideGestureExample can find and
		// remove the row by name.
		GameObject parent = new GameObject();
		parent.name = "GestureExample";
		gestureBG.Hide(false);
		int count = 0;
		foreach(EDIRECTION dir in g.directions) {
			GameObject arrow = (GameObject)gestureArrowsWrong[dir];
			if(count < numCorrect) {
				arrow = (GameObject)gestureArrows[dir];
			}
			
			
			GameObject gEx = (GameObject) Instantiate(arrow, new Vector3(xPos, 2f, 5f), arrow.transform.rotation);
			gEx.transform.parent = parent.transform;
			PackedSprite s = gEx.GetComponent<PackedSprite>();
			s.Hide(false);
			s.hideAtStart = false;
			xPos -= maxSpriteWidth;
			count++;
			
		}
		
		// WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the row up for
		// about two real seconds at any non-zero time scale.
		yield return new WaitForSeconds(2f * Time.timeScale);
		gestureBG.Hide(true);
		Destroy(parent);
	}
	
	public IEnumerator ShowSuccessGesture(Gesture g) {
		float maxSpriteWidth = 1.5f;
		float xPos = (g.GetLength()/2)*maxSpriteWidth;
		if(g.GetLength()%2 == 0) //if even
		{
			xPos -= maxSpriteWidth/2f;
		}
		GameObject parent = new GameObject();
		parent.name = "GestureExample";
		gestureBG.Hide(false);
		foreach(EDIRECTION dir in g.directions) {
			GameObject arrow = (GameObject)gestureArrowsSuccess[dir];
			GameObject gEx = (GameObject) Instantiate(arrow, new Vector3(xPos, 2f, 5f), arrow.transform.rotation);
			gEx.transform.parent = parent.transform;
			PackedSprite s = gEx.GetComponent<PackedSprite>();
			s.Hide(false);
			s.hideAtStart = false;
			xPos -= maxSpriteWidth;
			
		}
		
		yield return new WaitForSeconds(2f);
		gestureBG.Hide(true);
		Destroy(parent);
	}
	
	public void ShowGestureExample(Gesture g) {
		ShowGestureExample(g, 0);
	}
	
	/// <summary>
	/// Draws the target row with the first numCorrect arrows in success style and the rest plain;
	/// the parameter hides the field of the same name. It does not remove an existing row, so
	/// Swiped and TutorialGestureFail hide the old one first.
	/// </summary>
	public void ShowGestureExample(Gesture g, int numCorrect) {
		int count = 0;
		float maxSpriteWidth = 1.5f;
		float xPos = (g.GetLength()/2)*maxSpriteWidth;
		if(g.GetLength()%2 == 0) //if even
		{
			xPos -= maxSpriteWidth/2f;
		}
	
		GameObject parent = new GameObject();
		parent.name = "GestureExample";
		gestureBG.Hide(false);
		foreach(EDIRECTION dir in g.directions) {
			GameObject arrow = (GameObject)gestureArrows[dir];
			if(count < numCorrect) {
				arrow = (GameObject)gestureArrowsSuccess[dir];
			}
			
			GameObject gEx = (GameObject) Instantiate(arrow, new Vector3(xPos, 2f, 5f), arrow.transform.rotation);
			gEx.transform.parent = parent.transform;
			PackedSprite s = gEx.GetComponent<PackedSprite>();
			s.Hide(false);
			s.hideAtStart = false;
			xPos -= maxSpriteWidth;
			count++;
			
		}
		guiScript.HidePauzeButton(true);
	}
	
	/// <summary>
	/// GameObject.Find returns a single object, so if two rows named GestureExample exist, one call
	/// removes only one of them.
	/// </summary>
	public void HideGestureExample() {
		GameObject parent = GameObject.Find("GestureExample");
		if(parent != null) {
			foreach(Transform child in parent.transform) {
				Destroy(child.gameObject);
			}
			Destroy(parent);
		}
		gestureBG.Hide(true);
		guiScript.HidePauzeButton(false);
	}
	
	private void HideSprites() {
		foreach(DictionaryEntry d in gestureArrows) {
		
			GameObject g = (GameObject)d.Value;
			PackedSprite s = g.GetComponent<PackedSprite>();
			s.Hide(true);
		}
	}
	
	/// <summary>
	/// Flashes one template arrow: the plain arrows are hidden first, and hideSprite hides both
	/// styles of that direction 0.2 seconds later.
	/// </summary>
	private void showSprite(EDIRECTION dir, bool wrong) {
		HideSprites();
		GameObject g;
		if(!wrong) {
			g = (GameObject)gestureArrows[dir];
		} else {
			g =(GameObject)gestureArrowsWrong[dir];
		}
		
		PackedSprite s = g.GetComponent<PackedSprite>();
		s.Hide(false);
		StartCoroutine("hideSprite",dir);

	}
	
	IEnumerator hideSprite(EDIRECTION dir) {
		yield return new WaitForSeconds(0.2f);
		GameObject g = (GameObject)gestureArrows[dir];
		PackedSprite s = g.GetComponent<PackedSprite>();
		s.Hide(true);
		g =(GameObject)gestureArrowsWrong[dir];
		s = g.GetComponent<PackedSprite>();
		s.Hide(true);
		
	}
	
	private bool IsValidGesture(Gesture g) {
		return g.Equals(gestureExample);
	}
	
	private bool IsStartingGesture(Gesture g) {
		return gestureExample.IsStarting(g);
	}
	
	/// <summary>
	/// Tutorial retry after a rejected swipe. Swipes are blocked while the fail row shows, then
	/// progress is cleared and the whole target is drawn again, awaiting its first direction.
	/// </summary>
	private IEnumerator TutorialGestureFail() {
		soundEffectManager.Play("hypeswipe_fail");
		HideGestureExample();
		inputManager.AllowSwipes(false);
		StartCoroutine("ShowFailGesture", gestureExample);
		// The scaled 2.1 seconds times the time scale is about 2.1 real seconds, just past the
		// fail row's two seconds, so that row has removed itself before the redraw.
		yield return new WaitForSeconds(2.1f * Time.timeScale);
		numCorrect = 0;
		currentGesture = null;
		
		HideGestureExample();
		tutorialScript.CancelSwipe();
		tutorialScript.AwaitSwipe(gestureExample.directions[0]);
		inputManager.AllowSwipes(true);
		ShowGestureExample(gestureExample, 0);
		numCorrect = 0;
	}
	
	/// <summary>
	/// A swipe that IsStartingGesture or IsValidGesture accepts raises numCorrect and redraws the
	/// row with success arrows. Any other swipe only plays the fail sound, yet it stays in
	/// currentGesture and counts toward the length that GestureIntervalTime judges.
	/// </summary>
	public void Swiped(SwipeInfo s) {
		if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL && tutorialScript.FirstTimeHyping() && !tutorialScript.CheckSwipe(s.getSwipeDirection())) {
			StartCoroutine("TutorialGestureFail");
			return;
		}
		if(currentGesture == null) {
			currentGesture = new Gesture();
		}
		// Swipes are taken up to the target's four, so a fifth swipe within the second is not added.
		if(currentGesture.GetLength() < 4) {
			currentGesture.AddDirection(s.getSwipeDirection());	
			if(!IsStartingGesture(currentGesture) && !IsValidGesture(currentGesture)) {		
				soundEffectManager.Play("hypeswipe_fail");
			} else {
				HideGestureExample();
				numCorrect++;
				soundEffectManager.Play("hypeswipe_good");
				// The success count drawn is the stored length, which equals numCorrect only while
				// every stored swipe was accepted.
				ShowGestureExample(gestureExample, currentGesture.GetLength());
				if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL && tutorialScript.FirstTimeHyping()) {
					if(numCorrect < 4) {
						// The next expected direction sits at the index equal to the number of
						// swipes stored; after four accepted swipes the tutorial hype ends
						// instead.
						tutorialScript.AwaitSwipe(gestureExample.directions[currentGesture.directions.Length]);
					} else {
						tutorialScript.FinishedHype();
					}
					
				}
			}
			
			StartCoroutine("GestureIntervalTime", currentGesture.GetLength());
		}
	}
	
	/// <summary>
	/// Example: swipes at 0 s and 0.6 s start timers for lengths 1 and 2. At 1.0 s the length is 2,
	/// so the first timer does nothing; at 1.6 s the second judges the gesture.
	/// </summary>
	private IEnumerator GestureIntervalTime(int lastLength) {
		yield return new WaitForSeconds(1f);
		if(currentGesture.GetLength() == lastLength) {
			// The example row goes before the result row that shares its name is shown.
			HideGestureExample();
			HideSprites();
			if(IsValidGesture(currentGesture)) {
				animManager.Gestured(currentGesture);
				scoreManager.ResetHype();
				StartCoroutine("ShowSuccessGesture", gestureExample);
			} else {
				if(gameManager.gestureMode) {
					alreadyFailed = true;
					SwipeFail();
				}
			}
			
			// Either result ends the challenge; InputManager then sends later swipes to the GUI
			// because it checks gestureMode.
			currentGesture = null;
			gameManager.gestureMode = false;
		}
	}
	
	/// <summary>
	/// Failure path shared by the timeout and a wrong full gesture. It shows the fail row with the
	/// accepted prefix plain, resets hype and plays the failed-trick animation for the target.
	/// </summary>
	private void SwipeFail() {
		alreadyFailed = false;
		StartCoroutine("ShowFailGesture", gestureExample);
		scoreManager.ResetHype();
		animManager.FailedTrick(gestureExample);
		
	}
	
}
