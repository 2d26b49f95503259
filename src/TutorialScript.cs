using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ptMaskVO;

public delegate bool SimpleBoolDelegate(bool val);
public delegate bool SimpleColorDelegate(Color c);
public delegate void SimpleDirectionDelegate(EDIRECTION direction);

/// <summary>
/// Drives the tutorial from the song's playback time: each time window in Update sets up one
/// lesson, and Freeze halts the game until the matching input arrives.
/// </summary>
public class TutorialScript : MonoBehaviour {
	
	// sub scripts/objects
	ScoreManager scoreManager;
	BeatManager beatManager;
	GUIScript guiScript;
	SmoothLookAtC lookatScript;
	GameManager gameManager;
	CharacterManager characterManager;
	TrickManager trickManager;
	AnimManager opponentAnim;
	HypeManager hypeManager;
	
	// target for the camera
	Transform playerTarget;
	Transform opponentTarget;
	
	// buttons
	TapButton leftButton;
	TapButton rightButton;
	
	// state
	bool showedGui;
	bool called = false;
	public bool freeze;
	EINPUTTYPES awaitingInput;
	bool executedInput = false;
	
	// views
	public GestureTutorialManager gestureTutorials;
	public PackedSprite tutBG;
	public TextMesh tutText;
	EDIRECTION expectedSwipeDirection;
	
	// glow on the tap positions
	GameObject left;
	GameObject right;
	
	SoundEffectManager soundEffectManager;
	
	public event SimpleDirectionDelegate OnNormalSwipeTutorial;
	public event SimpleBoolDelegate OnHypeTutorialComplete;
	
	public event SimpleBoolDelegate ShowLeftTapExample;
	public event SimpleBoolDelegate ShowRightTapExample;
	public event SimpleBoolDelegate StartAlternateTapExample;
	bool loopGlow = false;
	public event SimpleColorDelegate OnGlowUpdate;
	public event SimpleBoolDelegate StartBalanceExample;
	public event SimpleBoolDelegate StartBalanceStartExample;
	public event SimpleBoolDelegate StartHypeExample;
	bool firstTimeHyping = true;
	
