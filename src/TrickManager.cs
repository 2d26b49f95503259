/*
 * Builds every trick a character can perform from the clips on its animation component, hands them
 * to that character, and then answers picks during play: random juggles, passes, receives, balance
 * stalls, idles and gesture-driven hype tricks. Start looks up four manager objects and sets up
 * the human character. In the showdown, battle and tutorial modes it also sets up the opponent.
 * Each setup runs in the same order: idles, then tricks, then balance tricks. Start then maps
 * unlock levels to hype tricks and seeds availableHypetricks from the count LevelManager reports,
 * and LearnTrick extends that list later. The shared fields tricks, balanceTricks, idleAnimations
 * and idleBallAnimations are replaced on every setup run, so after Start they hold what the last
 * initialized character left.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class TrickManager : MonoBehaviour
{
	/// <summary>
	/// Set by name lookups in Start. Methods that reach characters through characterManager or
	/// gameManager, such as GetTrickByGesture, ChooseNextTrick and the Init methods, depend on
	/// Start having run first.
	/// </summary>
	private GameManager						gameManager;
	private GestureManager					gestManager;
	private ComboManager					comboManager;
	private CharacterManager				characterManager;
	
	/// <summary>
	/// Replaced by a fresh 39-slot array on each InitializeTricks call. After Start it holds the
	/// last initialized character's tricks, and gesture slots may be null where that character
	/// lacks the clip.
	/// </summary>
	public Trick[]							tricks;
	/// <summary>
	/// Seven stalls, rebuilt on each InitBalanceTricks call. Slot 4 may hold the same object as
	/// slot 3 when the neck clip is missing.
	/// </summary>
	public BalanceTrick[]					balanceTricks;
	
	/// <summary>
	/// Maps each TapCombo from comboManager.comboTricks to a special juggle. It is filled in
	/// InitBalanceTricks and read by GetSpecialByCombo through a scan of every entry rather than a
	/// keyed lookup.
	/// </summary>
	private Hashtable						juggleSpecials					= new Hashtable();
	/// <summary>
	/// Maps an unlock level (int key) to the human character's hype trick. Start fills ten entries,
	/// and learnedAllTricks compares against that count.
	/// </summary>
	private Hashtable						levelTricks						= new Hashtable();
	/// <summary>
	/// Hype tricks the player may be asked to perform. Start seeds the list, LearnTrick grows it,
	/// and GetRandomGestureTrick and CanExecuteTrick read it. Entries are GestureTrick objects, and
	/// the casts on every read depend on that.
	/// </summary>
	private ArrayList						availableHypetricks				= new ArrayList();
	
	// the tricks
	// beginning of the game
	private Trick							juggle_head						= null;
	private Trick							juggle_foot_L					= null;
	private Trick							juggle_knee_L					= null;
	private Trick							juggle_shoulder_L				= null;
	private Trick							juggle_foot_R					= null;
	private Trick							juggle_knee_R					= null;
	private Trick							juggle_shoulder_R				= null;
	// the specials
	private Trick							juggle_htw						= null;
	private Trick							juggle_htw_inside				= null;
	private Trick							juggle_atw						= null;
	private Trick							juggle_atw_inside				= null;
	private Trick							juggle_atw_mirror				= null;
	private Trick							juggle_crossover_normal			= null;
	private Trick							juggle_crossover_reverse		= null;
	private Trick							juggle_knee_crossover			= null;
	private Trick							juggle_reverse_toe_bounce		= null;
	// the initial lift
	private Trick							lift_ball						= null;
	// beginning of the game
	private Trick							pass01							= null;
	private Trick							pass02							= null;
	private Trick							pass03							= null;
	private Trick							pass_donkey						= null;
	// end of the game
	private Trick							recive01						= null;
	private Trick							recive02						= null;
	private Trick							recive03						= null;
	private Trick							recive_donkey					= null;

	// Hype tricks player 1
	// upper body tricks
	private GestureTrick					seans_upper_trick				= null;
	private GestureTrick					sit_crossdown					= null;
	
	// lower body tricks
	private GestureTrick					the_bouncer						= null;
	private GestureTrick					half_new_trend					= null;
	
	// Hype tricks player 2
	// lower body tricks
	private GestureTrick					head_bobber						= null;
	private GestureTrick					power_stall						= null;
	
	// Hype tricks player 3
	// lower body tricks
	private GestureTrick					donkey_kick						= null;
	private GestureTrick					orbital_360						= null;
	
	// Hype tricks player 4
	// lower body tricks
	private GestureTrick					rainbow							= null;
	private GestureTrick					the_matrix						= null;

	// Hype tricks player 5
	// lower body tricks
	private GestureTrick					high_roller						= null;
	private GestureTrick					around_the_universe				= null;
	
	// Hype tricks player 6
	// lower body tricks
	private GestureTrick					knee_fest						= null;
	private GestureTrick					air_jester						= null;
	
	// idle animations
	private AnimationState[]				idleAnimations					= null;
	private AnimationState[]				idleBallAnimations				= null;
	
	/// <summary>
	/// Starting point for the next SelectNextTrick call in ChooseNextTrick. Only that method
	/// assigns it.
	/// </summary>
	private Trick							currentTrick					= null;
	
	/// <summary>
	/// Empty. Unity constructs components itself, so all setup lives in Start.
	/// </summary>
	public TrickManager ()
	{
	}

	void Start(){
		// GameObject.Find returns null when no object has the name, and calling GetComponent on
		// that null throws. Each of these four objects, and LevelManager below, must therefore
		// exist in the scene.
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gestManager = GameObject.Find("GestureManager").GetComponent<GestureManager>();
		comboManager = GameObject.Find("ComboManager").GetComponent<ComboManager>();
		characterManager = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		
		// Child 0 of the character's prefab is the object that carries the animation component and
		// the locators hierarchy. The three calls run in this order because InitBalanceTricks
		// finds the special juggles by name through GetTrickByName, and InitializeTricks is what
		// adds them.
		InitializeIdles(characterManager.GetCharacterByName(gameManager.humanPlayerName).playerPrefab.transform.GetChild(0).gameObject);
		InitializeTricks(characterManager.GetCharacterByName(gameManager.humanPlayerName).playerPrefab.transform.GetChild(0).gameObject);
		InitBalanceTricks(characterManager.GetCharacterByName(gameManager.humanPlayerName).playerPrefab.transform.GetChild(0).gameObject);
		
		// Each key is the unlock level at which a hype trick becomes available: half_new_trend
		// from level 1 up to power_stall from level 20. Hashtable.Add throws on a repeated key, so
		// each level carries exactly one trick. These lookups come after InitializeTricks, so the
		// human character already holds its gesture tricks.
		levelTricks.Add(1, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("half_new_trend"));
		levelTricks.Add(4, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("the_bouncer"));
		levelTricks.Add(5, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("rainbow"));
		levelTricks.Add(8, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("the_matrix"));
		levelTricks.Add(10, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("seans_upper_trick"));
		levelTricks.Add(12, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("sit_crossdown"));
		levelTricks.Add(14, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("donkey_kick"));
		levelTricks.Add(16, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("orbital_360"));
		levelTricks.Add(18, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("head_bobber"));
		levelTricks.Add(20, characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("power_stall"));
	
		// In these three modes the opponent gets the same three setup calls. It runs after the
		// human, so the shared idle arrays, tricks and balanceTricks end up holding the opponent's
		// values.
		if ((gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) ||
		    (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE) ||
			(gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL)){	
			InitializeIdles(characterManager.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).gameObject);
			InitializeTricks(characterManager.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).gameObject);
			InitBalanceTricks(characterManager.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).gameObject);
		}
		
		int unlockedLevels = 0;
		LevelManager levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		unlockedLevels = levelManager.GetNumberUnlockedLevels();
		
		// With no unlocked level the player still starts with half_new_trend. Otherwise each entry
		// whose key is at or below the count is added. For example, 9 unlocked levels admit keys
		// 1, 4, 5 and 8, giving half_new_trend, the_bouncer, rainbow and the_matrix.
		if (unlockedLevels == 0){
			availableHypetricks.Add(characterManager.GetCharacterByName(gameManager.humanPlayerName).GetTrickByName("half_new_trend"));
		}else{
			// A Hashtable has no defined enumeration order, so the tricks enter
			// availableHypetricks in that order rather than by level.
			foreach (DictionaryEntry l in levelTricks)
			{
				int levelUnlock = (int)l.Key;	
				// A trick the human character lacks is null in the table and is not added.
				if (unlockedLevels >= levelUnlock && l.Value != null){
					GestureTrick t = (GestureTrick)l.Value;
					availableHypetricks.Add(t);
					Debug.Log("added trick " + t.getClipName());
				}
			}
		}
	}
	
	/// <summary>
	/// Makes two passes over caller.tricks. The first counts the tricks tagged E_TT_RECEIVE so the
	/// array can be sized exactly, and the second copies them in list order. A caller with no
	/// receive tricks gets an empty array, not null.
	/// </summary>
	public Trick[] GetReceiveTricks(Character caller){
		int maxTricks = 0;
		
		foreach (Trick t in caller.tricks)
		{
			if (t.HasTrickType(ETRICKTYPE.E_TT_RECEIVE)){
				maxTricks++;
			}
		}
		
		Trick[] ReceiveTricks = new Trick[maxTricks];
		
		int k = 0;
		foreach (Trick t in caller.tricks)
		{
			if (t.HasTrickType(ETRICKTYPE.E_TT_RECEIVE))
			{
				ReceiveTricks[k] = t;
				k++;
			}
		}
		
		return ReceiveTricks;
	}
	
	/// <summary>
	/// True once the player holds as many hype tricks as levelTricks lists, which is ten after
	/// Start. Only the counts are compared; it does not check which tricks are held.
	/// </summary>
	public bool learnedAllTricks(){
		return availableHypetricks.Count == levelTricks.Count;
	}
	
	/// <summary>
	/// Draws uniformly from availableHypetricks. When more than one trick is held, it redraws until
	/// the gesture differs from previous, so the same gesture is not asked for twice in a row. With
	/// exactly one trick, that trick is returned even if it matches previous. With none, reading
	/// index 0 of the empty list throws.
	/// </summary>
	public Gesture GetRandomGestureTrick(Gesture previous){
		
		GestureTrick t = (GestureTrick)(availableHypetricks[UnityEngine.Random.Range(0, availableHypetricks.Count)]);
		if (availableHypetricks.Count > 1){
			while (t.GetGesture() == previous){
				t = (GestureTrick)(availableHypetricks[UnityEngine.Random.Range(0, availableHypetricks.Count)]);
			}
		}
		return t.GetGesture();
	}
	
	/// <summary>
	/// Appends with no duplicate check. The list then feeds both GetRandomGestureTrick and
	/// CanExecuteTrick.
	/// </summary>
	public void LearnTrick(GestureTrick g){
		availableHypetricks.Add(g);
	}
	
	/// <summary>
	/// Resolves g through GetTrickByGesture and then reports whether that exact object, by
	/// reference, is in availableHypetricks. The cast holds because SelectRandomHypeTrick only
	/// returns objects whose exact type is GestureTrick.
	/// </summary>
	public bool CanExecuteTrick(Gesture g){
		GestureTrick gt = (GestureTrick)GetTrickByGesture(g);
		foreach (GestureTrick t in availableHypetricks)
		{
			if (gt == t){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The result comes from SelectRandomHypeTrick on the human character, so it is a random
	/// gesture trick from that character's list. The argument g plays no part in the choice.
	/// </summary>
	public Trick GetTrickByGesture(Gesture g){
		return SelectRandomHypeTrick(characterManager.GetCharacterByName(gameManager.humanPlayerName));
	}
	
	/// <summary>
	/// With less than 0.6 seconds to the chosen beat, it skips chaining and returns a quick juggle.
	/// Range(1, 4) gives 1, 2 or 3, which are juggle_head, juggle_shoulder_R and juggle_shoulder_L
	/// in the human character's list, in the order InitializeTricks builds. That result is not
	/// stored in currentTrick.
	/// </summary>
	public Trick ChooseNextTrick(float timeToSelectedBeat)
	{
		if ( timeToSelectedBeat < 0.6f)
		{
			
			return characterManager.GetCharacterByName(gameManager.humanPlayerName).tricks[UnityEngine.Random.Range(1, 4)];
		}
		// At 0.6 s or more, the previous trick decides the next one through its own
		// SelectNextTrick, and the result becomes the base for the following call.
		currentTrick = currentTrick.SelectNextTrick(timeToSelectedBeat);
		
		return currentTrick;
	}

	/// <summary>
	/// Checks the current character from gameManager, not the caller passed to SelectRandomTrick,
	/// for any trick that carries trickType. The result decides whether the search loop there may
	/// start at all.
	/// </summary>
	private bool TrickTypeExistsInCollection(ETRICKTYPE trickType)
	{
		foreach (Trick t in gameManager.GetCurrentCharacter().tricks)
		{
			if (t.HasTrickType(trickType))
			{
				return true;	
			}
		}
		return false;
	}
	
	void Update(){
	}

	/// <summary>
	/// Walks every entry and keeps the last one whose key == combo, returning null when none
	/// matches. There is no early exit, so the whole table is read on each call.
	/// </summary>
	public Trick GetSpecialByCombo(TapCombo combo)
	{
		Trick t = null;
		foreach (DictionaryEntry j in juggleSpecials)
		{
			TapCombo c = (TapCombo)j.Key;
			if (c == combo)
			{
				t = (Trick)j.Value;	
			}
		}
		return t;
	}
	
	/// <summary>
	/// Filters caller.tricks to those carrying trickType1, narrows them to those also carrying
	/// trickType2, and picks one uniformly. For example, E_TT_JUGGLE with E_TT_SHORT leaves the two
	/// foot and two knee juggles built in InitializeTricks, each returned one time in four. An
	/// empty intersection makes the index throw.
	/// </summary>
	public Trick SelectRandomTrick( ETRICKTYPE trickType1, ETRICKTYPE trickType2, Character caller){		
		ArrayList arr1 = new ArrayList();

		foreach (Trick t in caller.tricks)
		{
			if (t.HasTrickType(trickType1))
			{
				arr1.Add(t);
			}
		}
		
		ArrayList arr2 = new ArrayList();
		
		foreach (Trick t in arr1)
		{
			if (t.HasTrickType(trickType2))
			{
				arr2.Add(t);
			}
		}
		
		return (Trick)(arr2[UnityEngine.Random.Range(0, arr2.Count)]);
	}
	
	/// <summary>
	/// Collects only the objects whose exact type is BalanceTrick, so subclasses are skipped, then
	/// draws at random until the draw carries trickType. Of the stalls InitBalanceTricks builds,
	/// E_TT_UPPERBODY matches the neck and head stalls, or only the head stall when slot 4 reuses
	/// the left-foot stall.
	/// </summary>
	public BalanceTrick SelectBalanceTrick( ETRICKTYPE trickType, Character caller){		
		ArrayList arr1 = new ArrayList();

		foreach (Trick t in caller.tricks)
		{
			if (t.GetType() == typeof(BalanceTrick))
			{
				arr1.Add(t);
			}
		}
		
		BalanceTrick b = (BalanceTrick)arr1[UnityEngine.Random.Range(0, arr1.Count)];
		while(!b.HasTrickType(trickType))
		{
			b = (BalanceTrick)arr1[UnityEngine.Random.Range(0, arr1.Count)];
		}
		
		return b;
	}
	
	/// <summary>
	/// Builds the same two-type pool as the overload above, but a non-null prev can override it.
	/// After a trick tagged E_TT_START the answer is caller.tricks[5], and after a trick whose
	/// exact type is GestureTrick it is caller.tricks[4]. Of the tricks built in InitializeTricks,
	/// only lift_ball carries E_TT_START. In the tricks array that method fills, slot 4 is
	/// juggle_foot_R and slot 5 is juggle_knee_L.
	/// </summary>
	public Trick SelectRandomTrick(ETRICKTYPE trickType1, ETRICKTYPE trickType2, Trick prev, Character caller){		
		ArrayList arr1 = new ArrayList();

		foreach (Trick t in caller.tricks)
		{
			if (t.HasTrickType(trickType1))
			{
				arr1.Add(t);
			}
		}
		
		ArrayList arr2 = new ArrayList();
		
		foreach (Trick t in arr1)
		{
			if (t.HasTrickType(trickType2))
			{
				arr2.Add(t);
			}
		}
		
		
		// The pool is built before these fixed picks are checked. An empty pool therefore throws
		// only when prev is null or matches neither case.
		if (prev != null){
			if (prev.HasTrickType(ETRICKTYPE.E_TT_START)){
				return caller.tricks[5];
			}else if (prev.GetType() == typeof(GestureTrick)){
				return caller.tricks[4];
			}
		}
		
		return (Trick)(arr2[UnityEngine.Random.Range(0, arr2.Count)]);
	}
	
	/// <summary>
	/// Collects the tricks whose exact type is GestureTrick and returns one uniformly. Availability
	/// in availableHypetricks is not consulted, and a character with no gesture tricks makes the
	/// index throw.
	/// </summary>
	public Trick SelectRandomHypeTrick(Character caller){		
		ArrayList arr1 = new ArrayList();
		
		foreach (Trick t in caller.tricks)
		{
			if (t.GetType() == typeof(GestureTrick))
			{
				arr1.Add(t);
			}
		}
	
		return (Trick)(arr1[UnityEngine.Random.Range(0, arr1.Count)]);
	}
	
	/// <summary>
	/// Linear search by clip name that returns the first match. When nothing matches it throws a
	/// plain Exception naming the clip, so callers must pass a name the character actually holds.
	/// </summary>
	public Trick SelectTrickByName( string name, Character caller){		
		foreach (Trick t in caller.tricks)
		{
			if (t.getClipName() == name){
				return t;
			}
		}
		
		throw new Exception("couldnt find trick " + name);
	}
	
	/// <summary>
	/// Uses the same prev rules as the four-argument overload, then falls back to a random search
	/// over the caller's whole list instead of a filtered pool.
	/// </summary>
	public Trick SelectRandomTrick(ETRICKTYPE trickType, Trick prev, Character caller){		
		
		if (prev != null){
			if (prev.HasTrickType(ETRICKTYPE.E_TT_START))
			{
				return caller.tricks[5];
			}else if (prev.GetType() == typeof(GestureTrick))
			{
				return caller.tricks[4];
			}
		}
		
		// Range(0, Length - 1) draws from every slot except the last. With 10 tricks, indices 0 to
		// 8 can come up.
		Trick t = caller.tricks[UnityEngine.Random.Range(0, caller.tricks.Length - 1)];
		// The existence check runs against the current character, and when it finds nothing the
		// method throws instead of entering the loop.
		if (TrickTypeExistsInCollection(trickType))
		{
			// Redraws while the draw lacks trickType and its clip exists on the caller's animation
			// component. The loop therefore stops at the first draw that either carries the type
			// or has no clip under its name.
			while (!t.HasTrickType(trickType) && 
			       caller.playerPrefab.transform.GetChild(0).gameObject.animation[t.getClipName()] != null){
				t = caller.tricks[UnityEngine.Random.Range(0, caller.tricks.Length - 1)];
			}		

		}else
		{
			throw new Exception ("Trick type does not exist in collection ! Looking for " + trickType);
		}
		
		return t;
	}
	
	/// <summary>
	/// Range(0, Length) with three slots gives index 0, 1 or 2. A null slot, as left for the
	/// opponent, falls back to idle1.
	/// </summary>
	public AnimationState SelectRandomIdle()
	{
		AnimationState a = idleAnimations[UnityEngine.Random.Range(0, idleAnimations.Length)];
		if (a == null){
			a = idleAnimations[0];
		}
		return a;
	}
	
	/// <summary>
	/// InitializeIdles builds this array with a single slot, so the call is Range(0, 0), which
	/// yields 0. The result is always idle_foot_on_ball of the last initialized character.
	/// </summary>
	public AnimationState SelectRandomIdleBall()
	{
		return idleBallAnimations[UnityEngine.Random.Range(0, idleBallAnimations.Length - 1)];
	}

	/// <summary>
	/// Rebuilds both idle arrays for player. Each call discards the arrays from the previous call.
	/// </summary>
	private void InitializeIdles(GameObject player){

		idleAnimations = new AnimationState[3];
		idleAnimations[0] = player.animation["idle1"];
		// The human character is recognised by comparing player.name with the name of child 0 of
		// its prefab. Any other player leaves slots 1 and 2 null.
		if (player.name == characterManager.GetCharacterByName(gameManager.humanPlayerName).playerPrefab.transform.GetChild(0).gameObject.name){
			idleAnimations[1] = player.animation["idle2"];
			idleAnimations[2] = player.animation["idle04"];
		}
		
		idleBallAnimations = new AnimationState[1];
		idleBallAnimations[0] = player.animation["idle_foot_on_ball"];
	}
	
	/// <summary>
	/// Builds one Trick per clip for player and fills the 39-slot tricks array in a fixed order.
	/// The character named by player's parent then gets every non-null trick that
	/// CanBeExecutedByPlayer allows for its type, followed by SetLocators. Juggles, passes and
	/// receives are built unconditionally; each gesture trick is built only if its clip exists on
	/// player.animation.
	/// </summary>
	private void InitializeTricks(GameObject player){

		tricks = new Trick[39];
		
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		 
		// The cast shows Trick derives from ScriptableObject, and Unity expects such objects to
		// come from CreateInstance rather than a constructor. Instantiate then receives the clip
		// name, two float values, the clip, a difficulty and a second clip.
		lift_ball = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		lift_ball.Instantiate("lift_ball", 0.1f, 0.8f, player.animation["lift_ball"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["juggle_to_idle"]);
		// E_TT_START marks the opening lift. The SelectRandomTrick overloads that take prev answer
		// it by returning slot 5.
		lift_ball.AddTrickType(ETRICKTYPE.E_TT_START);
		lift_ball.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_head = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_head.Instantiate("juggle_head", 0.6f, 0.6f, player.animation["juggle_head"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		juggle_head.AddTrickType(ETRICKTYPE.E_TT_JUGGLE);
		juggle_head.AddTrickType(ETRICKTYPE.E_TT_UPPERBODY);
		juggle_head.AddTrickType(ETRICKTYPE.E_TT_LEFTSIDE);
		juggle_head.AddTrickType(ETRICKTYPE.E_TT_RIGHTSIDE);
		juggle_head.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_foot_L = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_foot_L.Instantiate("juggle_foot_L", 0.32f, 0.32f, player.animation["juggle_foot_L"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		juggle_foot_L.AddTrickType(ETRICKTYPE.E_TT_JUGGLE);
		juggle_foot_L.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_foot_L.AddTrickType(ETRICKTYPE.E_TT_LEFTSIDE);
		juggle_foot_L.AddTrickType(ETRICKTYPE.E_TT_SHORT);
		juggle_foot_L.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_knee_L = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_knee_L.Instantiate("juggle_knee_L", 0.48f, 0.48f, player.animation["juggle_knee_L"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		juggle_knee_L.AddTrickType(ETRICKTYPE.E_TT_JUGGLE);
		juggle_knee_L.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_knee_L.AddTrickType(ETRICKTYPE.E_TT_LEFTSIDE);
		juggle_knee_L.AddTrickType(ETRICKTYPE.E_TT_SHORT);
		juggle_knee_L.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_shoulder_L = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_shoulder_L.Instantiate("juggle_shoulder_L", 0.88f, 0.88f, player.animation["juggle_shoulder_L"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		juggle_shoulder_L.AddTrickType(ETRICKTYPE.E_TT_JUGGLE);
		juggle_shoulder_L.AddTrickType(ETRICKTYPE.E_TT_UPPERBODY);
		juggle_shoulder_L.AddTrickType(ETRICKTYPE.E_TT_LEFTSIDE);
		juggle_shoulder_L.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_foot_R = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_foot_R.Instantiate("juggle_foot_R", 0.4f, 0.4f, player.animation["juggle_foot_R"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		juggle_foot_R.AddTrickType(ETRICKTYPE.E_TT_JUGGLE);
		juggle_foot_R.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_foot_R.AddTrickType(ETRICKTYPE.E_TT_RIGHTSIDE);
		juggle_foot_R.AddTrickType(ETRICKTYPE.E_TT_SHORT);
		juggle_foot_R.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_knee_R = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_knee_R.Instantiate("juggle_knee_R", 0.48f, 0.48f, player.animation["juggle_knee_R"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		juggle_knee_R.AddTrickType(ETRICKTYPE.E_TT_JUGGLE);
		juggle_knee_R.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_knee_R.AddTrickType(ETRICKTYPE.E_TT_RIGHTSIDE);
		juggle_knee_R.AddTrickType(ETRICKTYPE.E_TT_SHORT);
		juggle_knee_R.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_shoulder_R = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_shoulder_R.Instantiate("juggle_shoulder_R", 0.88f, 0.88f, player.animation["juggle_shoulder_R"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		juggle_shoulder_R.AddTrickType(ETRICKTYPE.E_TT_JUGGLE);
		juggle_shoulder_R.AddTrickType(ETRICKTYPE.E_TT_UPPERBODY);
		juggle_shoulder_R.AddTrickType(ETRICKTYPE.E_TT_RIGHTSIDE);
		juggle_shoulder_R.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_htw = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		// Special juggles are tagged E_TT_SPECIAL_JUGGLE and not E_TT_JUGGLE, so picks by
		// E_TT_JUGGLE never return them. They are reached through juggleSpecials by TapCombo. Only
		// these and the gesture tricks pass the extra trailing number to Instantiate.
		juggle_htw.Instantiate("juggle_htw", 0.24f, 1.04f, player.animation["juggle_htw"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 150.0f);
		juggle_htw.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_htw.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_htw.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_htw_inside = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_htw_inside.Instantiate("juggle_htw_inside", 0.24f, 1.04f, player.animation["juggle_htw_inside"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 175.0f);
		juggle_htw_inside.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_htw_inside.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_htw_inside.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_atw = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_atw.Instantiate("juggle_atw", 0.32f, 1.52f, player.animation["juggle_atw"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 150.0f);
		juggle_atw.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_atw.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_atw.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_atw_inside = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_atw_inside.Instantiate("juggle_atw_inside", 0.32f, 1.6f, player.animation["juggle_atw_inside"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 175.0f);
		juggle_atw_inside.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_atw_inside.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_atw_inside.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_atw_mirror = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_atw_mirror.Instantiate("juggle_atw_mirror", 0.28f, 1.52f, player.animation["juggle_atw_mirror"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 200.0f);
		juggle_atw_mirror.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_atw_mirror.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_atw_mirror.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_crossover_normal = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_crossover_normal.Instantiate("juggle_crossover_normal", 0.2f, 1.96f, player.animation["juggle_crossover_normal"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 150.0f);
		juggle_crossover_normal.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_crossover_normal.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_crossover_normal.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_crossover_reverse= (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_crossover_reverse.Instantiate("juggle_crossover_reverse", 0.28f, 1.48f, player.animation["juggle_crossover_reverse"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 175.0f);
		juggle_crossover_reverse.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_crossover_reverse.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_crossover_reverse.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_knee_crossover= (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_knee_crossover.Instantiate("juggle_knee_crossover", 0.2f, 1.96f, player.animation["juggle_knee_crossover"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 200.0f);
		juggle_knee_crossover.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_knee_crossover.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_knee_crossover.AddPlayer(EPLAYER.E_P_ALL);
		
		juggle_reverse_toe_bounce = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		juggle_reverse_toe_bounce.Instantiate("juggle_reverse_toe_bounce", 0.16f, 1.44f, player.animation["juggle_reverse_toe_bounce"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"], 200.0f);
		juggle_reverse_toe_bounce.AddTrickType(ETRICKTYPE.E_TT_SPECIAL_JUGGLE);
		juggle_reverse_toe_bounce.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		juggle_reverse_toe_bounce.AddPlayer(EPLAYER.E_P_ALL);
		
		pass01 = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		pass01.Instantiate("pass01", 0.6f, 0.6f, player.animation["pass01"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		pass01.AddTrickType(ETRICKTYPE.E_TT_PASS);
		pass01.AddTrickType(ETRICKTYPE.E_TT_FINISH);
		pass01.AddPlayer(EPLAYER.E_P_ALL);
		
		pass02 = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		pass02.Instantiate("pass02", 0.76f, 0.76f, player.animation["pass02"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		pass02.AddTrickType(ETRICKTYPE.E_TT_PASS);
		pass02.AddTrickType(ETRICKTYPE.E_TT_FINISH);
		pass02.AddPlayer(EPLAYER.E_P_ALL);
		
		pass03= (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		pass03.Instantiate("pass03", 0.36f, 0.36f, player.animation["pass03"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		pass03.AddTrickType(ETRICKTYPE.E_TT_PASS);
		pass03.AddTrickType(ETRICKTYPE.E_TT_FINISH);
		pass03.AddPlayer(EPLAYER.E_P_ALL);
		
		pass_donkey = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		// The opponent, recognised by its parent object's name, gets the _R donkey clip and
		// everyone else gets the _L one. The suffix stays in the clip name, so a lookup by name
		// must use the matching variant.
		if (player.transform.parent.name == gameManager.opponentName){
			pass_donkey.Instantiate("pass_donkey_R", 0.24f, 2.72f, player.animation["pass_donkey_R"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		}else{
			pass_donkey.Instantiate("pass_donkey_L", 0.28f, 2.72f, player.animation["pass_donkey_L"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		}
		// Unlike pass01 to pass03, the donkey pass carries no E_TT_FINISH tag, so a pick by
		// E_TT_PASS and E_TT_FINISH never returns it.
		pass_donkey.AddTrickType(ETRICKTYPE.E_TT_PASS);
		pass_donkey.AddPlayer(EPLAYER.E_P_ALL);
		
		recive01 = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		recive01.Instantiate("recive01", 0.6f, 3.16f, player.animation["recive01"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		// Receive tricks carry only E_TT_RECEIVE, which is the tag GetReceiveTricks collects.
		recive01.AddTrickType(ETRICKTYPE.E_TT_RECEIVE);
		recive01.AddPlayer(EPLAYER.E_P_ALL);
		
		recive02 = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		recive02.Instantiate("recive02", 0.84f, 2.4f, player.animation["recive02"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		recive02.AddTrickType(ETRICKTYPE.E_TT_RECEIVE);
		recive02.AddPlayer(EPLAYER.E_P_ALL);

		recive03= (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		recive03.Instantiate("recive03", 0.68f, 1.68f, player.animation["recive03"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		recive03.AddTrickType(ETRICKTYPE.E_TT_RECEIVE);
		recive03.AddPlayer(EPLAYER.E_P_ALL);
		
		recive_donkey = (Trick)ScriptableObject.CreateInstance(typeof(Trick));
		if (player.transform.parent.name == gameManager.opponentName){
			recive_donkey.Instantiate("recive_donkey_R", 0.96f, 3.08f, player.animation["recive_donkey_R"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		}else{
			recive_donkey.Instantiate("recive_donkey_L", 0.92f, 3.12f, player.animation["recive_donkey_L"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["idle2"]);
		}
		recive_donkey.AddTrickType(ETRICKTYPE.E_TT_RECEIVE);
		recive_donkey.AddPlayer(EPLAYER.E_P_ALL);

		// Every gesture block follows one pattern. It builds a GestureTrick with its own fail clip
		// and an entry of gestManager.gestures, binds the locator found under player/locators by
		// the trick's clip name, restricts the trick to one character with AddPlayer, and attaches
		// three events to the fail clip. When the clip is missing, the field is set to null, so
		// its tricks slot stays empty and the character does not get the trick.
		if (player.animation["seans_upper_trick"] != null){
			seans_upper_trick = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			seans_upper_trick.Instantiate("seans_upper_trick", 0.24f, 5.16f, player.animation["seans_upper_trick"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["seans_upper_trick_fail"], gestManager.gestures[0], 463.0f);	
			seans_upper_trick.AddTrickType(ETRICKTYPE.E_TT_UPPERBODY);
			seans_upper_trick.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			seans_upper_trick.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + seans_upper_trick.getClipName()));
			seans_upper_trick.AddPlayer(EPLAYER.E_P_BAKEMONO);
			seans_upper_trick.SetName("Sean's Upper Trick");
			
			// An animation event calls the named method on components of the object playing the
			// clip. Kick fires a fixed number of seconds into the fail clip and carries the trick
			// itself as its object parameter.
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 3.0f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = seans_upper_trick;
			seans_upper_trick.GetFailClip().clip.AddEvent(kickevent);
			
			// Receive fires at the trick's own receive time and carries the locator found under
			// the fail clip's name. GameObject.Find yields null when that path is missing.
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = seans_upper_trick.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + seans_upper_trick.GetFailClip().clip.name);
			seans_upper_trick.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			// ExecuteFailIdle fires 0.1 s before the fail clip ends. For a fail clip 3.5 s long,
			// that is at 3.4 s.
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = seans_upper_trick.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			seans_upper_trick.GetFailClip().clip.AddEvent(hblendevent);			
		}else{
			seans_upper_trick=null;
		}
		
		// Same pattern as above. Gesture index 1 is used here and again by high_roller,
		// around_the_universe, knee_fest and air_jester.
		if (player.animation["sit_crossdown"] != null){
			sit_crossdown = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			sit_crossdown.Instantiate("sit_crossdown", 1.24f, 8.64f, player.animation["sit_crossdown"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["sit_crossdown_fail"], gestManager.gestures[1], 747.0f);
			sit_crossdown.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			sit_crossdown.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + sit_crossdown.getClipName()));
			sit_crossdown.AddPlayer(EPLAYER.E_P_BAKEMONO);
			sit_crossdown.SetName("Sit Crossdown");
			
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 2.04f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = sit_crossdown;
			sit_crossdown.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = sit_crossdown.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + sit_crossdown.GetFailClip().clip.name);
			sit_crossdown.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = sit_crossdown.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			sit_crossdown.GetFailClip().clip.AddEvent(hblendevent);
		}else{
			sit_crossdown = null;
		}
	
		// the_bouncer and half_new_trend are limited to E_P_LADY_DYE. As with each gesture block,
		// only a character whose type CanBeExecutedByPlayer accepts is given the trick.
		if (player.animation["the_bouncer"] != null){
			the_bouncer = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			the_bouncer.Instantiate("the_bouncer", 0f, 3.76f, player.animation["the_bouncer"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["the_bouncer_fail"], gestManager.gestures[2], 350.0f);
			the_bouncer.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			the_bouncer.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + the_bouncer.getClipName()));	
			the_bouncer.AddPlayer(EPLAYER.E_P_LADY_DYE);
			the_bouncer.SetName("The Bouncer");
			
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 2.12f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = the_bouncer;
			the_bouncer.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = the_bouncer.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + the_bouncer.GetFailClip().clip.name);
			the_bouncer.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = the_bouncer.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			the_bouncer.GetFailClip().clip.AddEvent(hblendevent);
		}else{
			the_bouncer = null;
		}
		
		if (player.animation["half_new_trend"] != null){
			half_new_trend = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			half_new_trend.Instantiate("half_new_trend", 0f, 3.92f, player.animation["half_new_trend"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["half_new_trend_fail"], gestManager.gestures[3], 347.0f);
			half_new_trend.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			half_new_trend.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + half_new_trend.getClipName()));	
			half_new_trend.AddPlayer(EPLAYER.E_P_LADY_DYE);
			half_new_trend.SetName("Half New Trend");
			
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 2.96f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = half_new_trend;
			half_new_trend.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = half_new_trend.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + half_new_trend.GetFailClip().clip.name);
			half_new_trend.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = half_new_trend.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			half_new_trend.GetFailClip().clip.AddEvent(hblendevent);
		}else{
			half_new_trend = null;
		}		
		
		if (player.animation["head_bobber"] != null){
			
			head_bobber = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			// head_bobber and power_stall are limited to E_P_SONNY. Their Kick events fire at 4.2
			// s and 3.48 s into their fail clips.
			head_bobber.Instantiate("head_bobber", 1.36f, 8.12f, player.animation["head_bobber"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["head_bobber_fail"], gestManager.gestures[4], 703.0f);
			head_bobber.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			head_bobber.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + head_bobber.getClipName()));
			head_bobber.AddPlayer(EPLAYER.E_P_SONNY);
			head_bobber.SetName("Head Bobber");
				
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 4.2f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = head_bobber;
			head_bobber.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = head_bobber.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + head_bobber.GetFailClip().clip.name);
			head_bobber.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = head_bobber.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			head_bobber.GetFailClip().clip.AddEvent(hblendevent);				
			
		}else{
			head_bobber = null;
		}		
		
		if (player.animation["power_stall"] != null){
			
			power_stall = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			power_stall.Instantiate("power_stall", 0f, 13.96f, player.animation["power_stall"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["power_stall_fail"], gestManager.gestures[5], 1193.0f);
			power_stall.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			power_stall.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + power_stall.getClipName()));
			power_stall.AddPlayer(EPLAYER.E_P_SONNY);
			power_stall.SetName("Power Stall");
				
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 3.48f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = power_stall;
			power_stall.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = power_stall.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + power_stall.GetFailClip().clip.name);
			power_stall.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = power_stall.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			power_stall.GetFailClip().clip.AddEvent(hblendevent);				
			
		}else{
			power_stall = null;
		}	
			
		if (player.animation["donkey_kick"] != null){
			
			donkey_kick = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			// donkey_kick and orbital_360 are limited to E_P_EL_LOBO. The Kick event of
			// orbital_360 fires early in its fail clip, at 0.32 s.
			donkey_kick.Instantiate("donkey_kick", 0f, 7.28f, player.animation["donkey_kick"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["donkey_kick_fail"], gestManager.gestures[6], 647.0f);
			donkey_kick.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			donkey_kick.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + donkey_kick.getClipName()));
			donkey_kick.AddPlayer(EPLAYER.E_P_EL_LOBO);
			donkey_kick.SetName("Donkey Kick");
				
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 5.16f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = donkey_kick;
			donkey_kick.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = donkey_kick.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + donkey_kick.GetFailClip().clip.name);
			donkey_kick.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = donkey_kick.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			donkey_kick.GetFailClip().clip.AddEvent(hblendevent);						
			
		}else{
			donkey_kick = null;
		}		
	
	
		if (player.animation["orbital_360"] != null){
			
			orbital_360 = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			orbital_360.Instantiate("orbital_360", 0f, 4.4f, player.animation["orbital_360"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["orbital_360_fail"], gestManager.gestures[7], 400.0f);
			orbital_360.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			orbital_360.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + orbital_360.getClipName()));
			orbital_360.AddPlayer(EPLAYER.E_P_EL_LOBO);
			orbital_360.SetName("Orbital 360");
				
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 0.32f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = orbital_360;
			orbital_360.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = orbital_360.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + orbital_360.GetFailClip().clip.name);
			orbital_360.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = orbital_360.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			orbital_360.GetFailClip().clip.AddEvent(hblendevent);							
		}else{
			orbital_360 = null;
		}			
		
		if (player.animation["rainbow"] != null){
			
			rainbow = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			// rainbow and the_matrix are limited to E_P_CATIO_GUILLORY and use gesture indices 8
			// and 9, the highest index read here.
			rainbow.Instantiate("rainbow", 0f, 3.6f, player.animation["rainbow"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["rainbow_fail"], gestManager.gestures[8], 327.0f);
			rainbow.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			rainbow.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + rainbow.getClipName()));
			rainbow.AddPlayer(EPLAYER.E_P_CATIO_GUILLORY);
			rainbow.SetName("Rainbow");
				
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 2.40f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = rainbow;
			rainbow.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = rainbow.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + rainbow.GetFailClip().clip.name);
			rainbow.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = rainbow.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			rainbow.GetFailClip().clip.AddEvent(hblendevent);							
			
		}else{
			rainbow = null;
		}		
		
		if (player.animation["the_matrix"] != null){
			
			the_matrix = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			the_matrix.Instantiate("the_matrix", 0f, 7.92f, player.animation["the_matrix"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["the_matrix_fail"], gestManager.gestures[9], 700.0f);
			the_matrix.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			the_matrix.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + the_matrix.getClipName()));
			the_matrix.AddPlayer(EPLAYER.E_P_CATIO_GUILLORY);
			the_matrix.SetName("The Matrix");
			
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 7.40f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = the_matrix;
			the_matrix.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = the_matrix.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + the_matrix.GetFailClip().clip.name);
			the_matrix.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = the_matrix.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			the_matrix.GetFailClip().clip.AddEvent(hblendevent);						
			
		}else{
			the_matrix = null;
		}			
		
		// From here on the blocks have no else branch. When player lacks the clip, the field keeps
		// whatever an earlier InitializeTricks call stored, and that object goes into tricks for
		// this player too. The AddPlayer restriction then decides whether the character receives
		// it.
		if (player.animation["high_roller"] != null){
			
			high_roller = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			high_roller.Instantiate("high_roller", 0f, 9.36f, player.animation["high_roller"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["high_roller_fail"], gestManager.gestures[1], 700.0f);
			high_roller.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			high_roller.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + high_roller.getClipName()));
			high_roller.AddPlayer(EPLAYER.E_P_JUNIOR);
			high_roller.SetName("High Roller");
						
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 3.70f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = high_roller;
			high_roller.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = high_roller.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + high_roller.GetFailClip().clip.name);
			high_roller.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = high_roller.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			high_roller.GetFailClip().clip.AddEvent(hblendevent);	
		}	
		if (player.animation["around_the_universe"] != null){
			
			around_the_universe = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			around_the_universe.Instantiate("around_the_universe", 0f, 3.12f, player.animation["around_the_universe"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["around_the_universe_fail"], gestManager.gestures[1], 900.0f);
			around_the_universe.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			around_the_universe.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + around_the_universe.getClipName()));
			around_the_universe.AddPlayer(EPLAYER.E_P_JUNIOR);
			around_the_universe.SetName("Around The Universe");
						
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 3.04f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = around_the_universe;
			around_the_universe.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = around_the_universe.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + around_the_universe.GetFailClip().clip.name);
			around_the_universe.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = around_the_universe.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			around_the_universe.GetFailClip().clip.AddEvent(hblendevent);		
		}		

		
		if (player.animation["knee_fest"] != null){
			
			knee_fest = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			knee_fest.Instantiate("knee_fest", 0f, 5.04f, player.animation["knee_fest"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["knee_fest_fail"], gestManager.gestures[1], 725.0f);
			knee_fest.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			knee_fest.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + knee_fest.getClipName()));
			knee_fest.AddPlayer(EPLAYER.E_P_FROMAGGIO);
			knee_fest.SetName("Knee Fest");
						
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 3.20f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = knee_fest;
			knee_fest.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = knee_fest.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + knee_fest.GetFailClip().clip.name);
			knee_fest.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = knee_fest.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			knee_fest.GetFailClip().clip.AddEvent(hblendevent);		
		}
		
		if (player.animation["air_jester"] != null){
			
			air_jester = (GestureTrick)ScriptableObject.CreateInstance(typeof(GestureTrick));
			air_jester.Instantiate("air_jester", 0f, 3.09f, player.animation["air_jester"], EDIFFICULTYLEVEL.E_DL_EASY, player.animation["air_jester_fail"], gestManager.gestures[1], 875.0f);
			air_jester.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
			air_jester.SetReceiveLocator(GameObject.Find(player.name + "/locators/" + air_jester.getClipName()));
			air_jester.AddPlayer(EPLAYER.E_P_FROMAGGIO);
			air_jester.SetName("Air Jester");
						
			AnimationEvent kickevent = new AnimationEvent();
			kickevent.time = 3.04f;
			kickevent.functionName = "Kick";		
			kickevent.objectReferenceParameter = air_jester;
			air_jester.GetFailClip().clip.AddEvent(kickevent);
			
			AnimationEvent ReceiveEvent = new AnimationEvent();
			ReceiveEvent.time = air_jester.GetReceiveTime();;
			ReceiveEvent.functionName = "Receive";		
			ReceiveEvent.objectReferenceParameter = GameObject.Find(player.name + "/locators/" + air_jester.GetFailClip().clip.name);
			air_jester.GetFailClip().clip.AddEvent(ReceiveEvent);
			
			AnimationEvent hblendevent = new AnimationEvent();
			hblendevent.time = air_jester.GetFailClip().length - 0.1f;
			hblendevent.functionName = "ExecuteFailIdle";		
			air_jester.GetFailClip().clip.AddEvent(hblendevent);		
		}
		
		// This fill order fixes the indices the selectors use: slot 0 is lift_ball, 1 to 3 the
		// head and shoulder juggles, 4 to 7 the foot and knee juggles, 8 to 11 the passes, 12 to
		// 15 the receives, 16 to 24 the specials and 25 to 38 the gesture tricks.
		tricks[0] = lift_ball;
		tricks[1] = juggle_head;
		tricks[2] = juggle_shoulder_R;
		tricks[3] = juggle_shoulder_L;
		tricks[4] = juggle_foot_R;
		tricks[5] = juggle_knee_L;
		tricks[6] = juggle_knee_R;
		tricks[7] = juggle_foot_L;
		tricks[8] = pass01;
		tricks[9] = pass02;
		tricks[10] = pass03;
		tricks[11] = pass_donkey;
		tricks[12] = recive01;
		tricks[13] = recive02;
		tricks[14] = recive03;
		tricks[15] = recive_donkey;
		tricks[16] = juggle_htw;
		tricks[17] = juggle_htw_inside;
		tricks[18] = juggle_atw;
		tricks[19] = juggle_atw_inside;
		tricks[20] = juggle_atw_mirror;
		tricks[21] = juggle_crossover_normal;
		tricks[22] = juggle_crossover_reverse;
		tricks[23] = juggle_knee_crossover;
		tricks[24] = juggle_reverse_toe_bounce;
		tricks[25] = seans_upper_trick;
		tricks[26] = sit_crossdown;
		tricks[27] = the_bouncer;
		tricks[28] = half_new_trend;
		tricks[29] = head_bobber;
		tricks[30] = power_stall;
		tricks[31] = donkey_kick;
		tricks[32] = orbital_360;
		tricks[33] = rainbow;
		tricks[34] = the_matrix;
		tricks[35] = high_roller;
		tricks[36] = around_the_universe;
		tricks[37] = knee_fest;
		tricks[38] = air_jester;
		
		// player is child 0 of a character prefab, so its parent's name is the name
		// CharacterManager knows the character by.
		Character character = characterManager.GetCharacterByName(player.transform.parent.gameObject.name);
		foreach (Trick t in tricks)
		{
			// Null slots come from gesture tricks whose clips this player lacks, and they are
			// skipped before the player check.
			if (t != null)
			{
				if (t.CanBeExecutedByPlayer(character.GetType()))
				{
					character.AddTrick(t);
				}
			}
		}
		// SetLocators runs after every trick from this method has been added. The stalls from
		// InitBalanceTricks are added later, after this call.
		character.SetLocators();
	}
	
	/// <summary>
	/// Builds seven stalls for player, each from a start, a loop, an end and two side-loop clips
	/// plus four numbers. It binds their locators, gives each stall to the character named by
	/// player's parent, and then refills juggleSpecials. The neck stall is the only optional one.
	/// </summary>
	public void InitBalanceTricks(GameObject player)
	{
		balanceTricks = new BalanceTrick[7];
		
		BalanceTrick stall = (BalanceTrick)ScriptableObject.CreateInstance(typeof(BalanceTrick));
		// The four trailing numbers go straight to BalanceTrick.Instantiate. The two knee stalls
		// share one set of values and the two foot stalls another.
		stall.Instantiate(player.animation["stall_R_knee_start"],
	                         player.animation["stall_R_knee_loop"],
	                         player.animation["stall_R_knee_end"],
	                         player.animation["stall_R_knee_loop_L"],
	                         player.animation["stall_R_knee_loop_R"],
	                         0.32F ,0.48F, 100, 20F);
		stall.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		stall.AddPlayer(EPLAYER.E_P_ALL);
		balanceTricks[0] = stall;
		
		stall = (BalanceTrick)ScriptableObject.CreateInstance(typeof(BalanceTrick));
		stall.Instantiate(player.animation["stall_L_knee_start"],
	                         player.animation["stall_L_knee_loop"],
	                         player.animation["stall_L_knee_end"],
	                         player.animation["stall_L_knee_loop_L"],
	                         player.animation["stall_L_knee_loop_R"],
	                         0.32F ,0.48F, 100, 20f);
		stall.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		stall.AddPlayer(EPLAYER.E_P_ALL);
		balanceTricks[1] = stall;
		
		stall = (BalanceTrick)ScriptableObject.CreateInstance(typeof(BalanceTrick));
		stall.Instantiate(player.animation["stall_R_foot_start"],
                     player.animation["stall_R_foot_loop"],
                     player.animation["stall_R_foot_end"],
                     player.animation["stall_R_foot_loop_L"],
                     player.animation["stall_R_foot_loop_R"],
                     0.4F ,0.64F, 100, 20f);
		stall.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		stall.AddPlayer(EPLAYER.E_P_ALL);
		balanceTricks[2] = stall;
		
		stall = (BalanceTrick)ScriptableObject.CreateInstance(typeof(BalanceTrick));
		stall.Instantiate(player.animation["stall_L_foot_start"],
                     player.animation["stall_L_foot_loop"],
                     player.animation["stall_L_foot_end"],
                     player.animation["stall_L_foot_loop_L"],
                     player.animation["stall_L_foot_loop_R"],
                     0.4F ,0.64F, 100, 20f);
		stall.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		stall.AddPlayer(EPLAYER.E_P_ALL);
		balanceTricks[3] = stall;
		
		// Without a neck clip, slot 4 gets the same object as slot 3, the left-foot stall. The
		// loop below then binds that stall's locators again and adds it to the character a second
		// time.
		if (player.animation["stall_neck_start"] != null){
			stall = (BalanceTrick)ScriptableObject.CreateInstance(typeof(BalanceTrick));
			stall.Instantiate(player.animation["stall_neck_start"],
	                     player.animation["stall_neck_loop"],
	                     player.animation["stall_neck_end"],
	                     player.animation["stall_neck_loop_L"],
	                     player.animation["stall_neck_loop_R"],
	                     0.6F ,1.08F, 100, 20f);
			stall.AddTrickType(ETRICKTYPE.E_TT_UPPERBODY);
			stall.AddPlayer(EPLAYER.E_P_ALL);
			balanceTricks[4] = stall;
		}else{
			balanceTricks[4] = stall;
		}
		
		stall = (BalanceTrick)ScriptableObject.CreateInstance(typeof(BalanceTrick));
		stall.Instantiate(player.animation["stall_heel_start"],
                     player.animation["stall_heel_loop"],
                     player.animation["stall_heel_end"],
                     player.animation["stall_heel_loop_L"],
                     player.animation["stall_heel_loop_R"],
                     0.28F ,2.80F, 100, 20f);
		stall.AddTrickType(ETRICKTYPE.E_TT_LOWERBODY);
		stall.AddPlayer(EPLAYER.E_P_ALL);
		balanceTricks[5] = stall;
		
		stall = (BalanceTrick)ScriptableObject.CreateInstance(typeof(BalanceTrick));
		stall.Instantiate(player.animation["stall_head_start"],
	                     player.animation["stall_head_loop"],
	                     player.animation["stall_head_end"],
	                     player.animation["stall_head_loop_L"],
	                     player.animation["stall_head_loop_R"],
	                     0.6F ,0.40F, 100, 20f);
		stall.AddTrickType(ETRICKTYPE.E_TT_UPPERBODY);
		stall.AddPlayer(EPLAYER.E_P_ALL);
		balanceTricks[6] = stall;
		
		
		// Locators are looked up under player/locators by the names each stall reports.
		// GameObject.Find yields null for a missing path, and that null is passed on to
		// SetReceiveLocators.
		foreach (BalanceTrick b in balanceTricks)
		{
			GameObject startLocator = GameObject.Find(player.name + "/locators/" + b.GetStartLocatorName());
			GameObject loopLocator = GameObject.Find(player.name + "/locators/" + b.GetLoopLocatorName());
			GameObject endLocator = GameObject.Find(player.name + "/locators/" + b.GetEndLocatorName());
			
			b.SetReceiveLocators(startLocator, loopLocator, endLocator);
			// A drop at the end of a stall plays the juggles' fail clip.
			b.SetAnimFail(player.animation["idle2"]);
			
			Character character = characterManager.GetCharacterByName(player.transform.parent.gameObject.name);
			character.AddTrick(b);
		}
		
		// Cleared first because Start can call this twice, once for the human and once for the
		// opponent, and Hashtable.Add throws on a key that is already present. Each comboTricks[i]
		// is paired with a special juggle looked up on gameManager.GetCurrentCharacter(), not on
		// player, in the same order the specials are built in InitializeTricks.
		juggleSpecials.Clear();
		juggleSpecials.Add(comboManager.comboTricks[0], gameManager.GetCurrentCharacter().GetTrickByName("juggle_htw"));
		juggleSpecials.Add(comboManager.comboTricks[1], gameManager.GetCurrentCharacter().GetTrickByName("juggle_htw_inside"));
		juggleSpecials.Add(comboManager.comboTricks[2], gameManager.GetCurrentCharacter().GetTrickByName("juggle_atw"));
		juggleSpecials.Add(comboManager.comboTricks[3], gameManager.GetCurrentCharacter().GetTrickByName("juggle_atw_inside"));
		juggleSpecials.Add(comboManager.comboTricks[4], gameManager.GetCurrentCharacter().GetTrickByName("juggle_atw_mirror"));
		juggleSpecials.Add(comboManager.comboTricks[5], gameManager.GetCurrentCharacter().GetTrickByName("juggle_crossover_normal"));
		juggleSpecials.Add(comboManager.comboTricks[6], gameManager.GetCurrentCharacter().GetTrickByName("juggle_crossover_reverse"));
		juggleSpecials.Add(comboManager.comboTricks[7], gameManager.GetCurrentCharacter().GetTrickByName("juggle_knee_crossover"));
		juggleSpecials.Add(comboManager.comboTricks[8], gameManager.GetCurrentCharacter().GetTrickByName("juggle_reverse_toe_bounce"));
	}
}
