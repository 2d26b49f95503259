/////////////////////////
// Manages character animations and kicks.
/////////////////////////

using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one character's animation state machine for a football juggling game. It picks tricks from
/// TrickManager and delays each clip so the ball, sent by BallScript, reaches the trick's receive
/// locator on a beat from BeatManager. Init must run first: it finds the scene managers by name and
/// adds the clip events that call GoToBallIdle, WaitingForTrick, IdleLoop, StartIdle, ShowWings and
/// DisableWings back into this class. Kick chooses the next move from flags that outside callers
/// set (drop, trick, balance, ball idle, wings, pass), so the order of its checks decides which
/// request wins. The human and opponent instances also set each other's public or private fields
/// directly, and Update advances turn time, falls back to idles and caps AI balances.
/// </summary>
public class AnimManager : MonoBehaviour 
{
	/// <summary>
	/// Resolved in Init from the parent object's name and passed to every trick selection, so
	/// choices come from this character's set.
	/// </summary>
	private Character thisCharacter;

	/// <summary>
	/// Written in Kick with the receive locator of the trick just kicked; nothing in this class
	/// reads it.
	/// </summary>
	public GameObject locatorDebug;

	/// <summary>
	/// Body zone used when picking juggles. Kick switches back to lower body after more than three
	/// upper-body kicks in a row.
	/// </summary>
	private ETRICKTYPE juggleArea = ETRICKTYPE.E_TT_LOWERBODY;

	/// <summary>
	/// Set by TriggerSpecialJuggle; Kick swaps the next juggle for the special trick of this combo
	/// and awards its points.
	/// </summary>
	private TapCombo tappedCombo;
	/// <summary>
	/// Balance chosen by a combo or by TriggerBalance; StartBalance uses it in place of a random
	/// balance when it is not null.
	/// </summary>
	private BalanceTrick comboBalance;

	private TrickManager trickManager;
	private BallScript ballScript;
	private BeatManager beatManager;
	/// <summary>
	/// Beat that the next ball arrival is timed to. When null, Kick ends the run with a finish
	/// trick and ExecuteTrick falls back to a fixed 0.5 s arrival.
	/// </summary>
	private BeatObject animBeat;
	private GUIScript guiScript;
	private BalanceManager balanceManager;
	private ComboManager comboManager;
	/// <summary>
	/// Found only in showdown, battle and tutorial modes; Kick uses it to choose the opponent's
	/// tricks.
	/// </summary>
	private AI aiScript;
	private TauntManager tauntManager;
	private SoundEffectManager soundEffectManager;
	

	/// <summary>
	/// Filled only for the human player in Init, and Win and Lose index these lists only for that
	/// player.
	/// </summary>
	ArrayList winAnims = new ArrayList();
	ArrayList loseAnims = new ArrayList();

	private GameObject missTarget;
	/// <summary>
	/// Pending drop: the next Kick plays the fail clip instead of juggling, and WaitStartAgain
	/// restarts play only while it is still set.
	/// </summary>
	private bool triggeredDrop;
	private GameManager gameManager;
	/// <summary>
	/// When true, Update does not queue juggle_to_idle after the current clip stops; it is set
	/// while the ball rests on the foot or a receive is in progress.
	/// </summary>
	private bool dontIdle;
	private bool triggeredTrick;
	private Gesture gestured;
	private GestureManager gestManager;
	/// <summary>
	/// Set by WaitStartAgain after a drop so Play picks a receive trick instead of a start trick;
	/// cleared on the receive kick.
	/// </summary>
	private bool returningBall;
	public bool waitingForTrick;
	private bool triggeredPass;
	public bool triggeredBalance;
	private bool triggeredSpecialJuggle;
	private ScoreManager scoremanager;
	private bool endingKick;
	/// <summary>
	/// Set by Reset; while true, Kick, ExecuteTrick and queued WaitExecuteAnimation calls do
	/// nothing, until a start or receive trick or ReceiveBall clears it.
	/// </summary>
	private bool restarting;
	/// <summary>
	/// Added to in Update during this player's turn. In showdown, once it reaches maxTimePerTurn,
	/// Kick passes instead of juggling.
	/// </summary>
	public float timePassed;
	public float maxTimePerTurn;
	private int numKicksUpperbody;
	private int numKicksLowerbody;
	private BalanceTrick balanceTrick;
	private ChallengeManager challengeManager;
	/// <summary>
	/// Lets a doubled showdown multiplier last through one receive: the first receive sets this
	/// flag, and the second resets the multiplier to 1 and clears the flag.
	/// </summary>
	private bool receivedReward;
	private bool receivedRewardOpponent;
	/// <summary>
	/// Set when idle3 or idle04 is chosen, so RandomIdle does not choose them again; ReceiveBall
	/// clears it.
	/// </summary>
	private bool executedSitdown;
	private CharacterManager characterManager;
	private bool executingHypeTrick;
	public bool triggeredBallIdle;
	/// <summary>
	/// Wings sequence from FlapFlap: the first later kick plays a finish trick and sets
	/// selectedPass, and the second calls CamKick.
	/// </summary>
	private bool triggeredWings;
	private bool selectedPass;
	private GameObject wings;
	private GameObject wingL;
	private GameObject wingR;
	/// <summary>
	/// Used only for non-human balances: Update ends the balance once it has run longer than 10 s.
	/// When forceHypeTrick is true, the opponent's next pick becomes a random hype trick and the
	/// flag clears.
	/// </summary>
	private float timeBalancing;
	private bool isBalancing, forceHypeTrick;
	/// <summary>
	/// Point 3 units along negative x from where the character stood at Start; BounceOffCamera
	/// sends the ball there.
	/// </summary>
	private GameObject bounceBackTarget;
    private bool egoBoosting;
	
