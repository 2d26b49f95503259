// The match scene that every location's scene name builds (and "<location> Battle"), and the placeholder prefabs a match loads: the players, CKInterface, shadows, wings and the translated texts.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Match
{
	// One object a line: "path|tokens". A token is @x,y,z (world position), S (a sprite: PackedSprite and a
	// renderer), T (a text: TextMesh and a renderer), C (a box collider, so a tap on it hits), h (a sprite
	// hidden at the start), #Tag, A=a,b (the sprite's animations) or a component's type name.
	// GUI layout: GUICamera looks along +z from (0,1.6,0), orthographic, so x -2.4..2.4 and y 0..3.2 fill
	// the 480x320 screen (screen x = (x/2.4+1)*240, screen y = y*100): tap buttons at (50,27) and (430,27),
	// pause at (460,300), pause menu Stop (120,160), Restart (240,160), Resume (360,160); the restart/quit menu
	// slides it 1.8 right, so Resume leaves the screen and Stop (300,160), Restart (420,160) stay; Yes (160,120).
	const string SceneTable = @"
GameManager|GameManager
CharacterManager|CharacterManager
Main Camera|Camera SmoothLookAtC CameraMove #MainCamera @0,1.6,-6
GUICamera|Camera @0,1.6,0
BeatManager|AudioSource BeatManager
TimeLeft|T @1.6,3,5
TimeBG|S h @1.6,3,5.1
GUI|GUIScript
GUI/2|S C TapButton @-1.9,0.27,5
GUI/2/ASlider|S A=0,1,2,3,4,5
GUI/2/TapImage|S h
GUI/2/Glow|S h
GUI/5|S C TapButton @1.9,0.27,5
GUI/5/ASlider|S A=0,1,2,3,4,5
GUI/5/TapImage|S h
GUI/5/Glow|S h
ScoreManager|ScoreManager @0,3,5
ScoreManager/OpponentScore|T @0.8,3,5
ScoreManager/text|T @0,3,5
Football|MeshRenderer TrailRenderer BallScript @0,0.1,0.3
Football/glow|S
ComboManager|ComboManager
GestureManager|GestureManager
HypeManager|HypeManager
ChallengeManager|ChallengeManager
TauntManager|TauntManager
TrickManager|TrickManager
BalanceManager|BalanceManager
BalanceManager/indicator|S h @0,2.6,5
BalanceManager/bar|S h @0,2.6,5.1
TimeLeftNotify|TimeLeftAlert
TimeLeftNotify/twenty|S A=Spin @0,2.4,5
TimeLeftNotify/ten|S A=Spin @0,2.4,5
AI|AI
playerPosition|
opponentPosition|@2.5,0,0.5
MissTarget|@0,0,-3
back_roll_fail_target|@-2,0,-1
CameraTarget|@1,1,0
SoundEffectManager|SoundEffectManager
InputManager|InputManager
InGameFocus|InGameFocus
startHint|T @0,1.2,5
GUILeft|ParticleEmitter ParticleAnimator ParticleRenderer ParticleAnim @-2,1.6,5
GUIRight|ParticleEmitter ParticleAnimator ParticleRenderer ParticleAnim @2,1.6,5
BallManager|BallManager
Speaker|Animation Speaker @-3,1,3
Lights|Animation
Lights/left|Lights
Lights/right|Lights
EndResults/grayBG|S h @0,1.6,1.2
EndResults/EndResultsScreen|EndResults @0,1.6,1
EndResults/EndResultsScreen/texts/rank|T @-1,2.4,1
EndResults/EndResultsScreen/texts/score|T @-1,2,1
EndResults/EndResultsScreen/texts/streak|T @-1,1.6,1
EndResults/EndResultsScreen/resultTexts/rankText|T @1,2.4,1
EndResults/EndResultsScreen/resultTexts/scoreText|T @1,2,1
EndResults/EndResultsScreen/resultTexts/streakText|T @1,1.6,1
EndResults/EndResultsScreen/rankingD|S
EndResults/EndResultsScreen/rankingC|S
EndResults/EndResultsScreen/rankingB|S
EndResults/EndResultsScreen/rankingA|S
EndResults/EndResultsScreen/rankingS|S
EndResults/EndResultsScreen/arrows/1|S
EndResults/EndResultsScreen/arrows/2|S
EndResults/EndResultsScreen/arrows/3|S
EndResults/EndResultsScreen/dots/1|S
EndResults/EndResultsScreen/dots/2|S
EndResults/EndResultsScreen/dots/3|S
EndResults/EndResultsScreen/dots/4|S
EndResults/EndResultsScreen/continue|S C @1.9,0.27,1
NextLevelInfo|NextLevelInfo @0,1.6,1.5
NextLevelInfo/background|S
NextLevelInfo/gameModes|S A=0,1,2,3,4,5
NextLevelInfo/texts/levelText|T
NextLevelInfo/texts/levelName|T
NextLevelInfo/texts/songText|T
NextLevelInfo/texts/songTitle|T
NextLevelInfo/texts/durationText|T
NextLevelInfo/texts/durationL|T
Interface/PauzeMenu|PauzeMenu PauseFocus @0,1.6,2
Interface/PauzeMenu/Background|S h
Interface/PauzeMenu/grayBG|S h
Interface/PauzeMenu/Menu|@0,1.6,2
Interface/PauzeMenu/Menu/MenuResume|S C @1.2,1.6,2
Interface/PauzeMenu/Menu/MenuRestart|S C @0,1.6,2
Interface/PauzeMenu/Menu/MenuStop|S C @-1.2,1.6,2
Interface/PauzeMenu/Menu/MenuTricks|S @0,2.6,2
Interface/PauzeMenu/ConfirmStop|@0,1.6,2
Interface/PauzeMenu/ConfirmStop/MenuStop|S @0,2.2,2
Interface/PauzeMenu/ConfirmStop/MenuStopYes|S C @-0.8,1.2,2
Interface/PauzeMenu/ConfirmStop/MenuStopNo|S C @0.8,1.2,2
Interface/PauzeMenu/ConfirmRestart|@0,1.6,2
Interface/PauzeMenu/ConfirmRestart/MenuRestart|S @0,2.2,2
Interface/PauzeMenu/ConfirmRestart/MenuRestartYes|S C @-0.8,1.2,2
Interface/PauzeMenu/ConfirmRestart/MenuRestartNo|S C @0.8,1.2,2
Interface/Pauze|S C @2.2,3,5
Interface/Hold|S C h @0,0.9,5
Interface/HypetrickBG|S h @0,2.2,5
Interface/HypetrickBG/text|T
Interface/Challenges/HypeChallenge|S h
Interface/Challenges/BalanceChallenge|S h
Interface/Challenges/Completed|S h
Interface/Countdown/3|S h @0,1.6,5
Interface/Countdown/2|S h @0,1.6,5
Interface/Countdown/1|S h @0,1.6,5
Interface/Countdown/Circle|S @0,1.6,5
Interface/Countdown/Tap|S h @0,1.6,5
Interface/score_s|S @0,3,5.1
Interface/score_b|S @0,3,5.1
Interface/Results/perfect|S h
Interface/Results/good|S h
Interface/Results/tooearly|S h
Interface/Results/toolate|S h
Interface/Results/missed|S h
Interface/Combos/15|S h
Interface/Combos/30|S h
Interface/Combos/50|S h
Interface/Combos/75|S h
Interface/Combos/100|S h
Interface/Combos/125|S h
Interface/Combos/150|S h
Interface/Combos/175|S h
Interface/Combos/200|S h
Interface/GestureBG|S h
Interface/GestureArrows/left|S h
Interface/GestureArrows/right|S h
Interface/GestureArrows/up|S h
Interface/GestureArrows/down|S h
Interface/GestureArrowsWrong/left|S h
Interface/GestureArrowsWrong/right|S h
Interface/GestureArrowsWrong/up|S h
Interface/GestureArrowsWrong/down|S h
Interface/GestureArrowsSuccess/left|S h
Interface/GestureArrowsSuccess/right|S h
Interface/GestureArrowsSuccess/up|S h
Interface/GestureArrowsSuccess/down|S h
Interface/AttentionMeter|AttentionMeter @-2,2.8,5
Interface/AttentionMeter/empty|S
Interface/AttentionMeter/fill|S
Interface/Balls|DontDropGui @-2,2.8,5
Interface/Balls/on|S
Interface/Balls/off|S";

	// The tutorial's own objects, in the scene when the chosen mode is the tutorial.
	const string TutorialTable = @"
TutorialScript|TutorialScript
TutorialScript/tutBG|S h @0,2.4,4
TutorialScript/tutText|T @0,2.4,4
GestureTutorials|GestureTutorialManager
TutorialBoxes/HypeTutorial|S h
TapExample|S h
AlternateTapExample|S h
BalanceExample|S h
ActivateBalanceExample|S h
PKWalkthrough|#PKWalkthrough
PKWalkthrough/Left|S @-1.9,0.7,5
PKWalkthrough/Right|S @1.9,0.7,5
TutorialFocus|TutorialFocus";

	// Every clip a player model plays, as name=length in seconds (1 when left out): each is longer than
	// the last event that TrickManager, BalanceTrick and AnimManager put on it.
	const string Clips = "idle_foot_on_ball=3,idle1=3,idle2=3,idle3=4,idle04=4,juggle_to_idle,win_01=3,win_02=3,lose_01=3,lose_02=3,taunt_01=2,wings=4.5,wings02=4.5,"
		+ "lift_ball=1.2,juggle_head,juggle_foot_L,juggle_knee_L,juggle_shoulder_L=1.2,juggle_foot_R,juggle_knee_R,juggle_shoulder_R=1.2,"
		+ "juggle_htw=1.4,juggle_htw_inside=1.4,juggle_atw=1.9,juggle_atw_inside=2,juggle_atw_mirror=1.9,juggle_crossover_normal=2.3,"
		+ "juggle_crossover_reverse=1.8,juggle_knee_crossover=2.3,juggle_reverse_toe_bounce=1.8,pass01,pass02=1.1,pass03,pass_donkey_L=3.1,pass_donkey_R=3.1,"
		+ "recive01=3.5,recive02=2.8,recive03=2,recive_donkey_L=3.5,recive_donkey_R=3.5,"
		+ "seans_upper_trick=5.5,sit_crossdown=9,the_bouncer=4.1,half_new_trend=4.3,head_bobber=8.5,power_stall=14.3,donkey_kick=7.6,orbital_360=4.8,"
		+ "rainbow=4,the_matrix=8.3,high_roller=9.7,around_the_universe=3.5,knee_fest=5.4,air_jester=3.5,"
		+ "seans_upper_trick_fail=3.4,sit_crossdown_fail=2.4,the_bouncer_fail=2.5,half_new_trend_fail=3.3,head_bobber_fail=4.6,power_stall_fail=3.9,"
		+ "donkey_kick_fail=5.5,orbital_360_fail,rainbow_fail=2.8,the_matrix_fail=7.8,high_roller_fail=4.1,around_the_universe_fail=3.4,knee_fest_fail=3.6,air_jester_fail=3.4,"
		+ "stall_R_knee_start,stall_R_knee_loop,stall_R_knee_end,stall_R_knee_loop_L,stall_R_knee_loop_R,stall_L_knee_start,stall_L_knee_loop,stall_L_knee_end,"
		+ "stall_L_knee_loop_L,stall_L_knee_loop_R,stall_R_foot_start,stall_R_foot_loop,stall_R_foot_end,stall_R_foot_loop_L,stall_R_foot_loop_R,"
		+ "stall_L_foot_start,stall_L_foot_loop,stall_L_foot_end,stall_L_foot_loop_L,stall_L_foot_loop_R,stall_neck_start,stall_neck_loop,stall_neck_end=1.4,stall_neck_loop_L,"
		+ "stall_neck_loop_R,stall_heel_start,stall_heel_loop,stall_heel_end=3.1,stall_heel_loop_L,stall_heel_loop_R,stall_head_start,stall_head_loop,"
		+ "stall_head_end,stall_head_loop_L,stall_head_loop_R";

	// What Interface.InitJalrania switches on and off under the human model's jalrania_body.
	const string Clothes = "clothes/brincos01,clothes/brincos02,clothes/brincos03,clothes/brincos04,clothes/brincos05,clothes/brincos06,"
		+ "clothes/cabelo1,clothes/cabelo2,clothes/cabelo3,clothes/cabelo4,clothes/cabelo5,clothes/canvas_shirt,clothes/canvas_shirt2,clothes/canvas_shirt3,"
		+ "clothes/jacket,clothes/jacket2,clothes/pullover,clothes/pullover2,clothes/pullover3,clothes/pullover4,clothes/pullover5,clothes/shirt,"
		+ "clothes/shirt 2,clothes/shirt 3,clothes/shirt 4,clothes/shirt 5,clothes/boot1,clothes/boot2,clothes/boot3,clothes/boot4,clothes/boot5,"
		+ "clothes/boot6,clothes/glasses1,clothes/glasses2,clothes/trousers,clothes/trousers2,clothes/shorts1,clothes/shorts2,clothes/shorts3,"
		+ "hips1,legs,feet1,arms1,torso3";

	// The translated prefabs (TranslatedTextures/<LANG>/...): the children the game hides, shows and moves, sprites
	// but for the groups (ending in /).
	static readonly Dictionary<string, string> Translated = new Dictionary<string, string> {
		{ "Game/Results", "perfect,good,tooearly,toolate,missed" },
		{ "Game/Score", "" },
		{ "Game/Lose", "" },
		{ "Walkthroughs/Battle", "brook,camera" },
		{ "Walkthroughs/DontDropTheBall", "arrow,chances,lose,missLose" },
		{ "Walkthroughs/HypeEndurance", "arrow,empty,fill,full,meter" },
		{ "Walkthroughs/TimeAttack", "Arrow,Arrow2,Score,Timer,Warning" },
		{ "Walkthroughs/Tutorial", "TapHere/,TapHere/Text,NotYet/,NotYet/Indicator,NotYet/Indicator/Arrow,NotYet/Indicator/Text,NotYet/Cross,TooEarly/,TooEarly/Text,TapNow/,TapNow/Text,TapNow/Arrow" },
	};

	static readonly List<UnityEngine.Object> made = new List<UnityEngine.Object>();

	/// <summary>Builds the match scene for the level that Interface holds.</summary>
	public static void Build(string name)
	{
		// A new scene loads its prefabs afresh, as the engine unloads unused assets on a level load:
		// clip events the last match added stay with the last match.
		foreach (UnityEngine.Object o in made) UnityEngine.Object.DestroyImmediate(o);
		made.Clear();
		Lay(SceneTable);
		if (Interface.GetMode() == EGAMEMODES.E_G_TUTORIAL) Lay(TutorialTable);

		Camera gui = GameObject.Find("GUICamera").camera;
		gui.orthographic = true;
		gui.orthographicSize = 1.6f;
		var beat = Get<BeatManager>("BeatManager");
		beat.song = beat.audio;
		beat.song.playOnAwake = false;
		beat.song.clip = new AudioClip { name = "" };
		GameObject counter = Engine.MakePrefab(() => Scenes.Make("ComboCounter", typeof(TextMesh), typeof(MeshRenderer)));
		foreach (string b in new[] { "GUI/2", "GUI/5" })
		{
			Get<TapButton>(b).minInterval = 0.5f;
			Get<TapButton>(b).comboCounter = counter;
		}
		Get<ScoreManager>("ScoreManager").combos = Combos();
		Get<HypeManager>("HypeManager").hypeLevel = 0f; // hype rises from empty, as after a restart

		var alert = Get<TimeLeftAlert>("TimeLeftNotify");
		alert.twenty = Get<PackedSprite>("TimeLeftNotify/twenty");
		alert.ten = Get<PackedSprite>("TimeLeftNotify/ten");
		var balance = Get<BalanceManager>("BalanceManager");
		balance.indicator = GameObject.Find("BalanceManager/indicator");
		balance.bar = GameObject.Find("BalanceManager/bar");
		var balls = Get<BallManager>("BallManager");
		for (int i = 0; i < balls.ballTextures.Length; i++) balls.ballTextures[i] = Scenes.Blank("ball" + i);
		Get<Lights>("Lights/left").side = EDIRECTION.E_D_LEFT;
		Get<Lights>("Lights/right").side = EDIRECTION.E_D_RIGHT;
		Clip(GameObject.Find("Lights").animation, "left", 0.3f);
		Clip(GameObject.Find("Lights").animation, "right", 0.3f);
		Clip(GameObject.Find("Speaker").animation, "Speaker", 0.3f);
		if (GameObject.Find("TutorialScript") != null)
		{
			Get<TutorialScript>("TutorialScript").tutBG = Get<PackedSprite>("TutorialScript/tutBG");
			Get<TutorialScript>("TutorialScript").tutText = Get<TextMesh>("TutorialScript/tutText");
		}
	}

	/// <summary>What the level select does with a picked level: the level, its mode, opponent, song and
	/// place go into Interface, then the place's scene loads (the host's "level N" line).</summary>
	public static void Play(int number)
	{
		if (GameObject.Find("LevelManager") == null) Services.Make();
		Level level = GameObject.Find("LevelManager").GetComponent<LevelManager>().GetLevelByNumber(number);
		Interface.isWorldTour = true;
		Interface.selectedLevel = level;
		Interface.Location = (int)level.GetScene();
		Interface.Mode = (int)level.GetGameMode();
		Interface.Character = (int)level.GetPlayer();
		Interface.SongTitle = level.GetSong().GetTitle();
		Application.LoadLevel(Scenes.Locations[Interface.Location]);
	}

	/// <summary>The match's prefab that Resources.Load(path) returns, or null.</summary>
	public static UnityEngine.Object Prefab(string path)
	{
		string[] parts = path.Split('/');
		GameObject made = null;
		if (parts[0] == "Players" && parts.Length == 2) made = Engine.MakePrefab(() => Player(parts[1]));
		else if (path == "anim_wings") made = Engine.MakePrefab(Wings);
		else if (path == "ShadowFull" || path == "ShadowFullOpp") made = Engine.MakePrefab(() => Shadow(path));
		else if (path == "CKInterface") made = Engine.MakePrefab(() => { var ck = new GameObject("CKInterface"); ck.AddComponent<Interface>(); return ck; });
		else if (parts[0] == "TranslatedTextures" && parts.Length == 4 && Translated.ContainsKey(parts[2] + "/" + parts[3]))
			made = Engine.MakePrefab(() => Sprites(parts[3], Translated[parts[2] + "/" + parts[3]]));
		if (made != null) Match.made.Add(made);
		return made;
	}

	/// <summary>A player: the root, its model first (Player for the human, PlayerAI for an opponent) with
	/// every clip, the bones the camera follows, a locator for each clip, and the human's clothes.</summary>
	static GameObject Player(string name)
	{
		bool human = name == "Jalrania";
		var root = new GameObject(name);
		GameObject model = Scenes.Child(root, human ? "Player" : "PlayerAI");
		model.AddComponent<Animation>();
		model.AddComponent<AnimManager>().maxTimePerTurn = 20f; // a showdown turn
		Scenes.Child(model, "Root/Hips/Spine/Spine1/Spine2");
		foreach (string entry in Clips.Split(','))
		{
			string clip = Clip(model.animation, entry, 1f);
			Scenes.Child(model, "locators/" + clip).transform.localPosition = new Vector3(0f, clip == "idle_foot_on_ball" ? 0.1f : 0.5f, 0.3f);
		}
		if (human)
			foreach (string part in Clothes.Split(',')) Scenes.Child(model, "jalrania_body/" + part).AddComponent<SkinnedMeshRenderer>();
		string opp = human ? "" : "Opp";
		Scenes.Child(root, "ShadowCameraTransform" + opp);
		Scenes.Child(root, "ShadowProjectorTransform" + opp);
		return root;
	}

	static GameObject Wings()
	{
		var root = new GameObject("anim_wings");
		Clip(root.AddComponent<Animation>(), "wings=4.5", 1f);
		root.AddComponent<wings>();
		foreach (string part in new[] { "wingL", "wingR" }) Scenes.Child(root, part).AddComponent<MeshRenderer>();
		foreach (string part in new[] { "ground_wave", "ground_wave2" }) Scenes.Child(root, part).AddComponent<SkinnedMeshRenderer>();
		return root;
	}

	static GameObject Shadow(string name)
	{
		var root = new GameObject(name);
		Transform blob = Scenes.Child(root, "Blob").transform, cam = Scenes.Child(root, "Cam").transform;
		if (name == "ShadowFull") { var s = root.AddComponent<shadowController>(); s.Blob = blob; s.Cam = cam; }
		else { var s = root.AddComponent<shadowControllerOpp>(); s.Blob = blob; s.Cam = cam; }
		return root;
	}

	static GameObject Sprites(string name, string children)
	{
		// The root is a sprite only when it is the whole picture; otherwise it only holds the parts.
		var root = new GameObject(name);
		if (children.Length == 0) Sprite(root);
		foreach (string c in children.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			if (c.EndsWith("/")) Scenes.Child(root, c.TrimEnd('/'));
			else Sprite(Scenes.Child(root, c));
		return root;
	}

	static GameObject Sprite(GameObject go)
	{
		go.AddComponent<MeshRenderer>();
		go.AddComponent<PackedSprite>();
		return go;
	}

	/// <summary>Adds a blank clip "name" or "name=length" to an animation; the balance loops and the idle with
	/// the foot on the ball loop until another clip takes over.</summary>
	static string Clip(Animation anim, string entry, float length)
	{
		string[] kv = entry.Split('=');
		var clip = new AnimationClip { name = kv[0], length = kv.Length > 1 ? float.Parse(kv[1], CultureInfo.InvariantCulture) : length };
		if (kv[0].Contains("_loop") || kv[0] == "idle_foot_on_ball") clip.wrapMode = WrapMode.Loop;
		anim.AddClip(clip, kv[0]);
		return kv[0];
	}

	/// <summary>The streak combos: none, then 15 to 200 taps, each with its icon under /Interface/Combos.</summary>
	static Combo[] Combos()
	{
		int[] taps = { 0, 15, 30, 50, 75, 100, 125, 150, 175, 200 };
		var combos = new Combo[taps.Length];
		for (int i = 0; i < taps.Length; i++)
		{
			var c = new Color(1f, 1f - i / 10f, 1f - i / 10f, 1f);
			combos[i] = new Combo { requiredTaps = taps[i], color = c, hypebarColors = new[] { c, c, c, c, c } };
		}
		return combos;
	}

	static void Lay(string table)
	{
		foreach (string line in table.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] cols = line.Trim().Split('|');
			if (cols.Length < 2) continue;
			GameObject go = Scenes.Make(cols[0]);
			foreach (string token in cols[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (token[0] == '@')
				{
					string[] v = token.Substring(1).Split(',');
					go.transform.position = new Vector3(Num(v[0]), Num(v[1]), Num(v[2]));
				}
				else if (token[0] == '#') go.tag = token.Substring(1);
				else if (token == "S") Sprite(go);
				else if (token == "T") { go.AddComponent<TextMesh>(); go.AddComponent<MeshRenderer>(); }
				else if (token == "C") go.AddComponent<BoxCollider>();
				else if (token == "h") go.GetComponent<PackedSprite>().Hide(true);
				else if (token.StartsWith("A="))
				{
					var list = new List<UVAnimation>();
					foreach (string a in token.Substring(2).Split(',')) list.Add(new UVAnimation { name = a, frames = new SPRITE_FRAME[2], loop = true });
					go.GetComponent<PackedSprite>().animations = list.ToArray();
				}
				else go.AddComponent(token);
			}
		}
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
}
