/*
 * Drives the in-game touch interface for a rhythm juggling game. It finds its sprites and managers
 * in Awake and builds the localized result and score displays in Start. It turns raycast taps,
 * holds and upward swipes into actions on the tap buttons, the pause menu, balance starts and
 * special tricks. It also shows feedback such as the timing result, combo icon, trick name and the
 * 3-2-1 countdown. Start ends with HideGUI, so nothing is interactive until Play or ShowGUI
 * reveals the buttons. Much of the timing comes from short coroutines started by name, which clear
 * flags or hide sprites after a fixed delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIScript : MonoBehaviour {
	/// <summary>
	/// Direct children of this object, filled in Start; Tap matches raycast hits against this list
	/// to find which TapButton was touched.
	/// </summary>
	private List<GameObject> children = new List<GameObject>();
	/// <summary>
	/// Maps each ERESULT to its feedback object; built in Start from the instantiated localized
	/// Results prefab, not from the objects found in Awake.
	/// </summary>
	private Hashtable resultSet = new Hashtable();
	private Hashtable comboSet = new Hashtable();
	/// <summary>
	/// Reference point for the countdown in Update; holds 0 until StartCountdown stamps the current
	/// time.
	/// </summary>
	private float startTime;
	public Camera GUICam;
	public delegate void SimpleDelegate();
	public event SimpleDelegate OnRestartQuit;
	private bool wasDisplayingGui;
	private GameObject results;
	private GameObject missed;
	private GameObject tooLate;
	private GameObject tooEarly;
	private GameObject good;
	private GameObject perfect;
	/// <summary>
	/// Set by an upward swipe that starts near a screen edge and cleared 0.1 s later by SwipeDelay,
	/// so both flags are true together only when the two swipes fall within that window.
	/// </summary>
	private bool leftSwipeUp;
	private bool rightSwipeUp;
	/// <summary>
	/// Same 0.1 s window scheme as the swipe flags, set from Holding and cleared by HoldDelay.
	/// </summary>
	private bool holdingLeft;
	private bool holdingRight;
	private bool canHold = true;
	private ScoreManager scoreManager;
	private AnimManager animManager;
	private TapButton button;
	private GameManager gameManager;
	private GestureManager gestManager;
	private LanguageManager langManager;
	private ChallengeManager challengeManager;
	private CharacterManager characterManager;
	public TapButton button1;
	public TapButton button2;
	private ParticleEmitter particlesLeft;
	private ParticleEmitter particlesRight;
	private GameObject pLeft;
	private GameObject combo15;
	private GameObject combo30;
	private GameObject combo50;
	private GameObject combo75;
	private GameObject combo100;
	private GameObject combo125;
	private GameObject combo150;
	private GameObject combo175;
	private GameObject combo200;
	private GameObject pauzeButton;
	private PauzeMenu pauzeMenu;
	private ETRICKTYPE lastTappedType;
	/// <summary>
	/// True from HideGUI until ShowGUI succeeds; blocks holds and double swipes while set.
	/// </summary>
	private bool hidden;
	private GameObject score;
	private BeatManager beatManager;
	private GameObject holdButton;
	private GameObject challengeHype;
	private GameObject challengeBalance;
	private PackedSprite balanceExample;
	private PackedSprite countDown1;
	private PackedSprite countDown2;
	private PackedSprite countDown3;
	private PackedSprite countDownTap;
	private PackedSprite countDownCircle;
	private PackedSprite challengeCompleted;
	private PackedSprite scoreBGSingle;
	private PackedSprite scoreBGBattle;
	private PackedSprite HypetrickBG;
	private TextMesh hypeTrickText;
	private bool canTap;
	/// <summary>
	/// Counts tapped buttons; Holding requires at least minTapsBetweenBalance of them before a
	/// balance can start, then resets it to 0.
	/// </summary>
	public int tapsSinceLastBalance;
	private int  minTapsBetweenBalance = 12;
	private GameObject tutorialBoxes;
	public bool allowCountdown = true;
	private PackedSprite levelStartHint;
	private TextMesh startHint;
	
	void Awake() {
		
		// GameObject.Find is given absolute paths under /Interface where names could repeat; any
		// missing object throws here.
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		challengeManager = GameObject.Find("ChallengeManager").GetComponent<ChallengeManager>();
		pauzeMenu = GameObject.Find("/Interface/PauzeMenu").GetComponent<PauzeMenu>();
		characterManager = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		particlesLeft = GameObject.Find("GUILeft").GetComponent<ParticleEmitter>();
		particlesRight = GameObject.Find("GUIRight").GetComponent<ParticleEmitter>();
		holdButton = GameObject.Find("/Interface/Hold");
		HypetrickBG = GameObject.Find("/Interface/HypetrickBG").GetComponent<PackedSprite>();
		hypeTrickText = HypetrickBG.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
		startHint = GameObject.Find("startHint").GetComponent<TextMesh>();

		challengeHype = GameObject.Find("/Interface/Challenges/HypeChallenge");
		challengeBalance = GameObject.Find("/Interface/Challenges/BalanceChallenge");

		countDown1 = GameObject.Find("/Interface/Countdown/1").GetComponent<PackedSprite>();
		countDown2 = GameObject.Find("/Interface/Countdown/2").GetComponent<PackedSprite>();
		countDown3 = GameObject.Find("/Interface/Countdown/3").GetComponent<PackedSprite>();
		countDownCircle = GameObject.Find("/Interface/Countdown/Circle").GetComponent<PackedSprite>();
		countDownTap = GameObject.Find("/Interface/Countdown/Tap").GetComponent<PackedSprite>();
		challengeCompleted = GameObject.Find("/Interface/Challenges/Completed").GetComponent<PackedSprite>();
		scoreBGSingle = GameObject.Find("/Interface/score_s").GetComponent<PackedSprite>();
		scoreBGBattle = GameObject.Find("/Interface/score_b").GetComponent<PackedSprite>();
		missed = GameObject.Find("/Interface/Results/missed");
		tooLate = GameObject.Find("/Interface/Results/toolate");
		good = GameObject.Find("/Interface/Results/good");
		tooEarly = GameObject.Find("/Interface/Results/tooearly");
		perfect = GameObject.Find("/Interface/Results/perfect");
		pauzeButton = GameObject.Find("/Interface/Pauze");
		
		// Only combos with a positive requiredTaps get an icon, found by that number under
		// /Interface/Combos; HideCombos relies on the same filter.
		foreach(Combo combo in scoreManager.combos) {
			if(combo.requiredTaps > 0) {
				combo.comboImage = GameObject.Find("/Interface/Combos/"+combo.requiredTaps).GetComponent<PackedSprite>();
			}	
		}
		
		// Child order matters: child 0 is treated as the left button and child 1 as the right one
		// by Holding.
		button1 = transform.GetChild(0).GetComponent<TapButton>();
		button2 = transform.GetChild(1).GetComponent<TapButton>();
		GUICam = GameObject.Find("GUICamera").camera;
	}
	
	public void HideScoreGUI(bool val) {
		// true hides both score backgrounds; false shows only the one matching the mode, the
		// battle frame for battle and showdown and the single frame otherwise.
		if(val) {
			scoreBGBattle.Hide(val);	
			scoreBGSingle.Hide(val);	
		} else {
			if(gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) {
				scoreBGBattle.Hide(false);	
			} else {
				scoreBGSingle.Hide(false);
			}
		}
	}
	
	public void SwitchSliderImage(ESLIDEREFFECTS effect, bool force) {
		// Hype is substituted first, so a substituted effect can still be shifted by the streak
		// rule below.
		if(effect == ESLIDEREFFECTS.E_SFX_BALLSAFE && scoreManager.getHype() >= 100.0f) {
			effect = ESLIDEREFFECTS.E_SFX_HYPE;
		}
		// With a streak of 50 or more, effects with an ordinal of 0 to 2 move three places up the
		// enum, e.g. ordinal 1 becomes 4. This relies on the streak variant of each effect sitting
		// exactly three entries later.
		if(scoreManager.consecutiveSuccesses >= 50 && (int)effect <= 2) {
			int index = (int)effect;
			index += 3;
			effect = (ESLIDEREFFECTS)index;
		}
		button1.SwitchSliderImage(effect, force);
		button2.SwitchSliderImage(effect, force);
	}
	
	
	void Start () {
		pauzeButton.SetActiveRecursively(false);
		animManager = gameManager.currentPlayer.GetComponent<AnimManager>();
		gestManager = GameObject.Find("GestureManager").GetComponent<GestureManager>();
		
		
		langManager = GameObject.Find("LanguageManager").GetComponent<LanguageManager>();
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		
		// The Results prefab comes from the language manager, so the feedback text is localized;
		// its prefab position is reused as the local offset under /Interface.
		results = (GameObject)Instantiate(langManager.GetTranslatedResource("Results"));
		Vector3 position = results.transform.position;
		GameObject parent = GameObject.Find("/Interface");
		results.transform.parent = parent.transform;
		results.transform.localPosition = position;
		// These replace the references found in Awake with the children of the new localized copy,
		// and resultSet is built from them below.
		perfect = results.transform.FindChild("perfect").gameObject;
		good = results.transform.FindChild("good").gameObject;
		tooEarly = results.transform.FindChild("tooearly").gameObject;
		tooLate = results.transform.FindChild("toolate").gameObject;
		missed = results.transform.FindChild("missed").gameObject;
		
		score = (GameObject)Instantiate(langManager.GetTranslatedResource("Score"));
		position = score.transform.position;
		score.transform.parent = parent.transform;
		score.transform.localPosition = position;
		
		if(gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) 
			scoreBGSingle.Hide(true);
		else {
			// In non-battle modes the score display is nudged 0.13 units right, and the tutorial
			// hides the score frame entirely.
			Vector3 scorePos = scoreManager.transform.position;
			scorePos.x += 0.13f;
			scoreManager.transform.position = scorePos;
						
			scoreBGBattle.Hide(true);
			if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL) {
				scoreBGSingle.Hide(true);
			}
		}
	
		
		lastTappedType = ETRICKTYPE.E_TT_LEFTSIDE;
		
		foreach (Transform t in transform) {
          	children.Add(t.gameObject);
        }
		missed.SetActiveRecursively(false);
		good.SetActiveRecursively(false);
		perfect.SetActiveRecursively(false);
		tooLate.SetActiveRecursively(false);
		tooEarly.SetActiveRecursively(false);
		
		resultSet.Add(ERESULT.E_R_GOOD, good);
		resultSet.Add(ERESULT.E_R_PERFECT, perfect);
		resultSet.Add(ERESULT.E_R_LATE, tooLate);
		resultSet.Add(ERESULT.E_R_EARLY, tooEarly);
		resultSet.Add(ERESULT.E_R_MISSED, missed);
		
		comboSet.Add(ECOMBO.E_C_15, combo15);
		comboSet.Add(ECOMBO.E_C_30, combo30);
		comboSet.Add(ECOMBO.E_C_50, combo50);
		comboSet.Add(ECOMBO.E_C_75, combo75);
		comboSet.Add(ECOMBO.E_C_100, combo100);
		comboSet.Add(ECOMBO.E_C_125, combo125);
		comboSet.Add(ECOMBO.E_C_150, combo150);
		comboSet.Add(ECOMBO.E_C_175, combo175);
		comboSet.Add(ECOMBO.E_C_200, combo200);
		
		// tutorialBoxes exists only in the tutorial, which is also the only mode in which
		// PauzeMenu touches it.
		if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL) {
			tutorialBoxes = GameObject.Find("TutorialBoxes");
		}
		
		HideGUI();
	}
	
	public void CanHold(bool val) {
		canHold = val;
	}
	
	
	public void GlowButtons(bool val) {
		// The glow is tinted with each button's current material colour.
		button1.ShowGlow(val,button1.renderer.material.GetColor("_Color"));
		button2.ShowGlow(val,button2.renderer.material.GetColor("_Color"));
	}
	
	public void ShowHoldButton(bool val) {
		PackedSprite ps = holdButton.GetComponent<PackedSprite>();
		ps.Hide(!val);
	}
	
	public void SetLastTapped(ETRICKTYPE type) {
		lastTappedType = type;
    }
	
	public ETRICKTYPE LastSideTapped() {
		return lastTappedType;
	}
	

	// sets the parameters for the given combo
	public void ShowCombo(Combo combo) {
		// change balls color
		ChangeBallsColor(Color.white);
		
		// change hypebars color
		ChangeHypeBarsColor(combo.hypebarColors);
		
		// change glow around buttons
		button1.GlowColor(combo.color);
		button2.GlowColor(combo.color);
		
		// show combo icon
		if(combo.comboImage != null) {
			combo.comboImage.Hide(false);
			Color col = combo.comboImage.renderer.material.GetColor("_Color");
			col.a = 0.0f;
			combo.comboImage.renderer.material.SetColor("_Color",col);
			Hashtable h = new Hashtable();
			h.Add("alpha", 1);
			h.Add("time", 0.35f);
			iTween.FadeTo(combo.comboImage.gameObject, h);
			// Starting by name lets a coroutine also be stopped by name; each call starts its own
			// instance.
			StartCoroutine("HideCombos");
		}
	}
	
	/// <summary>
	/// Combo 0 is used as the base look whose hype bar colours are restored.
	/// </summary>
	public void ResetCombo() {
		// change hypebars color
		ChangeHypeBarsColor(scoreManager.combos[0].hypebarColors);
		button1.GlowColor(Color.white);
		button2.GlowColor(Color.white);
	}
	
	/// <summary>
	/// Waits 0.1 s, then tints both buttons and their TapImage children over 0.3 s; includechildren
	/// is false so each object is tweened on its own.
	/// </summary>
	IEnumerator ChangeTapButtonColor(Color c) {
		yield return new WaitForSeconds(0.1f);
		Hashtable t = new Hashtable();
		t.Add("color", c);
		t.Add("time", 0.3f);
		t.Add("includechildren", false);
		iTween.ColorTo(button1.gameObject, t);
		iTween.ColorTo(button2.gameObject, t);
		iTween.ColorTo(button1.transform.FindChild("TapImage").gameObject, t);
		iTween.ColorTo(button2.transform.FindChild("TapImage").gameObject, t);
	}
	
	private void ChangeHypeBarsColor(Color[] c) {
		particlesLeft.GetComponent<ParticleAnim>().SetColor(c);
		particlesRight.GetComponent<ParticleAnim>().SetColor(c);
	}

	private void ChangeBallsColor(Color c) {
	}
	
	/// <summary>
	/// The banner is shifted 50 units right and slides back to its resting x over 0.8 s, e.g. a
	/// rest at x=0 starts at 50 and eases to 0; it leaves 3 s later via HideTrickText.
	/// </summary>
	public void ShowTrickText(Trick t) {
		hypeTrickText.text = t.GetFormattedName();
		Vector3 pos = HypetrickBG.transform.position;
		Vector3 newpos = pos;
		newpos.x += 50.0f;
        HypetrickBG.transform.position = newpos;
		
		HypetrickBG.Hide(false);
		Hashtable h = new Hashtable();
		h.Add("position", pos);
		h.Add("time", 0.8f);
		h.Add("easetype", iTween.EaseType.easeOutQuad);
		iTween.MoveTo(HypetrickBG.gameObject, h);
		
		Invoke("HideTrickText", 3.0f);
	}
	
	/// <summary>
	/// Slides 50 units left from wherever the banner now is; CleanTrickTextStuff then hides it and
	/// moves it 50 back right, so the next ShowTrickText starts from the same resting spot.
	/// </summary>
	public void HideTrickText() {
		Vector3 pos = HypetrickBG.transform.position;
		pos.x -= 50.0f;
		Hashtable h = new Hashtable();
		h.Add("position", pos);
		h.Add("time", 0.8f);
		h.Add("oncomplete", "CleanTrickTextStuff");
		h.Add("oncompletetarget", gameObject);
		h.Add("easetype", iTween.EaseType.easeOutQuad);
		iTween.MoveTo(HypetrickBG.gameObject, h);
	}

	void CleanTrickTextStuff() {
		HypetrickBG.Hide(true);
		hypeTrickText.text = string.Empty;
		Vector3 pos = HypetrickBG.transform.position;
		pos.x += 50.0f;
        HypetrickBG.transform.position = pos;
	}
	
	/// <summary>
	/// The 1 s wait matches the display time used by ShowCombo.
	/// </summary>
	IEnumerator HideCombos() {
		yield return new WaitForSeconds(1.0f);
		foreach(Combo combo in scoreManager.combos)
			if(combo.requiredTaps > 0)
				combo.comboImage.Hide(true);
	}
	
	/// <summary>
	/// Pause button objects are inactive from Start until play begins.
	/// </summary>
	public void Play() {
		ShowGUI();
		button1.Play();
		button2.Play();
		pauzeButton.SetActiveRecursively(true);
	}

	private void afterSlide(GameObject slider) {
		Object.Destroy(slider);
	}

	
	/// <summary>
	/// Hides buttons, hold prompt, challenge indicators and result text, and marks the GUI hidden
	/// so holds and wing swipes are ignored.
	/// </summary>
	public void HideGUI() {
		hidden = true;
		button1.HideButton();
		button2.HideButton();
		ShowHoldButton(false);
		
		challengeCompleted.Hide(true);

		PackedSprite ps = challengeHype.GetComponent<PackedSprite>();
		ps.Hide(true);

		ps = challengeBalance.GetComponent<PackedSprite>();
		ps.Hide(true);

		HideResults();
		
		foreach(DictionaryEntry value in resultSet) {
			GameObject result = (GameObject)value.Value;
			result.SetActiveRecursively(false);
		}
	}
	
	public void HidePauzeButton(bool val) {
		PackedSprite ps = pauzeButton.GetComponent<PackedSprite>();
		ps.Hide(val);
	}
	
	public bool IsHidden() {
		return hidden;
	}
	
	/// <summary>
	/// The GUI is shown only when the current player equals the first child of the human
	/// character's prefab; otherwise nothing changes and hidden stays true.
	/// </summary>
	public void ShowGUI() {
		if(gameManager.currentPlayer == characterManager.GetCharacterByName(gameManager.humanPlayerName).playerPrefab.transform.GetChild(0).gameObject) {
			hidden = false;
			button1.ShowButton();
			button2.ShowButton();
			// Re-applies the state lost while hidden: full-hype glow, the current combo look, and
			// hype bar rotation reset from the tilt set by a double swipe.
			if(scoreManager.getHype() >= 100.0f)
				GlowButtons(true);
			scoreManager.CheckGainedCombo(scoreManager.GetConsecutiveSuccesses());
			particlesLeft.enabled = true;
			particlesRight.enabled = true;
			ParticleAnim pa = particlesLeft.GetComponent<ParticleAnim>();
			pa.SetRotation(0.0f);
			pa = particlesRight.GetComponent<ParticleAnim>();
			pa.SetRotation(0.0f);
							
			if(challengeManager.InChallengeMode()) {
				if(challengeManager.IsHypeChallenge()) {
					HideChallenge(false, true);
				}
				else if(challengeManager.IsBalanceChallenge()) {
					HideChallenge(false, false);
					ShowHoldButton(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Update measures the 3-2-1 sequence from this moment, so this must be called before play can
	/// start.
	/// </summary>
	public void StartCountdown() {
		startTime = Time.time;
	}
	
	public bool CanTap() {
		return canTap;
	}
	
	/// <summary>
	/// Starts the sprite transparent at four times its size and over 1 s fades it in while
	/// shrinking it to normal scale; HideAfter then hides it. The start colour is read from the
	/// shared material but written to the instance material.
	/// </summary>
	public void FadeIn(PackedSprite p) {
		Color col = p.gameObject.renderer.sharedMaterial.GetColor("_Color");
		col.a = 0.0f;
		p.transform.localScale = new Vector3(4,4,4);
		p.gameObject.renderer.material.SetColor("_Color",col);
		Hashtable h = new Hashtable();
		h.Add("alpha", 1);
		h.Add("time", 1);
		h.Add("oncomplete", "HideAfter");
		h.Add("oncompletetarget", this.gameObject);
		h.Add("oncompleteparams", p);
		iTween.FadeTo(p.gameObject, h);
		h = new Hashtable();
		h.Add("scale", new Vector3(1,1,1));
		h.Add("time", 1);
		iTween.ScaleTo(p.gameObject, h);
	}
	
	public void ShowButtons() {
		button1.GetComponent<PackedSprite>().Hide(false);
		button2.GetComponent<PackedSprite>().Hide(false);
	}
	
	public void HideAfter(PackedSprite p)  {
		p.Hide(true);
	}
	
	/// <summary>
	/// The countdown runs only while idle. Relative to StartCountdown, 0 to 1 s shows 3, 1 to 2 s
	/// shows 2, 2 to 3 s shows 1, and 3 to 4 s shows the tap prompt and level tip and enables
	/// tapping. Each digit's IsHidden check means FadeIn starts once, since the sprite stays
	/// visible until HideAfter.
	/// </summary>
	void Update() {
		if(gameManager.currentState == ESTATE.E_S_IDLE && allowCountdown) {

			if(Time.time - startTime <= 1) {
				if(countDown3.IsHidden()) {
					countDown3.Hide(false);
					FadeIn(countDown3);
				}
			} 
			else if(Time.time - startTime <= 2) {
				if(countDown2.IsHidden()) {
					countDown2.Hide(false);
					FadeIn(countDown2);
				}
			}
			else if(Time.time - startTime <= 3) {
				if(countDown1.IsHidden()) {
					countDown1.Hide(false);
					FadeIn(countDown1);
				}
			}
			else if(Time.time - startTime <= 4) {
				countDownCircle.Hide(true);
				countDownTap.Hide(false);
				if(Interface.selectedLevel != null) {
					startHint.text = Interface.selectedLevel.GetTip();
				}
				// After 4 s no branch runs, so canTap stays true and the prompt stays up until
				// HideTapCountdown.
				canTap = true;
				gameManager.beginScreenMode = true;
			}
			
			
		}
	}
	
	/// <summary>
	/// Clears the countdown and drops the tap prompt to y=-3 over 0.5 s with an ease-in-back
	/// motion.
	/// </summary>
	public void HideTapCountdown() {
		countDown1.Hide(true);
		countDown2.Hide(true);
		countDown3.Hide(true);
		countDownCircle.Hide(true);
		startHint.gameObject.SetActiveRecursively(false);
		Vector3 pos = countDownTap.transform.position;
		pos.y = -3.0f;
		Hashtable h = new Hashtable();
		h.Add("position", pos);
		h.Add("time", 0.5f);
		h.Add("easetype", iTween.EaseType.easeInBack);
		iTween.MoveTo(countDownTap.gameObject, h);
		gameManager.beginScreenMode = false;
	}
		
	/// <summary>
	/// 0.2 s after an upward swipe, if no trick was triggered and the ball has been kicked at least
	/// 5 times in the lower-body area, scores the move up and switches juggling to the upper body.
	/// </summary>
	IEnumerator WaitActivateSlideUp () {
		yield return new WaitForSeconds(0.2f);
		if(!animManager.TriggeredTrick() && animManager.GetNumKicksLowerbody() >= 5 && animManager.GetJuggleArea() == ETRICKTYPE.E_TT_LOWERBODY ) {
				scoreManager.adjustScore(ERESULT.E_R_UPPERBODY); 
				animManager.SetJuggleArea(ETRICKTYPE.E_TT_UPPERBODY);				
		}
	}
	
	/// <summary>
	/// Shows the indicator with a shake plus the completed badge, and DelayedHide removes both 5 s
	/// later.
	/// </summary>
	public void ChallengeCompleted(bool hypeChallenge) {
		HideChallenge(false, hypeChallenge);
		challengeCompleted.Hide(false);
		StartCoroutine("DelayedHide", hypeChallenge);
	}

	IEnumerator DelayedHide(bool hypeChallenge) {
		yield return new WaitForSeconds(5);
		challengeCompleted.Hide(true);
		HideChallenge(true, hypeChallenge);
	}
	
	/// <summary>
	/// val true hides the challenge indicator; val false shows it with a 1 s scale shake. hype
	/// selects the hype indicator over the balance one.
	/// </summary>
	public void HideChallenge(bool val, bool hype) {
		PackedSprite ps;
		if(hype)
			ps = challengeHype.GetComponent<PackedSprite>();
		else {
			ps = challengeBalance.GetComponent<PackedSprite>();
		}
		if(!val) {
			iTween.ShakeScale(ps.gameObject, new Vector3(0.3f, 0.1f, 0.0f), 1.0f);
		}
		ps.Hide(val);
	}	
	
	/// <summary>
	/// Puts the game into gesture mode, with the gesture manager set up for the current juggling
	/// area; the pause button is ignored in that mode.
	/// </summary>
	public void EnableSpecialTricks () {
		animManager.WaitingForTrick();
		gameManager.gestureMode = true;
		gestManager.Initialize(animManager.GetJuggleArea());
		particlesLeft.enabled = true;
		particlesRight.enabled = true;
	}	

	IEnumerator SwipeDelay(EDIRECTION d) {
		yield return new WaitForSeconds(0.1f);
		if(d == EDIRECTION.E_D_LEFT)	
			leftSwipeUp = false;
		else
			rightSwipeUp = false;
	}
	
	IEnumerator EnableSpecialTricksDelayed() {
		yield return new WaitForSeconds(0.5f);
		EnableSpecialTricks();
	}
	
	/// <summary>
	/// Ignored once the ball is lost or while paused.
	/// </summary>
	public void Swiped(SwipeInfo s) {
		if (!animManager.LostBall() && !gameManager.IsPauzed()) {
			/** Handle wing swipes here .. */
			if (s.getSwipeDirection() == EDIRECTION.E_D_UP) {
				// An upward swipe counts as a wing swipe only if it starts in the outer 30% of the
				// screen, e.g. at width 1000 below x=300 or above x=700.
				if (s.getSwipeStart().x < Screen.width*0.3f) {
					leftSwipeUp = true;
					StartCoroutine("SwipeDelay", EDIRECTION.E_D_LEFT);
				}
				if (s.getSwipeStart().x > Screen.width*0.7f) { 
					rightSwipeUp = true;
					StartCoroutine("SwipeDelay", EDIRECTION.E_D_RIGHT);
				}
				// Wings need both wing flags within 0.1 s, a visible GUI, hype of exactly 100, no
				// balance or wings already running, and more than 15 s left in the song.
				if (leftSwipeUp && rightSwipeUp && !hidden && scoreManager.getHype() == 100.0f && !animManager.TriggeredBalance() && (beatManager.song.time + 15f) < (beatManager.song.clip.length) && !animManager.TriggeredWings()) {
					// don't allow wings to trigger < 3 seconds from the end of a showdown turn
					if(gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || (animManager.maxTimePerTurn - animManager.timePassed) > 3) {
						// Hides the GUI and tilts the hype bars outward, then enables gestures 0.5
						// s later.
						HideGUI();	
						ParticleAnim pa = particlesLeft.GetComponent<ParticleAnim>();
						pa.SetRotation(-0.6f);
						pa = particlesRight.GetComponent<ParticleAnim>();
						pa.SetRotation(0.6f);
						animManager.TriggerTrick();
						StartCoroutine("EnableSpecialTricksDelayed");
						
						if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL) {
							GameObject.Find("TutorialScript").GetComponent<TutorialScript>().ProcessInput(EINPUTTYPES.E_I_DOUBLE_SWIPE);	
						}
					}
				}
			}
			// Every upward swipe, wing or not, also gets the delayed lower-to-upper body check.
			if (s.getSwipeDirection() == EDIRECTION.E_D_UP) {
				StartCoroutine("WaitActivateSlideUp");
			}
		}
	}
	
	
	
	/// <summary>
	/// A balance starts when both buttons are held within 0.1 s of each other, at least 12 buttons
	/// were tapped since the last balance, and CanHold has not turned holds off.
	/// </summary>
	public void Holding(Finger f) {
		if(!IsHidden()) {
			Ray ray = GUICam.ScreenPointToRay(f.GetTouchInfo().position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				if(hit.collider.gameObject == button1.gameObject) {
					holdingLeft = true;
					StartCoroutine("HoldDelay", true);	
				}
				if(hit.collider.gameObject == button2.gameObject) {
					holdingRight = true;
					StartCoroutine("HoldDelay", false);
				}
				
				if(holdingLeft && holdingRight && tapsSinceLastBalance >= minTapsBetweenBalance && canHold) {
					if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL) {
						TutorialScript ts = GameObject.Find("TutorialScript").GetComponent<TutorialScript>();
						ts.ProcessInput(EINPUTTYPES.E_I_HOLD);
					}
					challengeManager.StartBalance();
					HideGUI();
					tapsSinceLastBalance = 0;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Clears the hold flag after 0.1 s, so the two holds must overlap within that window.
	/// </summary>
	IEnumerator HoldDelay(bool left) {
		yield return new WaitForSeconds(0.1f);
		if(left)
			holdingLeft = false;
		else
			holdingRight = false;
	}

	
	/// <summary>
	/// While paused, touches go only to the pause menu. Otherwise the ray hits the pause button,
	/// the hold prompt or a tap button, in that order of checks.
	/// </summary>
	public void Tap(Finger f) { 
		if(!gameManager.IsPauzed()) {
			bool hasDone = false;
			Ray ray = GUICam.ScreenPointToRay(f.GetTouchInfo().position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				if(hit.collider.gameObject == pauzeButton) {
					if(!gameManager.gestureMode) {
						gameManager.PauzeGame();
					}
				} 
				else if(hit.collider.gameObject == holdButton) {
					// The hold prompt starts a balance only in challenge mode, with no tap-count
					// requirement.
					if(challengeManager.InChallengeMode()) {
						challengeManager.StartBalance();
						HideChallenge(true, false);
						HideGUI();
					}
				}
				else {
				
					
					// hasDone makes a single touch reach at most one TapButton; each such tap adds
					// to the balance tap count.
					foreach(GameObject child in children) {
						TapButton tb;
						if (!hasDone && hit.collider.gameObject == child) {
							hasDone = true;
							tb = child.GetComponent<TapButton>();
							tapsSinceLastBalance++;
							tb.Tap();
						}
					}
				}
			}
		} else {
			pauzeMenu.Tap(f);
		}
	}
	
	/// <summary>
	/// Subscribers to OnRestartQuit are notified before the restart/quit menu appears.
	/// </summary>
	public void RestartQuitMenu() {
		HideGUI();
		if(OnRestartQuit != null) {
			OnRestartQuit();
		}
		PackedSprite ps = pauzeButton.GetComponent<PackedSprite>();
		ps.Hide(true);
		pauzeMenu.ShowRestartQuit();
	}
	
	
	/// <summary>
	/// true pauses: it records whether the GUI was visible and hides it. false resumes and restores
	/// that state, re-showing the taunt button in a showdown if taunting was active.
	/// </summary>
	public void PauzeMenu(bool val) {
		if(val) {
			wasDisplayingGui = !hidden;
			HideGUI();
			PackedSprite ps = pauzeButton.GetComponent<PackedSprite>();
			if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL) {
				tutorialBoxes.SetActiveRecursively(false);
			}
			ps.Hide(true);
			pauzeMenu.ShowMenu();
		} else {
			if(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL) {
				tutorialBoxes.SetActiveRecursively(true);
			}
			
			if(wasDisplayingGui) {
				ShowGUI();
			} else {
				HideGUI();
				if(gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) {
					TauntManager t = GameObject.Find("TauntManager").GetComponent<TauntManager>();
					if(t.InTauntMode()) {
						t.ShowButton(true);
					}
				}
			}
			
			pauzeMenu.HideMenu();
			PackedSprite ps = pauzeButton.GetComponent<PackedSprite>();
			ps.Hide(false);
		}
	}
	
	/// <summary>
	/// The missed label alone auto-hides, 0.5 s after SetResult shows it.
	/// </summary>
	IEnumerator HideMissed() {
		yield return new WaitForSeconds(0.5f);
		missed.SetActiveRecursively(false);
	}
	
	public void HideResults() {
		foreach(DictionaryEntry value in resultSet) {
			GameObject result = (GameObject)value.Value;
			result.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Shows only the feedback object matching result, fading it in over 0.35 s and deactivating
	/// the others. The score is then adjusted for every result, including a missed one.
	/// </summary>
	public void SetResult(ERESULT result) {
		foreach(DictionaryEntry value in resultSet) {
			GameObject gui = (GameObject)value.Value;
			if((ERESULT)value.Key == result) {
				gui.SetActiveRecursively(true);
				Color col = gui.renderer.material.GetColor("_Color");
				col.a = 0.0f;
				gui.renderer.material.SetColor("_Color",col);
				Hashtable h = new Hashtable();
				h.Add("alpha", 1);
				h.Add("time", 0.35f);
				iTween.FadeTo(gui, h);
				if(gui == missed) {
					StartCoroutine("HideMissed");
				}
			} else {
				gui.SetActiveRecursively(false);
			}
		}
		
		scoreManager.adjustScore(result);
	}
}
