/*
 * Sets up a match scene and runs it from start to finish. Awake reads the chosen mode and
 * opponent, looks up the scene's manager objects by name, and spawns one character, or two in
 * freestyle showdown, freestyle battle and tutorial. Start may open a mode walkthrough, and the
 * countdown begins a second later. During play other code calls SwitchPlayer, the pause pair, Win
 * or Lose. Win and Lose stop the song, aim the camera at the player and log the outcome, then
 * after a delay show end results or a restart menu, while RestartLevel resets every manager for
 * another try.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Filled in Awake from the debug fairy or from Interface; it sizes characters and decides
	/// whether the AI is fetched and which walkthrough loads.
	/// </summary>
	public EGAMEMODES gameMode;
	private BeatManager beatManager;
	private ScoreManager scoreManager;
	private BallScript ballScript;
	private GestureManager gestureManager;
	private HypeManager hypeManager;
	private ChallengeManager challengeManager;
	private CharacterManager characterManager;
	private TauntManager tauntManager;
	private EndResults endResultsScript;
	private SmoothLookAtC cameraLook;
	private LevelManager levelManager;
	private TrickManager trickManager;
	private AI aiScript;
	
	private GUIScript guiScript;
	
	/// <summary>
	/// The first child of a character's spawned prefab, the object carrying its AnimManager;
	/// GetCurrentCharacter maps it back through its parent's name.
	/// </summary>
	public UnityEngine.GameObject currentPlayer;	
	public bool gestureMode;
	public bool tauntMode;
	public bool endResultsMode;
	public bool beginScreenMode;
	
	/// <summary>
	/// Set to E_S_IDLE by DelayedStart, E_S_IDLE_BALL by RestartLevel, and E_S_ENDED by EndGame and
	/// ShowEndResults; UnpauzeGame leaves the song stopped once it is E_S_ENDED.
	/// </summary>
	public ESTATE currentState;
	private bool pauzed;
	
	/// <summary>
	/// Index 0 is always the human player; index 1, the opponent, exists only in the three
	/// two-character modes.
	/// </summary>
	public Character[] characters;
	
	public EDIFFICULTYLEVEL difficultyLevel;
	public ESCENES currentScene;
	
	private TimeLeftAlert timeLeftAlert;
	
	private string prefabPath = "Players/";
	
	public string opponentName = "Bakemono";
	public string humanPlayerName = "Jalrania";
	public string songTitle = "2C7";
	
	private bool inWalkThrough;
	
	/// <summary>
	/// Maps a game mode to the component type name that SetInWalkThrough attaches; only five modes
	/// have an entry.
	/// </summary>
	private Dictionary<EGAMEMODES, string> WalkthroughTypes = new Dictionary<EGAMEMODES, string>();
	private string wType;
	private int ranksForStage;
	
	void Awake () {
		
		WalkthroughTypes.Add(EGAMEMODES.E_G_TUTORIAL, "WalkThroughTutorial");
		WalkthroughTypes.Add(EGAMEMODES.E_G_TIME_ATTACK, "WalkThroughTimeAttack");
		WalkthroughTypes.Add(EGAMEMODES.E_G_HYPE_ENDURANCE, "WalkThroughHypeEndurance");
		WalkthroughTypes.Add(EGAMEMODES.E_G_FREESTYLE_BATTLE, "WalkThroughBattle");
		WalkthroughTypes.Add(EGAMEMODES.E_G_DONT_DROP_THE_BALL, "WalkThroughDontDropTheBall");
	
		endResultsMode = false;
		
		// The interface object is searched under its cloned name and its plain name, and it is
		// loaded from Resources only when neither is found, so one already present is reused.
		UnityEngine.GameObject cki = UnityEngine.GameObject.Find("CKInterface(Clone)");
		if (cki == null) {
			cki = UnityEngine.GameObject.Find("CKInterface");
		
			if (cki == null) {
				UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("CKInterface"));
			}
		}
		
		// The debug scene's game-mode fairy, kept through every load, holds the pick when it loaded the level itself.
		UnityEngine.GameObject gmf = UnityEngine.GameObject.Find("GameModeFairy");
		GameModeFairy fairy = gmf != null ? gmf.GetComponent<GameModeFairy>() : null;
		bool fairyLoaded = fairy != null && fairy.LoadedLevel();
		gameMode = fairyLoaded ? fairy.GetMode() : Interface.GetMode();
		
		opponentName = fairyLoaded ? fairy.GetPlayer() : Interface.GetPlayer();
		// The song title always comes from Interface, even when the fairy supplies the mode and
		// opponent.
		songTitle = Interface.GetSongTitle();
		
		// One slot, or two for the same three modes that spawn an opponent further down.
		characters  = new Character[1];
		if (gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameMode == EGAMEMODES.E_G_TUTORIAL) {
			characters = new Character[2];
		}
		
		
		Application.targetFrameRate = 60;
		
		characterManager = UnityEngine.GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		characterManager.Init();
		
		beatManager = UnityEngine.GameObject.Find("BeatManager").GetComponent<BeatManager>();	
		
		guiScript = UnityEngine.GameObject.Find("GUI").GetComponent<GUIScript>();	
		
		scoreManager = UnityEngine.GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		ballScript = UnityEngine.GameObject.Find("Football").GetComponent<BallScript>();
		scoreManager = UnityEngine.GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		gestureManager = UnityEngine.GameObject.Find("GestureManager").GetComponent<GestureManager>();
		hypeManager = UnityEngine.GameObject.Find("HypeManager").GetComponent<HypeManager>();
		challengeManager = UnityEngine.GameObject.Find("ChallengeManager").GetComponent<ChallengeManager>();
		tauntManager = UnityEngine.GameObject.Find("TauntManager").GetComponent<TauntManager>();
		
		endResultsScript = UnityEngine.GameObject.Find("EndResultsScreen").GetComponent<EndResults>();
		
		levelManager = UnityEngine.GameObject.Find("LevelManager").GetComponent<LevelManager>();
		
		trickManager = UnityEngine.GameObject.Find("TrickManager").GetComponent<TrickManager>();
		timeLeftAlert = UnityEngine.GameObject.Find("TimeLeftNotify").GetComponent<TimeLeftAlert>();
		
		if (gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) {
			// aiScript stays null in every other mode, so SwitchPlayer can only be used in these
			// two.
			aiScript = UnityEngine.GameObject.Find("AI").GetComponent<AI>();
		}
		
		characters[0] = characterManager.GetCharacterByName(humanPlayerName);
		
		// The spawned object is named after its character so that GetCurrentCharacter can find the
		// character again, and it is placed at the scene's playerPosition marker.
		UnityEngine.GameObject jalrania = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(prefabPath + characters[0].name));
		UnityEngine.GameObject rPos = UnityEngine.GameObject.Find("playerPosition");
		jalrania.name = characters[0].name;	
		jalrania.transform.position = rPos.transform.position;
		jalrania.transform.rotation = rPos.transform.rotation;
		
		// Each character prefab keeps its AnimManager on its first child; RestartLevel, Win and
		// Lose reach it the same way.
		AnimManager animManager = jalrania.transform.GetChild(0).gameObject.GetComponent<AnimManager>();
		animManager.Init();
		characters[0].SetPrefab(jalrania);
		
		cameraLook = UnityEngine.Camera.main.GetComponent<SmoothLookAtC>();
		
		if (gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN || gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameMode == EGAMEMODES.E_G_TUTORIAL) {
			characters[1] = characterManager.GetCharacterByName(opponentName);
			
			// The opponent goes to opponentPosition; quality is forced to very high, and a second
			// shadow object is loaded for it.
			jalrania = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(prefabPath + characters[1].name));
			UnityEngine.GameObject oPos = UnityEngine.GameObject.Find("opponentPosition");
			jalrania.name = characters[1].name;	
			jalrania.transform.position = oPos.transform.position;
			jalrania.transform.rotation = oPos.transform.rotation;
			
			animManager = jalrania.transform.GetChild(0).gameObject.GetComponent<AnimManager>();
			animManager.Init();
			
			characters[1].SetPrefab(jalrania);
			
			Interface.Quality = Interface._Quality.VeryHigh;
			
			UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("ShadowFullOpp"));
		} 
		// The human moves first; SwitchPlayer and RestartLevel compare against this child and
		// restore it.
		currentPlayer = characters[0].playerPrefab.transform.GetChild(0).gameObject;
		
		UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("ShadowFull"));
	}
	
	public void LoadCustomStuff() {
		Interface.instance.InitJalrania();
		Interface.instance.DressJalrania();

	
	}
	
	/// <summary>
	/// With true, attaches the mode's walkthrough component by type name to a new object with fixed
	/// position, rotation and 0.008 scale; with false, only the flag is cleared. A mode without a
	/// table entry, such as freestyle showdown, throws KeyNotFoundException.
	/// </summary>
	public void SetInWalkThrough(bool val) {
		inWalkThrough = val;
		
		if (val) {
			wType = WalkthroughTypes[gameMode];
			
			GameObject walkThrough = new GameObject("Walkthrough");
			Vector3 pos = new Vector3(0, 2.42189f, 12.65747f); 
			Quaternion rot = new Quaternion(0, 180, 0, 0);
			Vector3 scale = new Vector3(0.008f, 0.008f, 0.008f);
			walkThrough.transform.position = pos;
			walkThrough.transform.rotation = rot;
			walkThrough.transform.localScale = scale;
			
			walkThrough.AddComponent(wType);
		}
	}
	
	public bool IsInWalkThrough() {
		return inWalkThrough;
	}
	
	void Start() {		
		// The walkthrough shows for levels numbered up to 5 while the next level is still locked.
		// For example, after level 4 is unlocked, replaying level 3 skips it. Matches loaded
		// without a selected level never show it.
		if (Interface.selectedLevel != null) {
			if (Interface.selectedLevel.GetNumber() <= 5) {
				if (levelManager.GetLevelByNumber(Interface.selectedLevel.GetNumber() + 1).Islocked()) {
					SetInWalkThrough(true);
				}
			}
		}
		
		// currentState becomes E_S_IDLE only after DelayedStart's one-second wait, which runs on
		// scaled time and so also stops during a pause.
		StartCoroutine("DelayedStart");
		
		
		LoadCustomStuff();
		
		if (Interface.GCLoaded) {
			Interface.instance.CheckStageAchievements(false);
		}
		
		Invoke("PlayAmbience", 0.3f);
	}
	
	private void PlayAmbience() {
		UnityEngine.GameObject.Find("SoundEffectManager").GetComponent<SoundEffectManager>().Play("streetnoise_loop");
	}
	
	IEnumerator DelayedStart() {
		yield return new UnityEngine.WaitForSeconds(1.0f);
		guiScript.StartCountdown();
		
		currentState = ESTATE.E_S_IDLE;
	}
	
	/// <summary>
	/// Clears the debug fairy's player, resets the time scale in case a pause froze it, and
	/// destroys the fairy so that a later Awake falls back to Interface.
	/// </summary>
	public void Load() {
		UnityEngine.GameObject gmf = UnityEngine.GameObject.Find("GameModeFairy");
		
		if (gmf != null) {
			GameModeFairy f = gmf.GetComponent<GameModeFairy>();
			f.SetPlayer(string.Empty);
			UnityEngine.Time.timeScale = 1;
			UnityEngine.Object.Destroy(gmf);	
		} 
	}
	
	public Character GetCurrentCharacter() {
		return characterManager.GetCharacterByName(currentPlayer.transform.parent.name);
	}
	
	/// <summary>
	/// Toggles the turn between the two characters' first children. The AI is active on the
	/// opponent's turn and inactive on the human's, and the gesture manager is refreshed after
	/// either change. This needs characters[1] and aiScript.
	/// </summary>
	public void SwitchPlayer() {
		
		
		if (currentPlayer == characters[0].playerPrefab.transform.GetChild(0).gameObject) {
			currentPlayer = characters[1].playerPrefab.transform.GetChild(0).gameObject;
			aiScript.Activate();
		} else {
			currentPlayer = characters[0].playerPrefab.transform.GetChild(0).gameObject;	
			aiScript.Deactivate();
		}
		
		gestureManager.UpdatePlayer();
	}
	
	/// <summary>
	/// Time scale 0 also halts scaled-time waits and Invoke calls; the song and the tutorial script
	/// are paused separately.
	/// </summary>
	public void PauzeGame() {
		UnityEngine.GameObject.Find("SoundEffectManager").GetComponent<SoundEffectManager>().Mute(true);
		guiScript.PauzeMenu(true);
		
		if (gameMode == EGAMEMODES.E_G_TUTORIAL) {
			UnityEngine.GameObject.Find("TutorialScript").GetComponent<TutorialScript>().Pauze();
		}
		
		UnityEngine.Time.timeScale = 0;
		beatManager.song.Pause();
		pauzed = true;
	}
	
	/// <summary>
	/// A match in E_S_ENDED keeps its song stopped; the time scale and the menu are restored in
	/// either case.
	/// </summary>
	public void UnpauzeGame() {
		UnityEngine.GameObject.Find("SoundEffectManager").GetComponent<SoundEffectManager>().Mute(false);
		UnityEngine.Time.timeScale = 1;
		guiScript.PauzeMenu(false);
		
		if (currentState != ESTATE.E_S_ENDED) {
			beatManager.song.Play();
		}
		
		pauzed = false;
	}
	
	/// <summary>
	/// ResetHype sets the hype level to 0 and also turns off the button glow.
	/// </summary>
	public void EndGame() {
		currentState = ESTATE.E_S_ENDED;
		guiScript.HideGUI();
		hypeManager.ResetHype();
	}
	
	public bool IsPauzed() {
		return pauzed;
	}
	
	private void OnApplicationPause() {
	}
	
	/// <summary>
	/// Gives the turn back to the human and resets score, animations, ball, beat, challenge and
	/// taunt managers, plus the objects specific to the mode, which are looked up by name. It also
	/// destroys any Lose banner that Lose spawned.
	/// </summary>
	public void RestartLevel() {
		endResultsMode = false;
		
		currentPlayer = characters[0].playerPrefab.transform.GetChild(0).gameObject;
		currentState = ESTATE.E_S_IDLE_BALL;
		
		scoreManager.Reset();
		
		foreach(Character c in characters) {
			AnimManager animManager = c.playerPrefab.transform.GetChild(0).GetComponent<AnimManager>();
			animManager.Reset();
		}
		
		if (gameMode == EGAMEMODES.E_G_JUGGLE_BATTLE) {
			AttentionMeter attentionMeter = UnityEngine.GameObject.Find("AttentionMeter").GetComponent<AttentionMeter>();
			attentionMeter.Reset();
		}
		
		if (gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE) {
			CameraMove cameraMove = UnityEngine.Camera.main.GetComponent<CameraMove>();
			cameraMove.Reset();
		}
		
		if (gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) {
			AI ai = UnityEngine.GameObject.Find("AI").GetComponent<AI>();
			ai.Reset();
		}
		
		if (gameMode == EGAMEMODES.E_G_TUTORIAL) {
			TutorialScript t = UnityEngine.GameObject.Find("TutorialScript").GetComponent<TutorialScript>();
			t.Reset();
		}
		
		beatManager.Reset();
		ballScript.Reset();
		
		gestureManager.HideGestureExample();
		guiScript.HideGUI();
		guiScript.SwitchSliderImage(ESLIDEREFFECTS.E_SFX_NORMAL, true);
		
		challengeManager.Reset();
		tauntManager.Reset();
		
		tauntManager.doneTaunt = false;
		
		
		UnityEngine.GameObject lose = UnityEngine.GameObject.Find("Lose");
		
		if (lose != null) {
			UnityEngine.Object.Destroy(lose);
		}
	}
	/// <summary>
	/// The characters' reactions play only when FindBeat(0.1f) returns null. The camera then
	/// targets a bone found under the player's Root and Spine chain.
	/// </summary>
	public void Win() {
		if (beatManager.FindBeat(0.1f) == null) {
			
			characterManager.GetCharacterByName(humanPlayerName).playerPrefab.transform.GetChild(0).gameObject.GetComponent<AnimManager>().Win(0);
			
			if (gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) {
				characterManager.GetCharacterByName(opponentName).playerPrefab.transform.GetChild(0).gameObject.GetComponent<AnimManager>().Lose();
			}
		}
		
		beatManager.song.Stop();
		gestureManager.HideGestureExample();
		guiScript.HideGUI();
		
		cameraLook.target = characterManager.GetCharacterByName(humanPlayerName).playerPrefab.transform.GetChild(0).FindChild("Root").GetChild(0).FindChild("Spine").GetChild(0).GetChild(0).transform;
		
		switch (gameMode)
		{
			case(EGAMEMODES.E_G_DONT_DROP_THE_BALL):
				break;
			
			case(EGAMEMODES.E_G_FREESTYLE_BATTLE): 
				break;
				
			case(EGAMEMODES.E_G_FREESTYLE_SHOWDOWN): 
				break;
				
			case(EGAMEMODES.E_G_HYPE_ENDURANCE): 
				break;
				
			case(EGAMEMODES.E_G_TIME_ATTACK):  
				break;
		}

		
		// The next level is unlocked when it exists and is not hidden. IsHidden is true only for a
		// level that is still locked and flagged hidden, so such a level stays locked. Example:
		// winning level 5 of 20 unlocks level 6 unless that level is hidden.
		if (Interface.selectedLevel != null) {
			int nextLevelNr = Interface.selectedLevel.GetNumber() + 1;
			
			if (nextLevelNr <= levelManager.GetLevelCount()) {
				Level l = levelManager.GetLevelByNumber(nextLevelNr);
				
				if (!l.IsHidden()) {
					l.Unlock();
				}
			}
		}
		
		// The coroutine waits three seconds first, so logging, stats and achievements below all
		// finish before the results appear.
		StartCoroutine("ShowEndResults");
		
		
		// A match that the debug menu loaded has no selected level: nothing to log or keep for it.
		if (Interface.selectedLevel != null) {
			Dictionary<string, string> flurryVars = new Dictionary<string, string>();
			flurryVars.Add("Level number", Interface.selectedLevel.GetNumber().ToString());
			flurryVars.Add("Level stage", Interface.selectedLevel.GetStage().ToString());
			flurryVars.Add("Level scene", Interface.selectedLevel.GetSceneString());
			flurryVars.Add("Score", scoreManager.GetScore().ToString());
		
			FlurryBinding.logEventWithParameters("Won level", flurryVars, false);
		
			// Score and rank are stored only when they beat the best so far, while the score is
			// reported through GameCenterInterface every time.
			Interface.selectedLevel.SetScore((int) scoreManager.GetScore());
			Interface.selectedLevel.SetRank((int) scoreManager.GetRanking());
		}
		
		SetAchievements();
	}
	
	/// <summary>
	/// After hiding the pause button, waits three seconds, then polls every 0.1 s until no object
	/// tagged AchievementPopup remains. Only then does it set E_S_ENDED, hide any Lose banner and
	/// show the results.
	/// </summary>
	IEnumerator ShowEndResults () {
		guiScript.HidePauzeButton(true);
		yield return new UnityEngine.WaitForSeconds(3.0f);
		
		while(UnityEngine.GameObject.FindGameObjectsWithTag("AchievementPopup").Length > 0) {
			yield return new UnityEngine.WaitForSeconds(0.1f);
		}
		
		currentState = ESTATE.E_S_ENDED;
		
		UnityEngine.GameObject lose = UnityEngine.GameObject.Find("Lose");
		
		if(lose != null){
			PackedSprite p = lose.GetComponent<PackedSprite>();
			p.Hide(true);
		}
		
		
		endResultsMode = true;
		endResultsScript.Show();
	}
	
	/// <summary>
	/// Mirrors Win with the reactions swapped. It spawns the translated lose banner, named Lose so
	/// that RestartLevel and ShowEndResults can find it, and it neither unlocks levels nor stores
	/// results.
	/// </summary>
	public void Lose() {
		if (beatManager.FindBeat(0.1f) == null) {
			characterManager.GetCharacterByName(humanPlayerName).playerPrefab.transform.GetChild(0).gameObject.GetComponent<AnimManager>().Lose();
			if (gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) {
				characterManager.GetCharacterByName(opponentName).playerPrefab.transform.GetChild(0).gameObject.GetComponent<AnimManager>().Win(0);
			}
		}
		
		UnityEngine.GameObject lose = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(LanguageManager.instance.GetTranslatedResource("lose"));
		lose.name = "Lose";
		
		guiScript.HideGUI();
		guiScript.HidePauzeButton(true);
		
		PackedSprite p = lose.GetComponent<PackedSprite>();
		p.Hide(false);
		
		beatManager.song.Stop();
		gestureManager.HideGestureExample();
		
		cameraLook.target = characterManager.GetCharacterByName(humanPlayerName).playerPrefab.transform.GetChild(0).FindChild("Root").GetChild(0).FindChild("Spine").GetChild(0).GetChild(0).transform;
		
		switch (gameMode)
		{
			case(EGAMEMODES.E_G_DONT_DROP_THE_BALL):
				break;
			
			case(EGAMEMODES.E_G_FREESTYLE_BATTLE): 
				break;
				
			case(EGAMEMODES.E_G_FREESTYLE_SHOWDOWN): 
				break;
				
			case(EGAMEMODES.E_G_HYPE_ENDURANCE): 
				break;
				
			case(EGAMEMODES.E_G_TIME_ATTACK):  
				break;
		}
		
		if (Interface.selectedLevel != null) {
			Dictionary<string, string> flurryVars = new Dictionary<string, string>();
			flurryVars.Add("Level number", Interface.selectedLevel.GetNumber().ToString());
			flurryVars.Add("Level stage", Interface.selectedLevel.GetStage().ToString());
			flurryVars.Add("Level scene", Interface.selectedLevel.GetSceneString());
			flurryVars.Add("Score", scoreManager.GetScore().ToString());
		
			FlurryBinding.logEventWithParameters("Lost level", flurryVars, false);
		}
		// Queued achievements are shown first, so ShowRestartQuit's poll waits while any
		// AchievementPopup-tagged object exists.
		GameCenterInterface.instance.ShowQueuedAchievements();
		
		StartCoroutine("ShowRestartQuit");
	}
	
	/// <summary>
	/// Freezes time and the song, sets pauzed, and opens the restart or quit menu.
	/// </summary>
	IEnumerator ShowRestartQuit () {
		yield return new UnityEngine.WaitForSeconds(3.0f);
		
		while(UnityEngine.GameObject.FindGameObjectsWithTag("AchievementPopup").Length > 0) {
			yield return new UnityEngine.WaitForSeconds(0.1f);
		}
		
		UnityEngine.Time.timeScale = 0;
		beatManager.song.Pause();
		pauzed = true;
		guiScript.RestartQuitMenu();
	}
	
	void Update () {
	}
	
	/// <summary>
	/// After a win, grants one achievement per opponent on stage 5 levels and one for the tutorial
	/// skatepark. Zero misses and tap-only play each earn one. In battle and showdown, playing
	/// earns one and knowing every trick earns another. The queue is shown at the end.
	/// </summary>
	private void SetAchievements() {
		Interface.instance.CheckStageAchievements(false);
		
		if (Interface.selectedLevel != null && Interface.selectedLevel.GetStage() == 5) {
			if (Interface.selectedLevel.GetPlayer() == EPLAYER.E_P_LADY_DYE) {
				GameCenterInterface.instance.GainAchievement("Dye_Hard.peldavex", 100);
			}
			if (Interface.selectedLevel.GetPlayer() == EPLAYER.E_P_CATIO_GUILLORY) {
				GameCenterInterface.instance.GainAchievement("French_Fries.peldavex", 100);
			}
			if (Interface.selectedLevel.GetPlayer() == EPLAYER.E_P_BAKEMONO) {
				GameCenterInterface.instance.GainAchievement("Not_Afraid_of_Monsters.peldavex", 100);
			}
			if (Interface.selectedLevel.GetPlayer() == EPLAYER.E_P_EL_LOBO) {
				GameCenterInterface.instance.GainAchievement("Running_With_the_Wolves.peldavex", 100);
			}
			if (Interface.selectedLevel.GetPlayer() == EPLAYER.E_P_SONNY) {
				GameCenterInterface.instance.GainAchievement("This_is_My_Hood.peldavex", 100);
			}
		}
		
		if (Interface.selectedLevel != null && Interface.selectedLevel.GetScene() == ESCENES.E_S_SKATEPARK_TUTORIAL) {
			GameCenterInterface.instance.GainAchievement("Learning_With_the_Best.peldavex", 100);
		}
		
		if (scoreManager.GetTotalMisses() == 0) {
			GameCenterInterface.instance.GainAchievement("Flawless.peldavex", 100);
		}
		
		if (scoreManager.TappedOnly()) {
			GameCenterInterface.instance.GainAchievement("Tap_Dancing.peldavex", 100);
		}
		
		if (gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE || gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) {
			GameCenterInterface.instance.GainAchievement("New_Kid_on_the_Block.peldavex", 100);
			if (trickManager.learnedAllTricks()) {
				GameCenterInterface.instance.GainAchievement("Trickster.peldavex", 100);
			}
		}
			
		GameCenterInterface.instance.ShowQueuedAchievements();
	}
}
