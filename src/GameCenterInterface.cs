using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's side of the game centre: the achievements with their points and clothing rewards,
/// the popups that announce them, and one leaderboard per level, all reported to
/// GameCenterBinding.
/// </summary>
public class GameCenterInterface {

	private static GameCenterInterface _instance = null;

	private _Achievement[] achievements;
	private _LeaderBoards[] leaderBoards;
	private ArrayList queued = new ArrayList();

	public List<GameCenterScore> DisplayScores = new List<GameCenterScore>();

	// The scores the leaderboard screen shows; the places nobody holds are filled with blanks.
	private const int ScoreRows = 10;

	public static GameCenterInterface instance {
		get {
			if (_instance == null) {
				_instance = new GameCenterInterface();
			}
			return _instance;
		}
	}

	public GameCenterInterface() {
		achievements = new _Achievement[] {
			// ID || POINTS || CLOTHING REWARD
			new _Achievement("First_steps_in_England.peldavex", 10, "shirts1"),
			new _Achievement("Twice_in_England.peldavex", 15, "hair1"),
			new _Achievement("One_to_go_in_England.peldavex", 20, "shoes1"),
			new _Achievement("Big_in_England.peldavex", 30, "shorts1"),
			new _Achievement("First_steps_in_France.peldavex", 10, "shirts2"),
			new _Achievement("Twice_in_France.peldavex", 15, "earings1"),
			new _Achievement("One_to_go_in_France.peldavex", 20, "glasses1"),
			new _Achievement("Big_in_France.peldavex", 30, "shirts3"),
			new _Achievement("First_steps_in_Japan.peldavex", 10, "shirts4"),
			new _Achievement("Twice_in_Japan.peldavex", 15, "hair2"),
			new _Achievement("One_to_go_in_Japan.peldavex", 20, "earings2"),
			new _Achievement("Big_in_Japan.peldavex", 30, "shoes2"),
			new _Achievement("First_steps_in_Spain.peldavex", 10, "shirts5"),
			new _Achievement("Twice_in_Spain.peldavex", 15, "shorts2"),
			new _Achievement("One_to_go_in_Spain.peldavex", 20, "earings3"),
			new _Achievement("Big_in_Spain.peldavex", 30, "shoes3"),
			new _Achievement("First_steps_in_USA.peldavex", 10, "shirts6"),
			new _Achievement("Twice_in_the_USA.peldavex", 15, "hair3"),
			new _Achievement("One_to_go_in_the_USA.peldavex", 20, "shorts3"),
			new _Achievement("Big_in_the_USA.peldavex", 30, "shoes4"),
			new _Achievement("Crashing_the_Tea_Party.peldavex", 25, "balls2"),
			new _Achievement("From_Paris_With_Love.peldavex", 25, "balls3"),
			new _Achievement("Biodroid_Technology.peldavex", 25, "balls4"),
			new _Achievement("Ole.peldavex", 25, "balls5"),
			new _Achievement("United_States_of_Whatever.peldavex", 25, "balls6"),
			new _Achievement("Dye_Hard.peldavex", 20, "shirts7"),
			new _Achievement("French_Fries.peldavex", 20, "shirts8"),
			new _Achievement("Not_Afraid_of_Monsters.peldavex", 20, "shirts9"),
			new _Achievement("Running_With_the_Wolves.peldavex", 20, "shirts10"),
			new _Achievement("This_is_My_Hood.peldavex", 20, "shirts11"),
			new _Achievement("All_Star.peldavex", 50, "hair4"),
			new _Achievement("Living_Legend.peldavex", 100, "shirts14"),
			new _Achievement("Learning_With_the_Best.peldavex", 5, "earings4"),
			new _Achievement("Flawless.peldavex", 30, "glasses2"),
			new _Achievement("Tap_Dancing.peldavex", 15, "shoes5"),
			new _Achievement("New_Kid_on_the_Block.peldavex", 10, "shirts12"),
			new _Achievement("Trickster.peldavex", 25, "shirts13"),
			new _Achievement("He_Has_Wings.peldavex", 10, "earings5"),
			new _Achievement("Double_the_Fun.peldavex", 20, string.Empty),
			new _Achievement("Golden.peldavex", 20, "earings6"),
			new _Achievement("All_Over_the_Place.peldavex", 15, "shorts4"),
			new _Achievement("Murphy_Law.peldavex", 10, string.Empty),
			new _Achievement("Stop_Hammer_Time.peldavex", 15, string.Empty),
			new _Achievement("credits.peldavex", 5, string.Empty)
		};

		// One leaderboard per level; level 1 reports to board 0.
		leaderBoards = new _LeaderBoards[LevelManager.instance.GetLevelCount()];
		for (int i = 0; i < leaderBoards.Length; i++) {
			leaderBoards[i] = new _LeaderBoards("Level" + (i + 1) + ".peldavex");
		}

		ChangeLanguage();
	}

