/*
 * Describes one playable level and keeps its progress in Preferences under keys built from the
 * level number: best score, best rank and locked state. Both constructors read those keys back, so
 * a stored value wins over the default passed in. The constructor without an achievement stores an
 * empty string for it. Unlock, Lock, SetScore and SetRank write through to Preferences.
 */
using System;

[System.Serializable]
public class Level
{
	//Default level constructor
	public Level (int number, int stage, bool locked, bool hidden, EGAMEMODES gameMode, EDIFFICULTYLEVEL difficulty, ESCENES scene, EPLAYER player, Song song, string achievement) {
		this.number = number;
		this.gameMode = gameMode;
		this.difficulty = difficulty;
		this.scene = scene;
		this.player = player;
		this.song = song;
		this.stage = stage;
		
		// -1 means nothing has been recorded yet, so a first score or rank of 0 or more gets
		// stored. The locked argument is used only when "Locked" plus the number was never saved.
		this.BestScore = Preferences.GetInt("BestScoreLevel" + number, -1);
		this.BestRank = Preferences.GetInt("BestRankLevel" + number, -1);
		this.achievement = achievement;
		this.locked = Interface.IntToBool(Preferences.GetInt("Locked" + number, Interface.BoolToInt(locked)));
		this.hidden = hidden; 
	}
	
	//Level constructor without achievements
	public Level (int number, int stage, bool locked, bool hidden, EGAMEMODES gameMode, EDIFFICULTYLEVEL difficulty, ESCENES scene, EPLAYER player, Song song) {
		this.number = number;
		this.gameMode = gameMode;
		this.difficulty = difficulty;
		this.scene = scene;
		this.player = player;
		this.song = song;
		this.stage = stage;
		
		this.BestScore = Preferences.GetInt("BestScoreLevel" + number, -1);
		this.BestRank = Preferences.GetInt("BestRankLevel" + number, -1);
		this.achievement = string.Empty;
		this.locked = Interface.IntToBool(Preferences.GetInt("Locked" + number, Interface.BoolToInt(locked)));
		this.hidden = hidden; 
	}
	
	public void SetDescription(string description) {
		this.description = description;
	}
	
	public string GetDescription() {
		return description;
	}
	
	public void SetTip(string s) {
		tip = s;
	}
	
	public string GetTip() {
		return tip;
	}
	
	/// <summary>
	/// The hidden flag hides a level only while it is locked; after Unlock the level shows like any
	/// other, and Win skips unlocking hidden levels.
	/// </summary>
	public bool IsHidden() {
		if (locked && hidden) {
			return true;
		}
		
		return false;
	}
	
	public bool Islocked() {
		return locked;
	}
	
	public void Unlock() {
		locked = false;
		Preferences.SetInt("Locked" + number, Interface.BoolToInt(locked));
	}
	
	public void Lock() {
		locked = true;	
		Preferences.SetInt("Locked" + number, Interface.BoolToInt(locked));
	}
	
	/// <summary>
	/// Keeps only a higher score: a best of 1200 and a new 900 leaves 1200 stored. The leaderboard
	/// report always runs, indexed as number minus 1, so level 1 reports to index 0.
	/// </summary>
	public void SetScore(int score) {
		if (score > BestScore) {
			BestScore = score;
			
			Preferences.SetInt("BestScoreLevel" + number, score);
		}
		
		GameCenterInterface.instance.ReportScore((number - 1), score);
	}
	
	/// <summary>
	/// Stores the rank only when it is greater than the best so far, so a larger rank number
	/// replaces a smaller one.
	/// </summary>
	public void SetRank(int rank) {
		if (rank > BestRank) {
			BestRank = rank;
			
			Preferences.SetInt("BestRankLevel" + number, rank);
		}
	}
	
	public int GetScore() {
		return BestScore;
	}
	
	public int GetRank() {
		return BestRank;
	}
	
	public int GetStage() {
		return stage;
	}
	
	public int GetNumber() {
		return number;
	}
	
	public EGAMEMODES GetGameMode() {
		return gameMode;
	}
	
	/// <summary>
	/// Modes not listed, such as E_G_JUGGLE_BATTLE, give UNKNOWN!.
	/// </summary>
	public string GetGameModeString() {
		switch (gameMode) {	
			case(EGAMEMODES.E_G_DONT_DROP_THE_BALL): 
				return "DON'T DROP\nTHE BALL";
			case(EGAMEMODES.E_G_FREESTYLE_BATTLE):
				return "FREESTYLE";
			case(EGAMEMODES.E_G_FREESTYLE_SHOWDOWN):
				return "SHOWDOWN"; 
			case(EGAMEMODES.E_G_HYPE_ENDURANCE):
				return "ENDURANCE";
			case(EGAMEMODES.E_G_TIME_ATTACK):
				return "TIME ATTACK";
			case(EGAMEMODES.E_G_TUTORIAL):
				return "TUTORIAL";
			default:
				return "UNKNOWN!";
		}
	}
	
	public ESCENES GetScene() {
		return scene;
	}
	
	/// <summary>
	/// The tutorial skatepark and the normal skatepark share the label SKATEPARK; unlisted scenes
	/// give UNKNOWN!.
	/// </summary>
	public string GetSceneString() {
		switch(scene) {
			case ESCENES.E_S_SKATEPARK_TUTORIAL:
				return "SKATEPARK";
			case ESCENES.E_S_BARCELONA:
				return "BARCELONA";
			case ESCENES.E_S_BOXES:
				return "BOXES";
			case ESCENES.E_S_LONDON_NIGHT:
				return "LONDON NIGHT";
			case ESCENES.E_S_LXS:
				return "LX STAIRS";
			case ESCENES.E_S_LX_FACTORY:
				return "LX FACTORY";
			case ESCENES.E_S_MADRID:
				return "MADRID";
			case ESCENES.E_S_MONTMARTRE:
				return "MONT MARTRE";
			case ESCENES.E_S_PARIS_NIGHT:
				return "PARIS NIGHT";
			case ESCENES.E_S_SANTA_MONICA:
				return "SANTA MONICA";
			case ESCENES.E_S_SAN_FRANCISCO:
				return "SAN FRANCISCO";
			case ESCENES.E_S_SKATEPARK:
				return "SKATEPARK";
			case ESCENES.E_S_TOKYO:
				return "TOKYO";
			case ESCENES.E_S_TOKYO_OLD:
				return "TOKYO OLD";
			case ESCENES.E_S_ROME:
				return "ROME";
			case ESCENES.E_S_VENEZA:
				return "VENICE";
			case ESCENES.E_S_FAVELA:
				return "FAVELA";
			case ESCENES.E_S_RIO_DE_JANEIRO:
				return "RIO DE JANEIRO";
			default:
				return "UNKNOWN!";
		}
	}
	
	public EPLAYER GetPlayer() {
		return player;
	}
	
	public Song GetSong() {
		return song;
	}
	
	public EDIFFICULTYLEVEL GetDifficulty() {
		return difficulty;
	}
	
	private string description;
	private string tip;
	private int number;
	private EGAMEMODES gameMode;
	private EDIFFICULTYLEVEL difficulty; 
	private ESCENES scene;
	private EPLAYER player;
	private Song song;
	private int stage;
	private int BestScore;
	private int BestRank;
	private string achievement;
	private bool hidden;
	private bool locked;
	
	/// <summary>
	/// Joins the number, the scene label, the song's own ToString and the mode's enum name,
	/// separated by spaces.
	/// </summary>
	public override string ToString ()
	{
		return GetNumber() + " " + GetSceneString() + " " + GetSong() + " " + GetGameMode();
	}
}