	/// <summary>
	/// Initialization
	/// </summary>
	void Start() {
		
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		characterManager = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		lookatScript = ((SmoothLookAtC)Camera.main.GetComponent(typeof(SmoothLookAtC)));
		trickManager = GameObject.Find("TrickManager").GetComponent<TrickManager>();
		hypeManager = GameObject.Find("HypeManager").GetComponent<HypeManager>();
		gestureTutorials = GameObject.Find("GestureTutorials").GetComponent<GestureTutorialManager>();
		leftButton = guiScript.transform.GetChild(0).GetComponent<TapButton>();
		rightButton = guiScript.transform.GetChild(1).GetComponent<TapButton>();
		soundEffectManager = GameObject.Find("SoundEffectManager").GetComponent<SoundEffectManager>();
		
		playerTarget = characterManager.GetCharacterByName(gameManager.humanPlayerName).playerPrefab.transform.GetChild(0).FindChild("Root").GetChild(0).FindChild("Spine").GetChild(0).GetChild(0);
		opponentTarget = characterManager.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).FindChild("Root").GetChild(0).FindChild("Spine").GetChild(0).GetChild(0);
		opponentAnim = characterManager.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).GetComponent<AnimManager>();
		
		left = GameObject.Find("GUI/2");
		right = GameObject.Find("GUI/5");
		
		scoreManager.AllowBallToBeDropped(false);
		scoreManager.ShowScores(false);
		scoreManager.CanHype(false);
		guiScript.CanHold(false);
	}
	
	
	/// <summary>
	/// Resets this instance
	/// </summary>
	public void Reset() {
		ShowActivateBalanceExample(false);
		ShowAlternateTapExample(false);
		ShowHypeTutorial(false);
		ShowTapExample(false);
		ShowBalanceExample(false);
		beatManager.ShowTimeLeft(false);
		guiScript.CanHold(false);
		scoreManager.ShowScores(false);
		scoreManager.CanHype(false);
		called = false;
		
		firstTimeHyping = true;
		
		freeze = false;
	}
	
	
	/// <summary>
	/// Shows the tutorial text
	/// </summary>
	/// <param name='s'>
	/// Text
	/// </param>
	void ShowText(string s) {
		this.guiScript.HideResults();
		this.tutText.text = StringUtil.lineWrap(s, 100, true);
		this.tutBG.Hide(false);
	}
	
	/// <summary>
	/// Hides the tutorial text
	/// </summary>
	void HideText() {
		this.tutText.text = string.Empty;
		this.tutBG.Hide(true);
	}
	
	/// <summary>
	/// Freeze time on a specific input
	/// </summary>
	/// <param name='inputType'>
	/// for release, see inputType()
	/// </param>
	void Freeze(EINPUTTYPES inputType) {
		
		// Only plays the pause sound when not already frozen, so repeated Freeze calls from Update
		// each frame don't retrigger it.
		if (Time.timeScale != 0.00001f)
			this.soundEffectManager.Play("tutorial_pause");
			
		this.awaitingInput = inputType;
		this.guiScript.HideResults();
		// A tiny nonzero scale rather than zero, so time still creeps forward; Update re-applies
		// this value every frame while freeze is set.
		Time.timeScale = 0.00001f;
		freeze = true;
	}
	
	/// <summary>
	/// Shows a directional swipe
	/// </summary>
	/// <param name='direction'>
	/// The direction the player should swipe X up, down, left or right.
	/// </param>
	public void AwaitSwipe(EDIRECTION direction) {
		
		expectedSwipeDirection = direction;
		// Freeze must run before the hint is started so awaitingInput is already E_I_SWIPE when
		// the player's swipe reaches CheckSwipe.
		Freeze(EINPUTTYPES.E_I_SWIPE);
		if (OnNormalSwipeTutorial != null)
			OnNormalSwipeTutorial(direction);
		
		gestureTutorials.StartNormalSwipeTutorial(direction, 1.5f, true);
	}
	
	public void CancelSwipe() {
		gestureTutorials.EndNormalSwipeTutorial();
	}
	
	/// <summary>
	/// Checks whether the swipe matches the expected direction
	/// </summary>
	/// <param name='direction'>
	/// The direction the player swiped
	/// </param>
	public bool CheckSwipe(EDIRECTION direction) {
		// A wrong direction returns false and leaves the game frozen; only the expected direction
		// releases it.
		if (direction == expectedSwipeDirection) {
			ProcessInput(EINPUTTYPES.E_I_SWIPE);
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Processes the input
	/// </summary>
	/// <param name='inputType'>
	/// for options, see inputType
	/// </param>
	public void ProcessInput(EINPUTTYPES inputType) {
		// Input only counts while frozen and only when it matches the awaited type; anything else
		// is ignored and the freeze stays.
		if (inputType == awaitingInput && freeze) {
			// executedInput stops the freeze checks in Update from freezing again later in the
			// same window; Update clears it between windows.
			executedInput = true;
			freeze = false;
			
			if (inputType == EINPUTTYPES.E_I_DOUBLE_SWIPE) {
				gestureTutorials.EndHypeSwipeTutorial();
				ShowHypeTutorial(false);
			}
			if (inputType == EINPUTTYPES.E_I_SWIPE) {
				gestureTutorials.EndNormalSwipeTutorial();
			}
			if (inputType == EINPUTTYPES.E_I_HOLD) {
				
				// The hold freeze paused the song, so it has to be resumed here or song time never
				// advances past 55.5 seconds.
				beatManager.song.Play();
				ShowActivateBalanceExample(false);
				loopGlow = false;
				
			}
		}
	}
	
	public bool FirstTimeHyping() {
		return firstTimeHyping;
	}
	
	public void FinishedHype() {
		// After this the hype lesson is treated as done until Reset sets the flag back to true.
		firstTimeHyping = false;
		// Resumes the song paused by the double swipe freeze at 82.5 seconds.
		beatManager.song.Play();
		if (OnHypeTutorialComplete != null)
			OnHypeTutorialComplete(true);
	}
	
	/// <summary>
	/// Ends the hype swipe tutorial while time is frozen for a double swipe
	/// </summary>
	public void Pauze() {
		if (freeze && awaitingInput == EINPUTTYPES.E_I_DOUBLE_SWIPE) {
			gestureTutorials.EndHypeSwipeTutorial();
		}
	}
	
	public void FinalTalk() {
		StartCoroutine("FinalTalkDo");
	}
	
	/// <summary>
	/// Three messages four seconds apart, then the tutorial ends as a win; about 12 seconds in all.
	/// </summary>
	private IEnumerator FinalTalkDo() {
		
		lookatScript.target = opponentTarget;
		
		ShowText(LanguageManager.instance.GetTranslatedString("Tutorial", "points"));
		yield return new WaitForSeconds(4);
		
		ShowText(LanguageManager.instance.GetTranslatedString("Tutorial", "ranks"));
		yield return new WaitForSeconds(4);
		
		ShowText(LanguageManager.instance.GetTranslatedString("Tutorial", "prizes"));
		yield return new WaitForSeconds(4);
		
		HideText();
		
		gameManager.Win();
	}
	
	/// <summary>
	/// The core of the system, we use arbitrary time offsets to trigger events
	/// </summary>
	void Update() {
		// Leaves timeScale alone while the game is paused so the pause menu's own scale is not
		// overwritten.
		if (!gameManager.IsPauzed()) {
			if (freeze)
				Time.timeScale = 0.00001f;
			else
				Time.timeScale = 1f;
		}
		
		// Lessons are keyed to the song's position in seconds, so they stall whenever the song is
		// paused and skip if it jumps.
		float sTime = beatManager.song.time;
		// Nothing below runs while the song is stopped, including while it is paused at a freeze.
		bool song = beatManager.isPlaying();
		
		if (song) {
			
			// intro
			if (sTime > 1 && sTime <= 7) {
				lookatScript.target = opponentTarget;
				ShowText(LanguageManager.instance.GetTranslatedString("Tutorial", "intro"));
			} // taps part 1
			else if (sTime > 9 && sTime <= 21) {
				ShowTapExample(true);
				leftButton.HideButton();
				HideText();
			} // taps part 2
			else if (sTime > 21 && sTime <= 32) {
				if (leftButton.IsHidden())
					leftButton.ShowButton();
				rightButton.HideButton();
				
				// find tap example, rotate 180
				GameObject go = GameObject.Find("TapExample");
				if (go != null) {
					
					Vector3 current = go.transform.localEulerAngles;
					// Sets the angle rather than adding to it, so running every frame of this
					// window leaves it turned 180 degrees once.
					current.y = 180;
					go.transform.localEulerAngles = current;
				}
				if (ShowRightTapExample != null)
					ShowRightTapExample(false);
				if (ShowLeftTapExample != null)
					ShowLeftTapExample(true);
			} // when to alternate taps
			else if (sTime > 32 && sTime <= 43) {
				// The hidden right button marks the first frame of this window, so the example
				// swap runs once.
				if (rightButton.IsHidden()) {
					rightButton.ShowButton();
					ShowTapExample(false);
					if (ShowLeftTapExample != null)
						ShowLeftTapExample(false);
					ShowAlternateTapExample(true);
				}
			} // hold part
			else if (sTime > 43 && sTime <= 49) {
				ShowAlternateTapExample(false);
				lookatScript.target = opponentTarget;
				ShowText(LanguageManager.instance.GetTranslatedString("Tutorial", "hold"));
				leftButton.HideButton();
				rightButton.HideButton();
			} // show balancing opponent
			else if (sTime > 49 && sTime <= 55) {
				showedGui = false;
				
				// called limits the opponent's balance trick to one start per window; the next
				// window clears it.
				if (!called) {
					
					opponentAnim.Play();
					called = true;
					opponentAnim.TriggerBalance(trickManager.SelectBalanceTrick(ETRICKTYPE.E_TT_BALANCE, characterManager.GetCharacterByName(gameManager.opponentName)));
				}
				
				HideText();
				executedInput = false;
			} // show balancing human controlled
			else if (sTime > 55 && sTime <= 73) {
				
				// Gives the player enough taps to allow a balance right away in the tutorial.
				guiScript.tapsSinceLastBalance = 13;
				guiScript.CanHold(true);
				called = false;
				lookatScript.target = playerTarget;
				
				// show the balancing bar if he has successfully scored a balance
				BalanceManager bm = GameObject.Find("BalanceManager").GetComponent<BalanceManager>();
				if (bm.IsBalancing()) {
					ShowActivateBalanceExample(false);
					ShowBalanceExample(true);
				}
				else {
					ShowBalanceExample(false);
				}
				
				
				// showedGui is cleared by the previous window, so this runs on the first frame of
				// the window only.
				if (!showedGui) {
					showedGui = true;
					ShowActivateBalanceExample(true);
					if (leftButton.IsHidden())
						leftButton.ShowButton();
					if (rightButton.IsHidden())
						rightButton.ShowButton();
				}
				
				// freeze time at this point, allows the player to hold
				if (sTime > 55.5f && !executedInput) {
					ShowActivateBalanceExample(true);
					Freeze(EINPUTTYPES.E_I_HOLD);
					beatManager.song.Pause();
				}
			} // show balacing opponent, and show hype tut
			else if (sTime > 73 && sTime <= 82) {
				ShowBalanceExample(false);
				showedGui = false;
				lookatScript.target = opponentTarget;
				
				ShowText(LanguageManager.instance.GetTranslatedString("Tutorial", "slide"));
				
				leftButton.HideButton();
				rightButton.HideButton();
				
				executedInput = false;
				
				// called was cleared in the hold window, so the opponent's delayed trick starts
				// once here.
				if (!called) {
					lookatScript.target = opponentTarget;
					
					called = true;
					StartCoroutine("DelayedHype");
				}
			} // hype part
			else if (sTime > 82 && sTime <= 93) {
				// Keeps hype full so the double swipe always has something to trigger.
				hypeManager.hypeLevel = 100;
				guiScript.CanHold(false);
				
				if (!showedGui) {
					ShowHypeTutorial(true);
					showedGui = true;
					
					if (leftButton.IsHidden())
						leftButton.ShowButton();
					if (rightButton.IsHidden())
						rightButton.ShowButton();
				}
					
				
				lookatScript.target = playerTarget;
				HideText();
				
				// freeze time at hype point - allow player to double swipe
				if (sTime > 82.5f && !executedInput) {
					hypeManager.hypeLevel = 100;
					
					Freeze(EINPUTTYPES.E_I_DOUBLE_SWIPE);
					// Pause sound
					beatManager.song.Pause();
					gestureTutorials.StartHypeSwipeTutorial();
				}
			} // check hype score
			else if (sTime > 93 && sTime <= 98) {
				hypeManager.ResetHype();
			} // ticking timer
			else if (sTime > 98 && sTime <= 108) {
				showedGui = false;
				lookatScript.target = opponentTarget;
				hypeManager.ResetHype();
				ShowText(LanguageManager.instance.GetTranslatedString("Tutorial", "timer"));
				
				leftButton.HideButton();
				rightButton.HideButton();
			} // compensate for audio lag
			else if (sTime > 108 && sTime < beatManager.song.clip.length - 5) {
				if (!showedGui) {
					// Runs once when free play begins: scores restart, with the misses counter set
					// to 1.
					scoreManager.Reset();
					scoreManager.set_misses = 1;
					showedGui = true;
					
					if (leftButton.IsHidden())
						leftButton.ShowButton();
					if (rightButton.IsHidden())
						rightButton.ShowButton();
				}
				
				beatManager.ShowTimeLeft(true);
				guiScript.CanHold(true);
				scoreManager.CanHype(true);
			
				lookatScript.target = playerTarget;
				HideText();
				
				scoreManager.ShowScores(true);
				PackedSprite s = GameObject.Find("/Interface/score_s").GetComponent<PackedSprite>();
				s.Hide(false);
			}
			else if (sTime < 108) {
				lookatScript.target = playerTarget;
				HideText();
				
				// don't compensate for this part
			}
		}
		
		
	}
	
	// wait 3 seconds and start a trick
	private IEnumerator DelayedHype() {
		// Gives the text in the slide window three seconds to be read before the opponent
		// performs.
		yield return new WaitForSeconds(3);
		opponentAnim.ExecuteTrick(trickManager.SelectTrickByName("half_new_trend", characterManager.GetCharacterByName(gameManager.opponentName)));
		opponentAnim.TriggerBallIdle();
	}
	
	/// <summary>
	/// Shows the example of the balance
	/// </summary>
	/// <param name='val'>
	/// If true, show; if false, hide;
	/// </param>
	public void ShowBalanceExample(bool val) {
		if (StartBalanceExample != null)
			StartBalanceExample(val);
		GameObject go = GameObject.Find("BalanceExample");
		if (go == null)
			return;
		
		PackedSprite s = go.GetComponent<PackedSprite>();
		// Only a hidden sprite gets its animation restarted; a visible one is left running on show
		// and hidden on hide.
		if (s.IsHidden()) {
			s.Hide(!val);
			s.PlayAnim(0);
			s.UnpauseAnim();
		}
		else if (!val)
			s.Hide(true);
	}
	
	/// <summary>
	/// Shows the example of the tapping - a demonstration of how to tap
	/// </summary>
	/// <param name='val'>
	/// If true, show; if false, hide;
	/// </param>
	public void ShowTapExample(bool val) {
		if (ShowRightTapExample != null)
			ShowRightTapExample(val);
		GameObject go = GameObject.Find("TapExample");
		if (go == null)
			return;
		
		PackedSprite s = go.GetComponent<PackedSprite>();
		if (s.IsHidden()) {
			s.Hide(!val);
			s.PlayAnim(0);
			s.UnpauseAnim();
		}
		else if (!val)
			s.Hide(true);
	}
	
	/// <summary>
	/// Shows the example of alternate tapping - a demonstration of how to alternate taps
	/// </summary>
	/// <param name='val'>
	/// If true, show; if false, hide;
	/// </param>
	public void ShowAlternateTapExample(bool val) {
		if (StartAlternateTapExample != null)
			StartAlternateTapExample(val);
		
		GameObject go = GameObject.Find("AlternateTapExample");
		if (go == null)
			return;
		
		PackedSprite s = go.GetComponent<PackedSprite>();
		if (s.IsHidden()) {
			s.Hide(!val);
			s.PlayAnim(0);
			s.UnpauseAnim();
		}
		else if (!val)
			s.Hide(true);
	}
	
	
	/// <summary>
	/// Use iTween animations to make a pulsating effect on the tap buttons
	/// </summary>
	/// <param name='c'>
	/// Color - the color the tap buttons become
	/// </param>
	void GlowTapButtons(Color c) {
		// Alternates red and white: each tween's completion calls back with the other color while
		// loopGlow is set.
		Color returnToColor;
		if (c == Color.red)
			returnToColor = Color.white;
		else
			returnToColor = Color.red;
			
		Hashtable hash= new Hashtable();
		
		// Clearing loopGlow ends the cycle after the current tween, which then fades back to
		// white.
		if (loopGlow) {
			hash.Add("oncomplete", "GlowTapButtons");
			hash.Add("oncompleteparams", returnToColor);
			hash.Add("oncompletetarget", gameObject);
		}
		else {
			c = Color.white; // if we're done, restore the color
		}
		hash.Add("color", c);
		hash.Add("time", 0.3f);
		// Needed because the glow runs while Freeze holds timeScale near zero.
		hash.Add("ignoretimescale", true);
		hash.Add("includechildren", false);
		
		hash.Add ("onupdate", "UpdateGlow");
		hash.Add ("onupdatetarget", gameObject);
		
		iTween.ColorTo(left, hash);
		iTween.ColorTo(right, hash);
	}
	
	
	/// <summary>
	/// Implementation of the iTween animation
	/// </summary>
	public void UpdateGlow() {
		if (OnGlowUpdate != null)
			OnGlowUpdate(left.renderer.material.color);
	}
	
	/// <summary>
	/// Shows the text bubble encouraging the player to hold
	/// </summary>
	/// <param name='val'>
	/// If true, show; if false, hide;
	/// </param>
	public void ShowActivateBalanceExample(bool val) {
		// Starting a second glow while one loops adds another chain of tweens on the same buttons.
		if (val) {
			loopGlow = true;
			GlowTapButtons(Color.red);
			
		}
		if (StartBalanceStartExample != null)
			StartBalanceStartExample(val);
		
		GameObject go = GameObject.Find("ActivateBalanceExample");
		if (go == null)
			return;
		
		PackedSprite s = go.GetComponent<PackedSprite>();
		if (s.IsHidden()) {
			s.Hide(!val);
			s.PlayAnim(0);
			s.UnpauseAnim();
		}
		else if (!val)
			s.Hide(true);
	}
	
	/// <summary>
	/// Shows the hype tutorial
	/// </summary>
	/// <param name='val'>
	/// If true, show; if false, hide;
	/// </param>
	public void ShowHypeTutorial(bool val) {
		if (StartHypeExample != null)
			StartHypeExample(val);
		
		GameObject go = GameObject.Find("TutorialBoxes/HypeTutorial");
		// An inactive box counts as absent, so the sprite is left as it is.
		if (go == null || !go.active)
			return;
		
		PackedSprite s = go.GetComponent<PackedSprite>();
		if (s.IsHidden()) {
			s.Hide(!val);
			s.PlayAnim(0);
			s.UnpauseAnim();
		}
		else if (!val)
			s.Hide(true);
	}
	
}
