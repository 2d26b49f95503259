/*
 * Holds the game's fixed table of 31 levels and answers queries about them: lookup by number, the
 * next level, unlocked counts, stage completion, rank tallies, and bulk lock or unlock. Awake
 * registers the component as the static instance, prepares the SongManager and builds the table,
 * looking up each level's song by title. Localized descriptions and tips are then read from two
 * language files into the levels. ChangedLanguage re-reads those files into the existing levels,
 * so the table must already be built. Levels are found by their own number through a linear scan,
 * not by list position.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
	
	/// <summary>
	/// Found by name in Awake and again in InitLevels; every level's song comes from it.
	/// </summary>
	private SongManager songManager;
	/// <summary>
	/// Set by InitLevels; while it is true, further calls to InitLevels return at once without
	/// adding levels again.
	/// </summary>
	private bool InitDone;
	
	/// <summary>
	/// Untyped list of Level objects in insertion order; each foreach loop casts every entry back
	/// to Level.
	/// </summary>
	private ArrayList levels = new ArrayList();
	/// <summary>
	/// Set in Awake, so the most recently awoken LevelManager is the one that instance returns.
	/// </summary>
	private static LevelManager _instance = null;

    public LevelManager()
    {
    }

    public static LevelManager instance
    {
        get
        {
            // Reading instance before any Awake has run throws instead of returning null.
            if (_instance == null) throw new System.Exception("No level manager");

            return _instance;
        }
    }
	
	// Use this for initialization
	void Start () {
		InitDone = false;
		DontDestroyOnLoad (this);
	}
	
	//awake entra antes que start
	void Awake () {
		// Assigned first so other code can reach the manager through instance as soon as Awake
		// runs.
		_instance = this;
		songManager = GameObject.Find("SongManager").GetComponent<SongManager>();
		// Init is called before InitLevels, which asks this manager for every level's song by
		// title.
		songManager.Init();
		InitLevels();
	}
	
	public void LoadLevel(int number){
		// The number is resolved through GetLevelByNumber, so an unknown number throws before the
		// Level overload is reached.
		LoadLevel(GetLevelByNumber(number));
	}
	
	public void LoadLevel(Level l){
	}
	
	// return null if the level is the last one
	public Level GetNextLevel(Level current){
		// Assumes levels are numbered 1 to Count without gaps: with 31 levels, current 30 yields
		// level 31 and current 31 yields null.
		int num = current.GetNumber();
		if (num<levels.Count){// if is not the last one
			return GetLevelByNumber(num+1);
		}
		return null;//no levels next
	}
	
	public void InitLevels(){
		
		// avoid init twice
		if (InitDone) {return;}
		//Get referenc to song manager
	    songManager = GameObject.Find("SongManager").GetComponent<SongManager>();
		InitDone = true;
		// STAGE	||	Level || 	HIDDEN 		|| 		UNLOCKED	|| GAMEMODE	||	DIFFICULTY		||	SCENE NAME			||	PLAYER	||	SONG
		Level lvl1_s_0_hid = new Level(1,	0,	  	new bool(),		false,		EGAMEMODES.E_G_TUTORIAL,	EDIFFICULTYLEVEL.E_DL_EASY,		ESCENES.E_S_SKATEPARK_TUTORIAL,		EPLAYER.E_P_LADY_DYE, songManager.GetSongByTitle("Benz Bounce"));
		// Arguments follow the column header above; level 1 passes new bool(), which is the bool
		// default false, where every other level passes true.
		Level lvl2_s_0_vis = new Level(2,	0,		true, 	false,		EGAMEMODES.E_G_TIME_ATTACK,		EDIFFICULTYLEVEL.E_DL_EASY,		ESCENES.E_S_LONDON_NIGHT,			EPLAYER.E_P_LADY_DYE, songManager.GetSongByTitle("Hott Momma"));
		Level lvl3_s_0_vis = new Level(3,	0,		true,		false,		EGAMEMODES.E_G_DONT_DROP_THE_BALL,	EDIFFICULTYLEVEL.E_DL_EASY,		ESCENES.E_S_SKATEPARK,				EPLAYER.E_P_LADY_DYE, songManager.GetSongByTitle("Something Good"));
		Level lvl4_s_0_vis = new Level(4,	0,		true,		false,		EGAMEMODES.E_G_FREESTYLE_BATTLE,	EDIFFICULTYLEVEL.E_DL_MEDIUM,		ESCENES.E_S_LONDON_NIGHT,			EPLAYER.E_P_LADY_DYE, songManager.GetSongByTitle("Tonights The Night"));
		
		Level lvl5_s_1_vis = new Level(5,	1,		true,		false,		EGAMEMODES.E_G_HYPE_ENDURANCE,	EDIFFICULTYLEVEL.E_DL_MEDIUM,		ESCENES.E_S_MONTMARTRE,				EPLAYER.E_P_CATIO_GUILLORY, songManager.GetSongByTitle("Capture The Momentum"));
		Level lvl6_s_1_vis = new Level(6,	1,		true,		false,		EGAMEMODES.E_G_FREESTYLE_SHOWDOWN,EDIFFICULTYLEVEL.E_DL_EASY,		ESCENES.E_S_PARIS_NIGHT,			EPLAYER.E_P_CATIO_GUILLORY, songManager.GetSongByTitle("Foxxy Mommi"));
		Level lvl7_s_1_vis = new Level(7,	1,		true,		false,		EGAMEMODES.E_G_TIME_ATTACK,		EDIFFICULTYLEVEL.E_DL_EASY,		ESCENES.E_S_MONTMARTRE,				EPLAYER.E_P_CATIO_GUILLORY, songManager.GetSongByTitle("Street Bounce"));
		Level lvl8_s_1_vis = new Level(8,	1,		true,		false,		EGAMEMODES.E_G_FREESTYLE_BATTLE,EDIFFICULTYLEVEL.E_DL_MEDIUM,		ESCENES.E_S_PARIS_NIGHT,			EPLAYER.E_P_CATIO_GUILLORY, songManager.GetSongByTitle("Keep It Large"));

		Level lvl9_s_2_vis = new Level(9,	2,		true,		false,		EGAMEMODES.E_G_DONT_DROP_THE_BALL,EDIFFICULTYLEVEL.E_DL_EASY,		ESCENES.E_S_TOKYO,					EPLAYER.E_P_BAKEMONO, songManager.GetSongByTitle("Bling Bling In The Club"));
		Level lvl10_s_2_vis = new Level(10,	2,		true,		false,		EGAMEMODES.E_G_FREESTYLE_BATTLE,EDIFFICULTYLEVEL.E_DL_MEDIUM,		ESCENES.E_S_TOKYO_OLD,				EPLAYER.E_P_BAKEMONO, songManager.GetSongByTitle("The Bohemian Boogie"));
		Level lvl11_s_2_vis = new Level(11,	2,		true,		false,		EGAMEMODES.E_G_HYPE_ENDURANCE,	EDIFFICULTYLEVEL.E_DL_HARD,		ESCENES.E_S_TOKYO,					EPLAYER.E_P_BAKEMONO, songManager.GetSongByTitle("Show Time"));
		Level lvl12_s_2_vis = new Level(12,	2,		true,		false,		EGAMEMODES.E_G_FREESTYLE_SHOWDOWN,EDIFFICULTYLEVEL.E_DL_MEDIUM,	ESCENES.E_S_TOKYO_OLD,				EPLAYER.E_P_BAKEMONO, songManager.GetSongByTitle("Get Some"));

        Level lvl13_s_3_vis = new Level(13, 3, true, false, EGAMEMODES.E_G_DONT_DROP_THE_BALL, EDIFFICULTYLEVEL.E_DL_MEDIUM, ESCENES.E_S_BARCELONA, EPLAYER.E_P_EL_LOBO, songManager.GetSongByTitle("Im Curious"));
        Level lvl14_s_3_vis = new Level(14, 3, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_HARD, ESCENES.E_S_MADRID, EPLAYER.E_P_EL_LOBO, songManager.GetSongByTitle("Hip-Hop Is Back"));
        Level lvl15_s_3_vis = new Level(15, 3, true, false, EGAMEMODES.E_G_TIME_ATTACK, EDIFFICULTYLEVEL.E_DL_MEDIUM, ESCENES.E_S_BARCELONA, EPLAYER.E_P_EL_LOBO, songManager.GetSongByTitle("Variation Void"));
        Level lvl16_s_3_vis = new Level(16, 3, true, false, EGAMEMODES.E_G_FREESTYLE_SHOWDOWN, EDIFFICULTYLEVEL.E_DL_MEDIUM, ESCENES.E_S_MADRID, EPLAYER.E_P_EL_LOBO, songManager.GetSongByTitle("Dat Kick"));

        Level lvl17_s_4_vis = new Level(17, 4, true, false, EGAMEMODES.E_G_TIME_ATTACK, EDIFFICULTYLEVEL.E_DL_MEDIUM, ESCENES.E_S_SANTA_MONICA, EPLAYER.E_P_SONNY, songManager.GetSongByTitle("Dont Let The Beat Stop"));
        Level lvl18_s_4_vis = new Level(18, 4, true, false, EGAMEMODES.E_G_FREESTYLE_SHOWDOWN, EDIFFICULTYLEVEL.E_DL_HARD, ESCENES.E_S_SAN_FRANCISCO, EPLAYER.E_P_SONNY, songManager.GetSongByTitle("That Thang"));
        Level lvl19_s_4_vis = new Level(19, 4, true, false, EGAMEMODES.E_G_HYPE_ENDURANCE, EDIFFICULTYLEVEL.E_DL_HARD, ESCENES.E_S_SANTA_MONICA, EPLAYER.E_P_SONNY, songManager.GetSongByTitle("Emergency Broadcast"));
        Level lvl20_s_4_vis = new Level(20, 4, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_SAN_FRANCISCO, EPLAYER.E_P_SONNY, songManager.GetSongByTitle("Above And Beyond"));

        Level lvl21_s_5_hid = new Level(21, 5, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_ROME, EPLAYER.E_P_FROMAGGIO, songManager.GetSongByTitle("Keep It Large"));
        Level lvl22_s_5_hid = new Level(22, 5, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_VENEZA, EPLAYER.E_P_FROMAGGIO, songManager.GetSongByTitle("Dat Kick"));

        Level lvl23_s_6_hid = new Level(23, 6, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_FAVELA, EPLAYER.E_P_JUNIOR, songManager.GetSongByTitle("Something Good"));
        Level lvl24_s_6_hid = new Level(24, 6, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_RIO_DE_JANEIRO, EPLAYER.E_P_JUNIOR, songManager.GetSongByTitle("Bling Bling In The Club"));

        Level lvl25_s_7_hid = new Level(25, 7, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_MEDIUM, ESCENES.E_S_LX_FACTORY, EPLAYER.E_P_LADY_DYE, songManager.GetSongByTitle("Tonights The Night"));
        Level lvl26_s_7_hid = new Level(26, 7, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_HARD, ESCENES.E_S_LXS, EPLAYER.E_P_CATIO_GUILLORY, songManager.GetSongByTitle("Street Bounce"));
        Level lvl27_s_7_hid = new Level(27, 7, true, false, EGAMEMODES.E_G_FREESTYLE_SHOWDOWN, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_LX_FACTORY, EPLAYER.E_P_BAKEMONO, songManager.GetSongByTitle("The Bohemian Boogie"));
        Level lvl28_s_7_hid = new Level(28, 7, true, false, EGAMEMODES.E_G_FREESTYLE_SHOWDOWN, EDIFFICULTYLEVEL.E_DL_HARD, ESCENES.E_S_LXS, EPLAYER.E_P_EL_LOBO, songManager.GetSongByTitle("Hip-Hop Is Back"));
        Level lvl29_s_7_hid = new Level(29, 7, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_BOXES, EPLAYER.E_P_SONNY, songManager.GetSongByTitle("Above And Beyond"));
        Level lvl30_s_7_hid = new Level(30, 7, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_LX_FACTORY, EPLAYER.E_P_JUNIOR, songManager.GetSongByTitle("Dat Kick"));
        Level lvl31_s_7_hid = new Level(31, 7, true, false, EGAMEMODES.E_G_FREESTYLE_BATTLE, EDIFFICULTYLEVEL.E_DL_ELITE, ESCENES.E_S_BOXES, EPLAYER.E_P_FROMAGGIO, songManager.GetSongByTitle("Show Time"));
		
        // Insertion order sets list order, which GetNumberUnlockedLevelsByIndex walks; the total
        // of 31 is the bound GetNextLevel compares against.
        levels.Add(lvl1_s_0_hid);
		levels.Add(lvl2_s_0_vis);
		levels.Add(lvl3_s_0_vis);
		levels.Add(lvl4_s_0_vis);
		
		levels.Add(lvl5_s_1_vis);
        levels.Add(lvl6_s_1_vis);
        levels.Add(lvl7_s_1_vis);
        levels.Add(lvl8_s_1_vis);

		levels.Add(lvl9_s_2_vis);
		levels.Add(lvl10_s_2_vis);
		levels.Add(lvl11_s_2_vis);
		levels.Add(lvl12_s_2_vis);

        levels.Add(lvl13_s_3_vis);
        levels.Add(lvl14_s_3_vis);
        levels.Add(lvl15_s_3_vis);
        levels.Add(lvl16_s_3_vis);

        levels.Add(lvl17_s_4_vis);
        levels.Add(lvl18_s_4_vis);
        levels.Add(lvl19_s_4_vis);
        levels.Add(lvl20_s_4_vis);

        levels.Add(lvl21_s_5_hid);
        levels.Add(lvl22_s_5_hid);
 
        levels.Add(lvl23_s_6_hid);
        levels.Add(lvl24_s_6_hid);

        levels.Add(lvl25_s_7_hid);
        levels.Add(lvl26_s_7_hid);
        levels.Add(lvl27_s_7_hid);
        levels.Add(lvl28_s_7_hid);
        levels.Add(lvl29_s_7_hid);
        levels.Add(lvl30_s_7_hid);
        levels.Add(lvl31_s_7_hid);
		
		//READ LanguageSystem file information for Levels
		TextAsset DescriptionsFile = LanguageManager.instance.GetTranslatedText("LevelDescriptions"); //read the text from the file specified
		// Entries are separated by ';' and each has the form id_text with a zero-based id, so an
		// entry starting 0_ goes to level 1 and one starting 30_ goes to level 31.
		string[] DescriptionsLines = DescriptionsFile.text.Split(';'); //split the text in different lines
		
		foreach (string line in DescriptionsLines){ //for each line
			// Only the part before the first '_' and the part after it up to the next '_' are
			// used, so any text after a second '_' is dropped.
			string[] lineSplit = line.Split('_'); // split each line (id/description)
			lineSplit[0] = lineSplit[0].Trim(); //delete trailing spaces
			// An empty or whitespace-only entry, such as one after a trailing ';', makes int.Parse
			// throw; an id outside 0 to 30 makes GetLevelByNumber throw.
			int levelId = int.Parse(lineSplit[0]) + 1; //get Id
            // Only the id is trimmed; whitespace around the text part, including line breaks
            // between entries, stays in the description.
            GetLevelByNumber(levelId).SetDescription(lineSplit[1]);
		}
		
		//READ LanguageSystem file information for Level Tips
		TextAsset TipsFile = LanguageManager.instance.GetTranslatedText("LevelTips"); //read the text from the file specified
		// Tips use the same id_text format and the same failure cases as descriptions, and are
		// written with SetTip.
		string[] TipsLines = TipsFile.text.Split(';'); //split the text in different lines
		
		foreach (string line in TipsLines){ //for each line
			string[] lineSplit = line.Split('_'); // split each line (id/description)
			lineSplit[0] = lineSplit[0].Trim(); //delete trailing spaces
			int levelId = int.Parse(lineSplit[0]) + 1; //get Id
            GetLevelByNumber(levelId).SetTip(lineSplit[1]);
		}
	}
	
	// When the language file changes descriptions and tips must be updated
	public void ChangedLanguage(){
		//READ LanguageSystem file information for Levels
		TextAsset DescriptionsFile = LanguageManager.instance.GetTranslatedText("LevelDescriptions"); //read the text from the file specified
		// Repeats the parsing from InitLevels for the newly selected language and overwrites the
		// text of each level named in the files; a level missing from a file keeps its previous
		// text.
		string[] DescriptionsLines = DescriptionsFile.text.Split(';'); //split the text in different lines
		
		foreach (string line in DescriptionsLines){ //for each line
			string[] lineSplit = line.Split('_'); // split each line (id/description)
			lineSplit[0] = lineSplit[0].Trim(); //delete trailing spaces
			int levelId = int.Parse(lineSplit[0]) + 1; //get Id
            GetLevelByNumber(levelId).SetDescription(lineSplit[1]);
		}
		
		//READ LanguageSystem file information for Level Tips
		TextAsset TipsFile = LanguageManager.instance.GetTranslatedText("LevelTips"); //read the text from the file specified
		string[] TipsLines = TipsFile.text.Split(';'); //split the text in different lines
		
		foreach (string line in TipsLines){ //for each line
			string[] lineSplit = line.Split('_'); // split each line (id/description)
			lineSplit[0] = lineSplit[0].Trim(); //delete trailing spaces
			int levelId = int.Parse(lineSplit[0]) + 1; //get Id
            GetLevelByNumber(levelId).SetTip(lineSplit[1]);
		}
	}
	
	/// <summary>
	/// Linear scan that returns the first level with a matching number; when none matches it throws
	/// instead of returning null.
	/// </summary>
	public Level GetLevelByNumber(int number){
        foreach (Level l in levels)
        {
            if (l.GetNumber() == number)
            {
                return l;
            }
        }

        // generate error because the level doesnt exist
        throw new System.Exception("couldn't find level " + number);
	}
	
	public int GetLevelCount(){
		return levels.Count;
	}
	
	/// <summary>
	/// Counts levels whose Islocked returns false.
	/// </summary>
	public int GetNumberUnlockedLevels(){
        int res = 0;
        foreach (Level l in levels)
        if (!l.Islocked())
            res++;
		
        return res;
	}
	
	/// <summary>
	/// index is zero-based and counts only unlocked levels, in list order. The else pairs with the
	/// inner if, so count advances only on unlocked levels: with levels 1, 2 and 4 unlocked and 3
	/// locked, index 2 returns level 4.
	/// </summary>
	public Level GetNumberUnlockedLevelsByIndex(int index){
        int count = 0;
        foreach (Level l in levels)
        {
            if (!l.Islocked())
            if (index == count)
                return l;
            else
                count++;
        }

        // generate error because the level doesnt exist
        throw new System.Exception("couldn't find unlocked level " + index);
	}
	
	public void UnlockAll(){
        foreach (Level l in levels)
            l.Unlock();
	}
	
	public void UnlockAllStandard(){
        // Iphone unlocks levels 1 to 25 and Ipad unlocks levels 1 to 27; any other GameVersion
        // unlocks nothing, and no level is locked here.
        foreach (Level l in levels)
        {
            // for NOT brazil version, unlock until level 26
            if (Interface.GameVersion == Interface._GameVersions.Iphone && l.GetNumber() < 26)
            {
                l.Unlock();
            }

            // for ipad version unlock until level 28
            if (Interface.GameVersion == Interface._GameVersions.Ipad && l.GetNumber() < 28)
                l.Unlock();
        }
	}
	
	public void Reset(){		
		// Locks every level numbered above 1; level 1's state is left as it is.
		foreach (Level l in levels)
		if (l.GetNumber()>1)
			l.Lock();
		
	}
	
	public void UnlockBrazil(){
        // Unlocks only levels 28 and 29.
        GetLevelByNumber(28).Unlock();
        GetLevelByNumber(29).Unlock();
	}

    public bool CompletedAllLevelsForStage(int stage)
    {
        // Any level of the stage with a negative rank makes the result false; a stage number with
        // no levels returns true.
        foreach (Level l in levels)
        {
            if (l.GetStage() == stage)
            {
                if (l.GetRank() < 0)
                {
                    return false;
                }
            }
        }

        return true;
    }
	
	public void UnlockItaly(){
        // Unlocks only levels 26 and 27.
        GetLevelByNumber(26).Unlock();
        GetLevelByNumber(27).Unlock();
	}
    
    public bool HasRankInAllStages(ERANKINGS rank)
    {
        // Hidden levels are skipped; every other level must hold exactly this rank, compared
        // through the enum's int value, and any other rank value makes the result false.
        foreach (Level l in levels)
        {
            if (!l.IsHidden())
            {
                if (l.GetRank() != (int)rank)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public int CountRankByStage(ERANKINGS rank, int stage)
    {
        int res = 0;

        // Counts levels of the stage whose rank equals the enum's int value; unlike
        // HasRankInAllStages, hidden levels are counted here too.
        foreach (Level l in levels)
        {
            if (l.GetStage() == stage)
            {
                if (l.GetRank() == (int)rank)
                {
                    res++;
                }
            }
        }

        return res;
    }
}