    // Use this for initialization
	public void Init () 
	{
		// Every lookup is by object name, so a renamed or missing scene object makes the
		// GetComponent call fail with a null reference.
		trickManager = GameObject.Find("TrickManager").GetComponent<TrickManager>();
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		missTarget = GameObject.Find("MissTarget");
		guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gestManager = GameObject.Find("GestureManager").GetComponent<GestureManager>();
		scoremanager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		balanceManager = GameObject.Find("BalanceManager").GetComponent<BalanceManager>();
		challengeManager = GameObject.Find("ChallengeManager").GetComponent<ChallengeManager>();
		tauntManager = GameObject.Find("TauntManager").GetComponent<TauntManager>();
		soundEffectManager = GameObject.Find("SoundEffectManager").GetComponent<SoundEffectManager>();


		// The AI object is looked up only in these modes, so aiScript stays null in the others.
		if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
		{
			aiScript = GameObject.Find("AI").GetComponent<AI>();
		}
		
		comboManager = GameObject.Find("ComboManager").GetComponent<ComboManager>();

		characterManager = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		thisCharacter = characterManager.GetCharacterByName(gameObject.transform.parent.name);

        
		// && binds tighter than ||, so this reads (battle and opponent) or (tutorial and
		// opponent). Only that opponent gets its own copy of the ball, named Football_AI; every
		// other instance uses the shared Football.
		if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE && gameObject.transform.parent.name == gameManager.opponentName || gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL && gameObject.transform.parent.name == gameManager.opponentName)
		{
			GameObject newBall = (GameObject) Instantiate (GameObject.Find("Football"));
			ballScript = newBall.GetComponent<BallScript>();
			ballScript.gameObject.name = "Football_AI";
			// A slash path given to GameObject.Find selects the idle_foot_on_ball locator under
			// this character, so the ball starts on the foot.
			ballScript.transform.position = GameObject.Find(gameObject.name + "/locators/idle_foot_on_ball").transform.position;

			if (gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
			{
				animation.Play ("idle_foot_on_ball");
			}
		}
		else
		{
			ballScript = GameObject.Find("Football").GetComponent<BallScript>();
			
			if (gameObject.transform.parent.name == gameManager.humanPlayerName)
			{
				ballScript.transform.position = GameObject.Find(gameObject.name + "/locators/idle_foot_on_ball").transform.position;
			}
			
			if (gameObject.transform.parent.name == gameManager.humanPlayerName)
			{
				// The AnimationState indexer yields null for a clip that does not exist, which is
				// why the event loops below skip null entries.
				winAnims.Add (animation["win_01"]);
				winAnims.Add (animation["win_02"]);
				loseAnims.Add (animation["lose_01"]);
				loseAnims.Add (animation["lose_02"]);
			}
		}

		// At 0.64 s into idle_foot_on_ball, GoToBallIdle parents the ball to the foot locator.
		AnimationEvent ae = new AnimationEvent();
		ae.time = 0.64f;
		ae.functionName = "GoToBallIdle";
		animation["idle_foot_on_ball"].clip.AddEvent(ae);

		// Poses the character at 0.1 s of the ball idle before anything plays, so the first frame
		// is not the bind pose.
		gameObject.SampleAnimation(animation["idle_foot_on_ball"].clip, 0.1f);
		
		// At 2.36 s into the same clip, WaitingForTrick opens the hype-gesture window, but only if
		// TriggerTrick was called.
		ae = new AnimationEvent();
		ae.time = 2.36f;
		ae.functionName = "WaitingForTrick";
		animation["idle_foot_on_ball"].clip.AddEvent(ae);

		// Fires half a second before juggle_to_idle ends; JuggledToIdle acts on it only after a
		// drop.
		ae = new AnimationEvent();
		ae.time = animation["juggle_to_idle"].length - 0.5f;
		ae.functionName = "JuggledToIdle";
		animation["juggle_to_idle"].clip.AddEvent(ae);


		// Half a second before idle1 ends (for example at 2.5 s of a 3 s clip), IdleLoop gets
		// "idle1" and may cross-fade to the other idle.
		ae = new AnimationEvent ();
		ae.time = animation["idle1"].length - 0.5f;
		ae.functionName = "IdleLoop";
		ae.stringParameter = "idle1";
		animation["idle1"].clip.AddEvent(ae);


		ae = new AnimationEvent ();
		ae.time = animation["idle2"].length - 0.5f;
		ae.functionName = "IdleLoop";
		ae.stringParameter = "idle2";
		animation["idle2"].clip.AddEvent(ae);

		if (transform.parent.name == gameManager.humanPlayerName)
		{
			ae = new AnimationEvent ();
			ae.time = animation["idle04"].length - 0.5f;
			ae.functionName = "IdleLoop";
			ae.stringParameter = "idle2";
			animation["idle04"].clip.AddEvent(ae);

			// Keeps skinned mesh bounds updating while off screen, so body and clothes meshes are
			// not culled when the animation moves them outside their rest bounds.
			foreach(SkinnedMeshRenderer skin in transform.FindChild("jalrania_body").GetComponentsInChildren<SkinnedMeshRenderer>())
			{
				skin.updateWhenOffscreen = true;
			}

			foreach(SkinnedMeshRenderer skin in transform.FindChild("jalrania_body").transform.FindChild("clothes").GetComponentsInChildren<SkinnedMeshRenderer>())
			{
				skin.updateWhenOffscreen = true;
			}

			// Add StartIdle at the end of the win and lose animations
			foreach(AnimationState anim in winAnims)
			{
				if (anim != null)
				{
					ae = new AnimationEvent ();
					// Fires 0.3 s before the clip ends and calls StartIdle, so a win or lose pose
					// blends into a random idle.
					ae.time = anim.length - 0.3f;
					ae.functionName = "StartIdle";
					anim.clip.AddEvent(ae);
				}
			}

			foreach(AnimationState anim in loseAnims)
			{
				if (anim != null)
				{
					ae = new AnimationEvent ();
					ae.time = anim.length - 0.3f;
					ae.functionName = "StartIdle";
					anim.clip.AddEvent(ae);
				}
			}

			// The same event object is added to both wing clips, so both show the wings at 1.16 s
			// and run DisableWings at 4.08 s.
			ae = new AnimationEvent();
			ae.time = 1.16f;
			ae.functionName = "ShowWings";
			animation["wings"].clip.AddEvent(ae);
			animation["wings02"].clip.AddEvent(ae);

			ae = new AnimationEvent();
			ae.time = 4.08f;
			ae.functionName = "DisableWings";
			animation["wings"].clip.AddEvent(ae);
			animation["wings02"].clip.AddEvent(ae);
		}

		
		ae = new AnimationEvent ();
		ae.time = animation["idle3"].length - 0.5f;
		ae.functionName = "IdleLoop";
		ae.stringParameter = "idle3";
		animation["idle3"].clip.AddEvent(ae);
		
		
		// Target placed under the main camera; EndKick and CamKick find it by name and send the
		// ball toward the camera.
		GameObject cameraBallTarget = new GameObject();
		Vector3 pos = new Vector3(-0.0000008195639f, 0.0000001588778f, 0.4f);
		cameraBallTarget.transform.parent = Camera.main.transform;
		
		cameraBallTarget.name = "cameraBallTarget";
		cameraBallTarget.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Alternates the looping idles: idle1 goes to idle2 for the human only, and idle2 goes to
	/// idle1. It acts only while the previous clip is still playing and the current player is not
	/// in a receive animation.
	/// </summary>
	public void IdleLoop(string prev)
	{

		if (!IsPlayingReceiveAnim() && animation.IsPlaying (prev))
		{
			if (prev == "idle1")
			{
				if (transform.parent.name == gameManager.humanPlayerName)
				{
					animation.CrossFade ("idle2");
				}
			}
			
			else if (prev == "idle2")
			{
				animation.CrossFade ("idle1");
			}
		}
	}

	/// <summary>
	/// The target is taken from the position at Start, so moving the character later does not move
	/// it.
	/// </summary>
	public void Start()
	{
		// Used as target for bouncing man
		bounceBackTarget = new GameObject();
		Vector3 pos = gameObject.transform.position;
		pos.x -= 3.0f;
		bounceBackTarget.transform.position = pos;
	}
	
	/// <summary>
	/// Called by the clip event; without a prior TriggerTrick the hype window stays closed.
	/// </summary>
	public void WaitingForTrick()
	{
		if (triggeredTrick == true)
		{
			waitingForTrick = true;
		}
	}

	public void SetWaitingForTrick()
	{
		waitingForTrick = true;
	}

	/// <summary>
	/// A special that is a BalanceTrick is queued as the next balance; any other special replaces
	/// the next juggle in Kick.
	/// </summary>
	public void TriggerSpecialJuggle(TapCombo combo)
	{
		Trick special = trickManager.GetSpecialByCombo(combo);
		if (special.GetType() == typeof(BalanceTrick))
		{
			comboBalance = (BalanceTrick) special;
			triggeredBalance = true;
		}
		
		else
		{
			tappedCombo = combo;
			triggeredSpecialJuggle = true;
		}
	}

	public void ExecuteFailIdle()
	{
		animation.CrossFade("idle2");
	}

	public void StartIdle()
	{
		animation.CrossFade (trickManager.SelectRandomIdle().name);
	}

	public void BallIdle()
	{
		// Finds TrickManager itself, so this does not depend on Init having set the field.
		trickManager = GameObject.Find("TrickManager").GetComponent<TrickManager>();
		animation.CrossFade (trickManager.SelectRandomIdleBall().name);
	}

	
	/// <summary>
	/// Returns this character to the ball-on-foot start. It clears turn flags and sets restarting,
	/// so coroutines already waiting to start clips do nothing until a start or receive trick
	/// clears it.
	/// </summary>
	public void Reset()
	{
		restarting = true;
		animBeat = null;
		triggeredDrop = false;
		triggeredTrick = false;
		triggeredBallIdle = false;
		triggeredPass = false;
		triggeredWings = false;

		if (wings != null)
		{
			Destroy (wings);
		}

		gestured = null;
		returningBall = false;
		waitingForTrick = false;
		timePassed = 0.0f;

		// Stops every clip before the idle cross-fade, so no juggle clip keeps blending in.
		animation.Stop();
		
		if (gameObject.transform.parent.name == gameManager.humanPlayerName)
		{
			animation.CrossFade(trickManager.SelectRandomIdleBall().name);
		}
		
		else
		{
			RandomIdle();
		}
		
		// Forces frame 0 of the ball idle, so the pose matches the ball being placed on the foot
		// locator just below.
		gameObject.SampleAnimation(animation["idle_foot_on_ball"].clip, 0f);
		
		if (transform.parent.name == gameManager.humanPlayerName)
		{
			ballScript.transform.parent = GameObject.Find(gameObject.name + "/locators/idle_foot_on_ball").transform;
			ballScript.transform.localPosition = Vector3.zero;
		}
		
		balanceTrick = null;
		triggeredBalance = false;
		
		// Outside battle the camera follows the current player's spine bone; in battle it looks at
		// the shared CameraTarget.
		if (gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_BATTLE)
		{
			SmoothLookAtC smoothLook = Camera.mainCamera.GetComponent<SmoothLookAtC>();
			smoothLook.target = GameObject.Find(gameManager.currentPlayer.name + "/Root/Hips/Spine/Spine1/Spine2").transform;
		}
		
		else
		{
			SmoothLookAtC smoothLook = Camera.mainCamera.GetComponent<SmoothLookAtC>();
			smoothLook.target = GameObject.Find("CameraTarget").transform;
		}

		GestureManager gestMan = GameObject.Find("GestureManager").GetComponent<GestureManager>();
		gestMan.UpdatePlayer();
	}

	public bool TriggeredBalance()
	{
		return triggeredBalance;
	}
	
	/// <summary>
	/// Starts a juggling run for the current player, or for either player in battle or tutorial.
	/// After a drop, returningBall makes it a receive trick instead of a start trick.
	/// </summary>
	public void Play()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();

		if (gameManager.currentPlayer == gameObject || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
		{
			Trick t = trickManager.SelectRandomTrick(ETRICKTYPE.E_TT_START, null, thisCharacter);
			
			if (returningBall)
			{
				t = trickManager.SelectRandomTrick(ETRICKTYPE.E_TT_RECEIVE, null, thisCharacter);
			} 
			// The beat is looked up from the trick's receive time plus 0.7 s; ExecuteTrick then
			// delays the clip so contact lands on that beat.
			animBeat = beatManager.FindBeat(t.GetReceiveTime() + 0.7f);
			ExecuteTrick(t);
		}
	}

	/// <summary>
	/// Called on the next player's instance by SwitchPlayer. It plays juggle_foot_R timed to a
	/// beat, shows the GUI, and clears restarting so Kick and ExecuteTrick act again.
	/// </summary>
	public void ReceiveBall()
	{
		Trick t = trickManager.SelectTrickByName("juggle_foot_R", thisCharacter);
		animBeat = beatManager.FindBeat(t.GetReceiveTime());
		ExecuteTrick(t);
		guiScript.ShowGUI();
		executedSitdown = false;

		restarting = false;

		if (transform.parent.name == gameManager.humanPlayerName)
		{
			// The opponent's AnimManager sits on the first child of its player prefab, and its
			// restarting flag is cleared here as well.
			AnimManager oppAnim = characterManager.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).GetComponent<AnimManager>();
			oppAnim.restarting = false;
		}
	}