	/// <summary>
	/// Names and texts in the language LanguageManager has now.
	/// </summary>
	public void ChangeLanguage() {
		foreach (_Achievement a in achievements) {
			a.Translate();
		}

		string level = LanguageManager.instance.GetTranslatedString("MenuTexts", "level").ToUpper();
		for (int i = 0; i < leaderBoards.Length; i++) {
			leaderBoards[i]._name = level + " " + (i + 1);
		}
	}

	#region Achievements

	public void GainAchievement(string id, float percent) {
		GainAchievement(id, percent, false);
	}

	/// <summary>
	/// An achievement is gained once, at 100 percent: it unlocks its clothing and, unless silent,
	/// shows its popup. Later calls for it do nothing.
	/// </summary>
	public void GainAchievement(string id, float percent, bool silent) {
		_Achievement a = GetAchievement(id);

		if (a == null) {
			Debug.LogWarning("Unknown achievement " + id);
			return;
		}

		if (a._completed) {return;}

		GameCenterBinding.reportAchievement(id, percent);

		if (percent < 100.0f) {return;}

		a._completed = true;

		if (a._ClothingID != string.Empty) {
			Clothing.instance.Unlock(a._ClothingID);
		}

		if (!silent) {
			ShowPopup(a);
		}
	}

	/// <summary>
	/// Gained during a match, announced when it ends (ShowQueuedAchievements).
	/// </summary>
	public void QueueAchievement(string id) {
		if (!queued.Contains(id)) {
			queued.Add(id);
		}
	}

	public void ShowQueuedAchievements() {
		ArrayList ids = queued;
		queued = new ArrayList();

		foreach (string id in ids) {
			GainAchievement(id, 100.0f);
		}
	}

	/// <summary>
	/// The popups run one after another (AchievementPopup.Latch). The match has its own popup, the
	/// menus the other.
	/// </summary>
	private void ShowPopup(_Achievement a) {
		string prefab = "AchievementPopup";

		if (GameObject.Find("GameManager") != null) {
			prefab = "InGameAchievementPopup";
		}

		GameObject popup = (GameObject)Object.Instantiate(Resources.Load(prefab));
		string item = a._ClothingID;

		if (item == string.Empty) {
			item = "Nothing";
		}

		popup.GetComponent<AchievementPopup>().SetMessage(a._name, a._CompletedText, item);
	}

	private _Achievement GetAchievement(string id) {
		foreach (_Achievement a in achievements) {
			if (a._id == id) {
				return a;
			}
		}
		return null;
	}

	public int GetNumAchievements() {
		return achievements.Length;
	}

	/// <summary>
	/// The list is kept here, so there is nothing to refresh from the game centre first.
	/// </summary>
	public _Achievement GetAchievements(bool refresh, int index) {
		return achievements[index];
	}

	public void ResetAchievements() {
		GameCenterBinding.resetAchievements();
		queued.Clear();

		foreach (_Achievement a in achievements) {
			a._completed = false;
		}
	}

	#endregion

	#region Leaderboards

	public int GetNumLeaderboards(bool refresh) {
		return leaderBoards.Length;
	}

	public _LeaderBoards GetLeaderBoard(bool refresh, int index) {
		return leaderBoards[index];
	}

	public void ReportScore(int leaderboard, int score) {
		GameCenterBinding.reportScore(score, leaderBoards[leaderboard]._id);
	}

	/// <summary>
	/// Fills DisplayScores with the board's best scores and tells the leaderboard screen
	/// ("DisplayDataOk"), or "DisplayDataFailed" for a board that does not exist.
	/// </summary>
	public void GetScores(int leaderboard, bool friendsOnly, GameCenterLeaderboardTimeScope timeScope) {
		if (leaderboard < 0 || leaderboard >= leaderBoards.Length) {
			Messenger.Broadcast("DisplayDataFailed");
			return;
		}

		DisplayScores = GameCenterBinding.retrieveScores(friendsOnly, timeScope, 1, ScoreRows, leaderBoards[leaderboard]._id);

		while (DisplayScores.Count < ScoreRows) {
			GameCenterScore blank = new GameCenterScore();
			blank.alias = "---";
			blank.rank = DisplayScores.Count + 1;
			DisplayScores.Add(blank);
		}

		Messenger.Broadcast("DisplayDataOk");
	}

	#endregion
}