	private void BounceOffCamera()
	{
		// Sends the ball to the point set in Start over 1 s.
		ballScript.SetTarget(bounceBackTarget, 1.0f);
	}

	/// <summary>
	/// Reached from Kick when endingKick is set. It ends the game, sends the ball toward the camera
	/// over 0.5 s, idles, and leaves the result animation to EndGameDelayed.
	/// </summary>
	private void EndKick()
	{
		
		gameManager.EndGame();

		GameObject cameraBallTarget = GameObject.Find("cameraBallTarget");
		ballScript.SetTarget(cameraBallTarget, 0.5f);

		RandomIdle();
		StartCoroutine("EndGameDelayed");
	}

	/// <summary>
	/// Second kick of the wings sequence; it needs the wings object that FlapFlap created. The wing
	/// children stay hidden until the ShowWings clip event.
	/// </summary>
	private void CamKick()
	{
		GameObject cameraBallTarget = GameObject.Find("cameraBallTarget");
		ballScript.SetTarget(cameraBallTarget, 0.5f);

		wings.SetActiveRecursively(true);

		wingL = GameObject.Find("wingL");
		wingR = GameObject.Find("wingR");

		wingL.SetActiveRecursively(false);
		wingR.SetActiveRecursively(false);

		// The integer Random.Range excludes its maximum, so rand is 1 to 9, and the even values 2,
		// 4, 6 and 8 pick wings02, a 4 in 9 chance.
		int rand = Random.Range(1,10);

		string anim = "wings";
		if (rand % 2 == 0)
		{
			anim = "wings02";
		}

		animation.CrossFadeQueued(anim, 0.3f, QueueMode.PlayNow);
		wings.animation.CrossFadeQueued("wings", 0.3f, QueueMode.PlayNow);

		guiScript.HideGUI();
	}

	/// <summary>
	/// Clip event at 4.08 s. It hides and destroys the wings, marks a drop so WaitStartAgain
	/// restarts play after 2 s, and in battle or showdown starts the opponent 6 s later.
	/// </summary>
	private void DisableWings()
	{
		wings.SetActiveRecursively(false);
		triggeredDrop = true;
		triggeredPass = false;

		// The trick is passed to WaitStartAgain, which uses only its type to decide whether to
		// switch players.
		Trick trickU = trickManager.SelectRandomTrick (ETRICKTYPE.E_TT_JUGGLE, null, thisCharacter);

		if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
		{
			Invoke ("StartOpponent", 6.0f);
		}
        
        egoBoosting = false;

		if(gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
		{
			SmoothLookAtC smoothLook = Camera.mainCamera.GetComponent<SmoothLookAtC>();
			smoothLook.target = GameObject.Find ("CameraTarget").transform;
		}
		
		Destroy (wings);
		StartCoroutine("WaitStartAgain", trickU);
	}

	/// <summary>
	/// Wakes the AI player: it clears its waiting and ball-idle flags, then calls its Play.
	/// </summary>
	private void StartOpponent()
	{
		AnimManager oppAnim = GameObject.Find("PlayerAI").GetComponent<AnimManager>();
		oppAnim.waitingForTrick = false;
		oppAnim.triggeredBallIdle = false;
		oppAnim.Play ();
	}
	
	private IEnumerator EndGameDelayed()
	{
		// Only the human instance, or any instance in showdown, settles the result after a 0.5 s
		// delay.
		if (transform.parent.name == gameManager.humanPlayerName || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
		{
			yield return new WaitForSeconds(0.5f);
			// Score-free modes always count as a win; the tutorial runs the final talk instead of
			// GameManager.Win but still plays a win animation.
			if (gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL || gameManager.gameMode == EGAMEMODES.E_G_CLASSIC_MODE || gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
			{
				if (gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
				{
					GameObject.Find("TutorialScript").GetComponent<TutorialScript>().FinalTalk();
				}
				
				else
				{
					gameManager.Win();
				}
                
				Win (0);
			}
		
			if (gameManager.gameMode == EGAMEMODES.E_G_TIME_ATTACK)
			{
				gameManager.Win();
				Win (0);
			}
			
			if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
			{
				// Strictly greater is needed to win, so a tied score counts as a loss.
				if (scoremanager.GetScore() > scoremanager.GetOpponentScore())
				{
					gameManager.Win();
					Win (0);
				}
				
				else
				{
					gameManager.Lose();
					Lose ();
				}
			}
		}
	}
	
	public int GetNumKicksLowerbody()
	{
		return numKicksLowerbody;
	}
	
	public ETRICKTYPE GetJuggleArea()
	{
		return juggleArea;
	}
	
	public void SetJuggleArea(ETRICKTYPE area)
	{
		numKicksLowerbody = 0;
		numKicksUpperbody = 0;
		juggleArea = area;
	}
	
	/// <summary>
	/// Clip event: it parents the ball to the foot locator at zero offset and disables BallScript,
	/// so the ball follows the foot instead of flying. dontIdle stops Update from queuing
	/// juggle_to_idle.
	/// </summary>
	public void GoToBallIdle()
	{
		ballScript.transform.parent = GameObject.Find(gameObject.name + "/locators/idle_foot_on_ball").transform;
		ballScript.transform.localPosition = new Vector3(0f, 0f, 0f);
		ballScript.enabled = false;

		dontIdle = true;
	}
	
	/// <summary>
	/// The ball flies back to the foot over 1.04 s while the ball-idle clip starts after 0.4 s;
	/// ExecuteTrickDrop stops this delayed start by name.
	/// </summary>
	private void FadeBallIdle()
	{

		StartCoroutine("WaitPlayIdle");
		ballScript.SetTarget(GameObject.Find(gameObject.name + "/locators/idle_foot_on_ball"), 1.04f);
	}
	
	private IEnumerator WaitPlayIdle()
	{
		yield return new WaitForSeconds(0.4f);
		animation.CrossFade("idle_foot_on_ball");
	}
	
	/// <summary>
	/// Reports a failed hype challenge, then plays the fail clip of the trick bound to the gesture
	/// and marks a drop.
	/// </summary>
	public void FailedTrick(Gesture g)
	{
		if (challengeManager.InChallengeMode() && challengeManager.IsHypeChallenge())
		{
			challengeManager.HypeFail();
		}
		
		ExecuteTrickDrop(trickManager.GetTrickByGesture(g));
	}
	
	public bool TriggeredTrick()
	{
		return triggeredTrick;
	}
	
	/// <summary>
	/// Closes the hype window. With a gesture it plays that gesture's trick, completes any hype
	/// challenge and awards double points. With null it fails the challenge and plays the trick for
	/// GestureManager's current gesture.
	/// </summary>
	public void Gestured(Gesture g)
	{
		waitingForTrick = false;
		triggeredTrick = false;
		gestured = g;
		
		if (gestured != null)
		{
			// The cast throws if the trick bound to this gesture is not a GestureTrick.
			GestureTrick t = (GestureTrick) trickManager.GetTrickByGesture(g);
			ExecuteTrick(t);
			guiScript.HideChallenge(true, true);
			if (challengeManager.InChallengeMode() && challengeManager.IsHypeChallenge())
			{
				challengeManager.ChallengeCompleted(true);
			}
			scoremanager.ReportSuccessfulHype();

			scoremanager.assignPoints(t.GetPoints() * 2.0f);

			guiScript.ShowTrickText(t);
			
			// Hype drains over the full length of the trick just performed.
			scoremanager.DecreaseHypeOverTime(trickManager.GetTrickByGesture (gestured).GetTotalTrickTime());
			gestured = null;
		}
		
		else
		{
			if (challengeManager.InChallengeMode() && challengeManager.IsHypeChallenge())
			{
				challengeManager.HypeFail();
			}
			ExecuteTrick(trickManager.GetTrickByGesture(gestManager.GetGesture()));
		}
	}
	
	public bool isWaitingForTrick()
	{
		return waitingForTrick;
	}
	
	/// <summary>
	/// Decides what follows a kick of trick t. The kick sound always plays; nothing else happens
	/// while restarting is set.
	/// </summary>
	public void Kick(Trick t)
	{
		soundEffectManager.Kick();
		locatorDebug = t.GetReceiveLocator();

		if (!restarting)
		{
			if (t.GetType() == typeof(GestureTrick))
			{
				executingHypeTrick = false;
				
				if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
				{
					CameraMove camMove = Camera.mainCamera.GetComponent<CameraMove>();
					camMove.StoppedHype(transform.parent.name);
				}
			}

			// Only the current player acts, except in battle and tutorial, where both characters
			// juggle at once.
			if (gameManager.currentPlayer == gameObject || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
			{
				
				// Frees the ball from any locator and re-enables BallScript so it can fly to the
				// next target.
				ballScript.gameObject.transform.parent = null;
				ballScript.enabled = true;
				
				if (t.GetType() == typeof(GestureTrick))
				{
					if (gameObject.transform.parent.name == gameManager.humanPlayerName)
					{
						guiScript.ShowGUI();
						SetJuggleArea(ETRICKTYPE.E_TT_LOWERBODY);
						
						if (!triggeredDrop)
						{
							scoremanager.ActivateTempMultiplier ();
						}
					}
					
					// A clean hype in showdown sets timePassed to the limit, so the turn ends with
					// a pass, and doubles the multiplier for the side that played it.
					if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN && !triggeredDrop)
					{
						timePassed = maxTimePerTurn;
						
						if (gameManager.currentPlayer.transform.parent.name == gameManager.humanPlayerName)
						{
							scoremanager.SetRewardMultiply(2.0f);
						}
						
						else
						{
							scoremanager.SetOpponentMultiply(2.0f);
						}
					}
				}
				
				if (t.HasTrickType(ETRICKTYPE.E_TT_START))
				{
					triggeredDrop = false;
					
					if (transform.parent.name == gameManager.humanPlayerName)
					{
						guiScript.Play ();
					}
				}
				
				// A receive trick only catches the ball. It resets the ball and calls Play, which
				// picks a start trick because returningBall is now false.
				if (t.HasTrickType(ETRICKTYPE.E_TT_RECEIVE))
				{
					if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
					{
						if (gameManager.currentPlayer.transform.parent.name == gameManager.humanPlayerName)
						{
							if (scoremanager.GetRewardMultiply() == 2.0f)
							{
								if (!receivedReward)
								{
									receivedReward = true;
								}
								
								else
								{
									receivedReward = false;

									scoremanager.SetRewardMultiply(1.0f);
								}
							}
						}
						
						else
						{
							if (scoremanager.GetOpponentMultiply() == 2.0f)
							{
								if (!receivedRewardOpponent)
								{
									receivedRewardOpponent = true;
								}
								
								else
								{
									receivedRewardOpponent = false;
									
									scoremanager.SetOpponentMultiply(1.0f);
								}
							}
						}
					}
					
					returningBall = false;
					ballScript.gameObject.transform.parent = null;
					ballScript.enabled = true;
					ballScript.Reset();
					dontIdle = true;
					Play ();
				}
				
				
				
				else
				{
					ballScript.gameObject.transform.parent = null;
					ballScript.enabled = true;
					// Keeps juggling unless a showdown turn has run out; a pending drop or wings
					// sequence is still finished first.
					if (gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || timePassed < maxTimePerTurn || triggeredDrop || triggeredWings)
					{
						Trick tO;
						
						if (gameObject.transform.parent.name != gameManager.opponentName)
						{
							// The human's next juggle follows the last side tapped and the juggle
							// area; after a hype trick, a pass trick is used instead.
							tO = trickManager.SelectRandomTrick(guiScript.LastSideTapped(), juggleArea, t, thisCharacter);
							if (t.GetType() == typeof(GestureTrick))
							{
								tO = trickManager.SelectRandomTrick(ETRICKTYPE.E_TT_PASS, t, thisCharacter);
							}
						}
						
						else
						{
							tO = trickManager.SelectRandomTrick(juggleArea, t, thisCharacter);
							// The AI's selection replaces the random pick from the line above.
							tO = aiScript.SelectTrick ();
		
							if (forceHypeTrick)
							{
								tO = trickManager.SelectRandomHypeTrick(thisCharacter);
								forceHypeTrick = false;
							}
							
							if (tO.GetType() == typeof(GestureTrick))
							{
								scoremanager.OpponentDidHype();
							}
							
							Dev.Log ("AI chose " + tO.getClipName());
						}
						
						if (triggeredSpecialJuggle)
						{
							triggeredSpecialJuggle = false;
							tO = trickManager.GetSpecialByCombo(tappedCombo);
							scoremanager.assignPoints(tO.GetPoints());
						}
						
						animBeat = beatManager.FindBeat(tO.GetReceiveTime() + 0.25f);
						if (t.GetType () == typeof (GestureTrick))
						{
							ballScript.EnableTrail(false);
						}
						// Order of precedence: ending kick, then the wings sequence, then no beat
						// left, then pending trick, balance or ball idle, then a plain juggle; a
						// drop is handled last.
						if (endingKick == true)
						{
							endingKick = false;
							EndKick();
						}
						
						else if (triggeredWings)
						{
							if (!selectedPass)
							{
								selectedPass = true;
								tO = trickManager.SelectRandomTrick(ETRICKTYPE.E_TT_FINISH, t, thisCharacter);
								animBeat = beatManager.FindBeat(tO.GetReceiveTime() + 0.25f);
								ExecuteTrick(tO);
								dontIdle = false;
							}

							else
							{
								selectedPass = false;
								triggeredWings = false;
								CamKick();
							}
						}
						
						else if (animBeat == null)
						{
							tO = trickManager.SelectRandomTrick(ETRICKTYPE.E_TT_FINISH, t, thisCharacter);
							animBeat = beatManager.FindBeat(tO.GetReceiveTime() + 0.25f);
							ExecuteTrick(tO);
							dontIdle = false;
							endingKick = true;
						}
						
						else if (!triggeredDrop)
						{
							if (!triggeredTrick)
							{
								if (!triggeredBalance)
								{
									if (!triggeredBallIdle)
									{
										dontIdle = false;
										
										// The count rises before the 4th upper-body kick. When it
										// passes 3 the area resets to lower body, but tO was
										// already chosen, so that 4th kick still plays an
										// upper-body trick.
										if (juggleArea == ETRICKTYPE.E_TT_UPPERBODY)
										{
											numKicksUpperbody++;
											if (numKicksUpperbody > 3)
											{
												SetJuggleArea(ETRICKTYPE.E_TT_LOWERBODY);
												numKicksUpperbody = 0;
											}
										}
										
										else
										{
											numKicksLowerbody++;
										}
										
										ExecuteTrick(tO);
									}
									
									else
									{
										FadeBallIdle();
									}
								}
								
								else
								{
									StartBalance();
								}
							}
							
							else
							{
								// A pending hype trick sends the ball back to the foot; the
								// WaitingForTrick event in the ball-idle clip then opens the
								// gesture window.
								FadeBallIdle();
							}
						}
						
						else
						{
							ExecuteDrop(t);
						}
					}
					
					else
					{
						// Turn over: the first kick plays a pass trick, and the next one hands the
						// ball to the other player.
						if (!triggeredPass)
						{
							guiScript.HideGUI();
							
							triggeredPass = true;
							
							Trick tO = trickManager.SelectRandomTrick (ETRICKTYPE.E_TT_PASS, t, thisCharacter);
							animBeat = beatManager.FindBeat(tO.GetReceiveTime() + 0.25f);
							ExecuteTrick(tO);
							dontIdle = false;
						}
						
						else
						{
							triggeredPass = false;
							
							SwitchPlayer ();
						}
					}
				}
			}
		}
	}
	
	public bool LostBall()
	{
		return returningBall;
	}
	
	/// <summary>
	/// Hides the GUI and asks the next Kick to return the ball to the foot for a hype gesture.
	/// </summary>
	public void TriggerTrick()
	{
		guiScript.HideGUI ();
		triggeredTrick = true;
	}

	/// <summary>
	/// Order matters: the GUI choice reads currentPlayer before GameManager switches it. Then the
	/// new current player's ReceiveBall runs and this side's flags are cleared.
	/// </summary>
	public void SwitchPlayer()
	{
		timePassed = 0f;
		
		if(gameManager.currentPlayer.transform.parent.name == gameManager.humanPlayerName)
		{
			guiScript.HideGUI();
			
			comboManager.Clear();
		}
		
		else
		{
			guiScript.ShowGUI();
			tauntManager.SetPassedTauntTurn(false);
		}
		
		gameManager.SwitchPlayer();
		
		// currentPlayer is the object that carries AnimManager, which is this component's object,
		// not its named parent.
		AnimManager nextPlayerAnim = gameManager.currentPlayer.GetComponent<AnimManager>();
		nextPlayerAnim.ReceiveBall();
		scoremanager.ResetHype();
		
		triggeredBalance = false;
		triggeredDrop = false;
		triggeredPass = false;
		triggeredTrick = false;
		
		gameObject.SampleAnimation(animation["idle_foot_on_ball"].clip, 0f);
		
		SmoothLookAtC smoothLook = Camera.mainCamera.GetComponent<SmoothLookAtC>();
		smoothLook.target = GameObject.Find(gameManager.currentPlayer.name + "/Root/Hips/Spine/Spine1/Spine2").transform;
	}

	/// <summary>
	/// Pins the ball to this character's locator with the given locator's name and disables
	/// BallScript, so the ball follows the animation.
	/// </summary>
	public void Receive(GameObject locator)
	{
		
		ballScript.gameObject.transform.parent = GameObject.Find(gameObject.name + "/locators/" + locator.name).transform;
		ballScript.transform.localPosition = new Vector3(0f, 0f, 0f);
		ballScript.enabled = false;
	}

	/// <summary>
	/// Moves a balance into its loop clip. The human gets the BalanceManager minigame; the AI
	/// starts the 10 s limit checked in Update.
	/// </summary>
	public void StartBalanceLoop(BalanceTrick bT)
	{
		bT.LoopAnim();
		animation.CrossFade(bT.GetLoopLocatorName());
		
		if (transform.parent.name == gameManager.humanPlayerName)
		{				
			balanceManager.Play();
		}
		
		else
		{
			isBalancing = true;
			timeBalancing = 0.0f;
		}
	  
		gameObject.SampleAnimation(animation[bT.GetStartLocatorName()].clip, 0f);
	}
	
	public void BalanceLoop()
	{
		// Cross-fades back to the centre loop over 0.8 s; this expects a balance to be active.
		animation.CrossFade(balanceTrick.GetLoopLocatorName(), 0.8f);
	}
	
	public void BalanceLoopLeft()
	{
		if (balanceTrick != null)
		{
			animation.CrossFade(balanceTrick.GetLoopLeftLocatorName(), 0.8f);
		}
	}
	
	public void BalanceLoopRight()
	{
		if (balanceTrick != null)
		{
			animation.CrossFade(balanceTrick.GetLoopRightLocatorName(), 0.8f);
		}
	}
	
	
	public BalanceTrick GetCurrentBalance()
	{
		return balanceTrick;
	}

	/// <summary>
	/// Plays the balance end clip if one is active. It then clears isBalancing and balanceTrick,
	/// which also stops ReportAIBalance from repeating.
	/// </summary>
	public void EndBalance()
	{
		if (balanceTrick != null)
		{		
			balanceTrick.EndAnim();
			animation.CrossFade(balanceTrick.GetEndLocatorName());
			triggeredBalance = false;
		}

		if (transform.parent.name == gameManager.opponentName && gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
		{
			TriggerBallIdle();
		}

		isBalancing = false;
		
		balanceTrick = null;
	}

	/// <summary>
	/// Clip event near the end of juggle_to_idle; it plays a random idle only while waiting to get
	/// the ball back after a drop.
	/// </summary>
	public void JuggledToIdle()
	{
		if (returningBall)
		{
			animation.CrossFade(trickManager.SelectRandomIdle().clip.name);
		}
	}
	
	/// <summary>
	/// Plays the fail clip of trick t and sends the ball away: back_roll and seans_upper_trick use
	/// back_roll_fail_target over 0.6 s, and every other trick uses missTarget over 0.7 s.
	/// </summary>
	private void ExecuteDrop(Trick t)
	{
		animation.CrossFade(t.GetFailClip().clip.name);
		soundEffectManager.Play (thisCharacter.GetHypeFailSF());
		dontIdle = false;
		
		if (t.getClipName() != "back_roll" && t.getClipName() != "seans_upper_trick")
		{
			ballScript.SetTarget(missTarget, 0.7f);
		}
		
		else
		{
			GameObject failTarget = GameObject.Find("back_roll_fail_target");
			ballScript.SetTarget(failTarget, 0.6f);
		}
		
		StartCoroutine("WaitStartAgain", t);
		
		// Drop penalties on hype, combo and slider apply only to the human.
		if (gameObject.transform.parent.name == gameManager.humanPlayerName)
		{
			scoremanager.ReportDrop();
			scoremanager.ResetHype();
			scoremanager.SwitchSliderBack();
			guiScript.HideGUI();
			comboManager.Clear();
		}
	}
	
	/// <summary>
	/// Restarts play 2 s after a drop. If triggeredDrop was cleared in the meantime, for example by
	/// Reset or SwitchPlayer, nothing restarts.
	/// </summary>
	private IEnumerator WaitStartAgain(Trick t)
	{
		RandomIdle();
		yield return new  WaitForSeconds (2.0f);
		if (triggeredDrop)
		{
			triggeredDrop = false;
			returningBall = true;
			
			// A hype trick dropped in showdown also ends the turn before the restart.
			if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN && t.GetType() == typeof(GestureTrick))
			{
				SwitchPlayer();
			}
			
			Play ();
		}
	}
	
	/// <summary>
	/// Shows the GUI after the given delay unless gesture mode is on.
	/// </summary>
	private IEnumerator DelayedShow(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (!gameManager.gestureMode)
		{
			guiScript.ShowGUI();
		}
	}
	
	public void TriggerBalance(BalanceTrick trick)
	{
		comboBalance = trick;
		triggeredBalance = true;
	}
	
	/// <summary>
	/// Ends an AI balance after the delay chosen in StartBalance.
	/// </summary>
	private IEnumerator AIStopBalance(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		EndBalance();
	}
	
	/// <summary>
	/// Adds the balance's per-second points to the opponent once a second, restarting itself until
	/// balanceTrick becomes null.
	/// </summary>
	private IEnumerator ReportAIBalance()
	{
		yield return new WaitForSeconds(1.0f);
		if (balanceTrick != null)
		{
			scoremanager.AddOpponentScore(balanceTrick.GetScorePointsPerSec());
			StartCoroutine("ReportAIBalance");
		}
	}
	
	/// <summary>
	/// Starts a balance instead of a juggle. The clip is delayed by the time to the beat minus its
	/// receive time, and the ball is sent to the balance locator to arrive on that beat.
	/// </summary>
	private void StartBalance()
	{
		if (transform.parent.name == gameManager.humanPlayerName)
		{			
			guiScript.HideGUI();
		}
		
		else
		{
			// The integer Range excludes 8, so the AI holds for 4 to 7 seconds.
			int length = Random.Range(4, 8);
			StartCoroutine("AIStopBalance", length);
			StartCoroutine("ReportAIBalance");
		}
		
		
		if (comboBalance == null)
		{
			balanceTrick = trickManager.SelectBalanceTrick(juggleArea, thisCharacter);
		}
		
		else
		{
			balanceTrick = comboBalance;
		}
		
		balanceTrick.StartAnim();
		gameObject.SampleAnimation(balanceTrick.GetAnim().clip, 0f);
		
		DictionaryEntry de = new DictionaryEntry(beatManager.timeToBeat(animBeat) - balanceTrick.GetReceiveTime(), balanceTrick.GetAnim().name);
		StartCoroutine("WaitExecuteAnimation", de);
		ballScript.SetTarget(balanceTrick.GetBalanceLocator(), beatManager.timeToBeat(animBeat));
	}

	public void DropBallNextMove()
	{
		triggeredDrop = true;
	}
	
	public bool IsExecutingHypeTrick()
	{
		return executingHypeTrick;
	}
	
	/// <summary>
	/// Schedules trick t: it poses frame 0, sends the ball to the receive locator, and starts the
	/// clip through WaitExecuteAnimation so its contact point meets the ball.
	/// </summary>
	public void ExecuteTrick(Trick t)
	{

		if (t.HasTrickType (ETRICKTYPE.E_TT_START))
		{
			restarting = false;
			// Reads as (human and battle) or showdown or tutorial; in these cases the opponent's
			// restarting flag is cleared too.
			if (transform.parent.name == gameManager.humanPlayerName && gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
			{
				AnimManager oppAnim = characterManager.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).GetComponent<AnimManager>();
				oppAnim.restarting = false;
			}
			
		}

		if (t.HasTrickType (ETRICKTYPE.E_TT_RECEIVE) && transform.parent.name == gameManager.opponentName)
		{
			restarting = false;
			if (transform.parent.name == gameManager.humanPlayerName)
			{
				AnimManager oppAnim = characterManager.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).GetComponent<AnimManager>();
				oppAnim.restarting = false;
			}
			
		}
		
		
		if (!restarting)
		{
			if (gameManager.currentPlayer == gameObject || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)
			{
				
				gameObject.SampleAnimation(animation[t.getClipName()].clip, 0f);
				
				if (animBeat != null)
				{
					float time = beatManager.timeToBeat(animBeat);
					
					// For a lower-body juggle with 1.2 s or more to wait, the beat time is pulled
					// earlier by half the wait and a new juggle is picked. For example, a 1.6 s
					// wait moves the beat 0.8 s earlier.
					if (time >= 1.2f && t.HasTrickType(ETRICKTYPE.E_TT_JUGGLE) && juggleArea != ETRICKTYPE.E_TT_UPPERBODY)
					{
						animBeat = new BeatObject(animBeat.getTime() - time/2f, 0);
						t = trickManager.SelectRandomTrick(juggleArea, guiScript.LastSideTapped(), thisCharacter);
					}
					
					
					// Start tricks begin with the ball already on the foot, so only other tricks
					// send it to a locator.
					if (!t.HasTrickType(ETRICKTYPE.E_TT_START))
					{
						ballScript.SetTarget(t.GetReceiveLocator(), beatManager.timeToBeat(animBeat));
						if (t.GetType() == typeof(GestureTrick))
						{
							executingHypeTrick = true;
							
							if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
							{
								CameraMove camMove = Camera.mainCamera.GetComponent<CameraMove>();
								camMove.ExecutingHypeTrick(transform.parent.name);
							}
						}
					}
					// Delay equals time to beat minus receive time; for example, 1.0 s to the beat
					// with a 0.4 s receive time starts the clip after 0.6 s.
					DictionaryEntry de = new DictionaryEntry(beatManager.timeToBeat(animBeat) - t.GetReceiveTime(), t.getClipName());
					StartCoroutine("WaitExecuteAnimation", de);
					
				}
				
				else
				{
					// Without a beat, the ball arrives after a fixed 0.5 s and the clip is delayed
					// by the same rule.
					DictionaryEntry de = new DictionaryEntry(0.5f - t.GetReceiveTime(), t.getClipName());
					StartCoroutine("WaitExecuteAnimation", de);
					ballScript.SetTarget(t.GetReceiveLocator(), 0.5f);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Stops a pending ball-idle start so it cannot override the fail clip, plays that clip at once
	/// without blending, and marks the drop for the next Kick.
	/// </summary>
	private void ExecuteTrickDrop(Trick t)
	{
		StopCoroutine("WaitPlayIdle");
		animation.Play(t.GetFailClip().clip.name);
		triggeredDrop = true;
		triggeredTrick = false;
		
		if(gameObject.transform.parent.name == gameManager.opponentName)
		{
			guiScript.HideGUI();
		}
	}
	
	public void LogAnimEvent(AnimationEvent e)
	{
		// Debug.Break pauses the editor when a clip event is routed here.
		Debug.Break();
	}
	
	/// <summary>
	/// Waits the Key seconds, then cross-fades into the clip named by Value over 0.15 s, replacing
	/// the queue, unless a Reset happened meanwhile.
	/// </summary>
	private IEnumerator WaitExecuteAnimation(DictionaryEntry de)
	{
		yield return new WaitForSeconds((float) de.Key);
		if (!restarting)
		{
			animation.CrossFadeQueued((string) de.Value, 0.15f, QueueMode.PlayNow);
		}
	}

	/// <summary>
	/// Ends the ball-idle hold and starts a new run.
	/// </summary>
	public void Tapped()
	{
		triggeredBallIdle = false;
		Play();
	}

	public void TriggerBallIdle()
	{
		// Holding the ball is refused in the last 20 s of the song; Update releases any hold once
		// that point is reached.
		if (beatManager.song.time < beatManager.song.clip.length-20)
		{
			triggeredBallIdle = true;
		}
	}
	
	// Update is called once per frame
	private void Update () 
	{
		
		// A showdown player holding the ball past the turn limit is pushed back into play.
		if (timePassed > maxTimePerTurn && animation.IsPlaying ("idle_foot_on_ball") == true && gameObject == gameManager.currentPlayer && triggeredBallIdle && gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
		{
			triggeredBallIdle = false;
			Play();
		}

		if (animation.IsPlaying ("idle_foot_on_ball") == true && gameObject == gameManager.currentPlayer && triggeredBallIdle &&
		    beatManager.song.time >= beatManager.song.clip.length-20)
		{
			triggeredBallIdle = false;
			Play();
		}
		
		// Reads as (current player and playing) or (battle and playing): the turn timer runs, and
		// a finished clip falls back to juggle_to_idle unless the ball is held.
		if (gameManager.currentPlayer == gameObject && gameManager.currentState == ESTATE.E_S_PLAYING || (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE && gameManager.currentState == ESTATE.E_S_PLAYING))
		{
			timePassed += Time.deltaTime;
			
			if (!animation.isPlaying && !dontIdle )
			{
				animation.CrossFadeQueued("juggle_to_idle", 0.05f, QueueMode.PlayNow);
				
			}
		}
		
		else
		{
			if (!animation.isPlaying)
			{
				RandomIdle();
			}
		}
		
		if (!animation.isPlaying && gameManager.currentPlayer == gameObject)
		{
			if (!dontIdle)
			{
				animation.CrossFadeQueued("juggle_to_idle", 0.05f, QueueMode.PlayNow);
			}
			
			// If the music has stopped while the state is still playing, the current player idles.
			if (!beatManager.isPlaying() && gameManager.currentState == ESTATE.E_S_PLAYING)
			{
				 RandomIdle();
			}
		}
		
		// During the opponent's showdown turn, a taunt starts once the opponent has used over 5 s
		// and more time remains than the taunt lasts. For example, with a 30 s limit, 6 s used and
		// an 8 s taunt, 24 > 8 starts it.
		if (gameManager.currentPlayer.transform.parent.name == gameManager.opponentName && !tauntManager.InTauntMode() && !tauntManager.PassedTauntTurn() && gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN && gameManager.currentState == ESTATE.E_S_PLAYING)
		{
			AnimManager animManagerOpponent = GameObject.Find("PlayerAI").GetComponent<AnimManager>();
			
			if (animManagerOpponent.maxTimePerTurn - animManagerOpponent.timePassed > tauntManager.GetNumSeconds())
			{
				if(animManagerOpponent.timePassed > 5.0f)
				{
					tauntManager.StartTaunt();
				}
			}
		}

		if (isBalancing)
		{
			timeBalancing += Time.deltaTime;

			if (timeBalancing > 10f)
			{
				EndBalance();
			}
		}
				
	}
	
	
	public void DoTaunt()
	{
		animation.Play("taunt_01");
	}

	public void Lose()
	{
		if (transform.parent.name == gameManager.humanPlayerName)
		{
			// The integer Range excludes Count, so any entry of the list can be chosen.
			AnimationState animLose = (AnimationState) loseAnims[Random.Range (0, loseAnims.Count)];
			animation.CrossFade(animLose.clip.name);
		}

		else
		{
			animation.CrossFade ("lose_01");
		}
	}

	public void Win(int n)
	{
		if (transform.parent.name == gameManager.humanPlayerName)
		{
			AnimationState animWin = (AnimationState) winAnims[Random.Range (0, winAnims.Count)];
			// n equal to 1 forces win_01 in place of the random win.
			if (n == 1)
			{
				animWin = animation["win_01"];
			}
			animation.CrossFade(animWin.clip.name);
		}

		else
		{
			animation.CrossFade ("win_01");
		}
	}

	/// <summary>
	/// Chooses an idle clip. The human rerolls idle3 and idle04 when already used, when the game is
	/// not playing, when it is the current player, or when returning the ball. In battle and
	/// showdown it forces idle04 once while the other player has at least 5 s left. The opponent
	/// always uses idle1.
	/// </summary>
	private void RandomIdle()
	{
		if (transform.parent.name == gameManager.humanPlayerName)
		{
			AnimationState idleState = trickManager.SelectRandomIdle();
			if (executedSitdown || gameManager.currentState != ESTATE.E_S_PLAYING || gameManager.currentPlayer == gameObject)
			{
				while (idleState.name == "idle3" || idleState.name == "idle04")
				{
					idleState = trickManager.SelectRandomIdle();
				}
			}
			
			if (gameManager.currentPlayer != gameObject)
			{
				AnimManager currentAnimManager = gameManager.currentPlayer.GetComponent<AnimManager>();
				
				// With under 5 s left in the other player's turn, idle3 and idle04 are rerolled
				// away.
				if (currentAnimManager.maxTimePerTurn - currentAnimManager.timePassed < 5f)
				{
					while (idleState.name == "idle3" || idleState.name == "idle04")
					{
						idleState = trickManager.SelectRandomIdle();
					}
				}
				
				else if (!executedSitdown && transform.parent.name == gameManager.humanPlayerName)
				{
					if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
					{
						idleState = animation["idle04"];
					}
				}
			}
			
			if (returningBall && gameManager.currentPlayer == gameObject)
			{
				while (idleState.name == "idle3" || idleState.name == "idle04")
				{
					idleState = trickManager.SelectRandomIdle();
				}
			}
			
			if (idleState.name == "idle3" || idleState.name == "idle04")
			{
				executedSitdown = true;
			}
			
			// Never cuts into a receive animation.
			if (!IsPlayingReceiveAnim())
			{
				animation.CrossFade(idleState.name, 0.5f);
			}
		}
		
		else
		{
			if (!IsPlayingReceiveAnim())
			{
				animation.CrossFade("idle1", 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Only the current player can be receiving; it checks each of this character's receive trick
	/// clips.
	/// </summary>
	private bool IsPlayingReceiveAnim()
	{
		if (gameManager.currentPlayer != gameObject)
		{
			return false;
		}
		
		foreach (Trick t in trickManager.GetReceiveTricks(thisCharacter))
		{
			if (animation.IsPlaying(t.getClipName()))
			{	
				return true;
			}
		}
		return false;
	}
	
	  
	public bool TriggeredWings()
	{
		return triggeredWings;
	}
	
	public bool EgoBoosting()
    {
        return egoBoosting;
    }
	
	/// <summary>
	/// Human only: it starts the wings sequence that Kick and CamKick finish, points the camera at
	/// a spine bone reached by child indices, holds the opponent in ball idle, and creates the
	/// wings inactive with the ground_wave renderers off.
	/// </summary>
	public void FlapFlap()
	{
		if (transform.parent.name == gameManager.humanPlayerName)
		{
            egoBoosting = true;
			triggeredWings = true;
			triggeredPass = true;

			SmoothLookAtC smoothLook = Camera.main.GetComponent<SmoothLookAtC>();
			smoothLook.target = characterManager.GetCharacterByName(gameManager.humanPlayerName).playerPrefab.transform.GetChild(0).FindChild("Root").GetChild(0).FindChild("Spine").GetChild(0).GetChild(0).transform;

			if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
			{
				AnimManager oppAnim = GameObject.Find("PlayerAI").GetComponent<AnimManager>();
				oppAnim.TriggerBallIdle();
			}

			wings = (GameObject) Instantiate(Resources.Load("anim_wings"));
			wings.transform.parent = transform;
			wings.transform.localPosition = Vector3.zero;
			wings.transform.localRotation = Quaternion.identity;
			wings.SetActiveRecursively(false);

			wings.transform.FindChild ("ground_wave").gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
			wings.transform.FindChild ("ground_wave2").gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
		}
	}
	
	private void ShowWings()
	{
		// Clip event at 1.16 s; the wing objects are the ones found in CamKick.
		wingL.SetActiveRecursively(true);
		wingR.SetActiveRecursively(true);
		soundEffectManager.Play ("wings_pop");
	}
}
