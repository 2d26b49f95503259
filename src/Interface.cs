/*
 * Holds the game's global settings and the player's choices in static fields, loads them from
 * Preferences in Awake, and writes the clothing choices back through SaveClothingData. The same
 * component also starts an analytics session in Start, ends its timed event when the application
 * quits, and keeps the screen orientation in step with the device in FixedUpdate. Dressing the
 * player model takes two steps in a fixed order: InitJalrania looks up each clothing object by its
 * scene path and stores it in a per-category array, then DressJalrania uses the static selected
 * indices to choose which entry in each array is shown. CheckStageAchievements reads progress from
 * a LevelManager, reports each achievement that has been met through GameCenterInterface, and then
 * asks it to show the queued achievements.
 */
using UnityEngine;
using System.Collections.Generic;

public class Interface : MonoBehaviour
{
    /// <summary>
    /// This VeryHigh value only lasts until Awake runs, because Awake replaces it with the stored
    /// "Quality" value, or with Medium when nothing is stored.
    /// </summary>
    public static Interface._Quality Quality = Interface._Quality.VeryHigh;

    public static int Language;
    /// <summary>
    /// XRatio and YRatio are scale factors against a 480 by 320 base screen, and Awake sets them
    /// from the current screen size.
    /// </summary>
    public static float XRatio;
    public static float YRatio;
    /// <summary>
    /// BiggestRatio is the larger of the two ratios. For example, a 1024 by 768 screen gives XRatio
    /// 2.133 and YRatio 2.4, so BiggestRatio is 2.4.
    /// </summary>
    public static float BiggestRatio;

    public static int Location;
    public static int Character;

    public static float MusicVolume = 1.0f;
    public static float EffectsVolume = 1.0f;

    public static int SelectedHairIndex;
    public static int SelectedShirtIndex;
    public static int SelectedBootIndex;
    public static int SelectedGlassesIndex;
    public static int SelectedEaringsIndex;
    public static int SelectedShortsIndex;
    public static int SelectedFootballIndex;

    public static ELANGUAGE SelectedLanguage;

    public static bool isWorldTour;

    //Mode of the Game
    // 0 HYPE ENDURANCE
    // 1 TIME ATTACK (Default)
    // 2 FREESTYLE BATTLE
    // 3 DONT DROP THE BALL
    // 4 TUTORIAL
    // 5 FREESTYLE SHOWDOWN
    public static int Mode = 1;

    /// <summary>
    /// Maps the numeric Mode to the enum using the numbering listed above.
    /// </summary>
    public static EGAMEMODES GetMode()
    {
        switch (Mode)
        {
            case 0:
                return EGAMEMODES.E_G_HYPE_ENDURANCE;
            case 1:
                return EGAMEMODES.E_G_TIME_ATTACK;
            case 2:
                return EGAMEMODES.E_G_FREESTYLE_BATTLE;
            case 3:
                return EGAMEMODES.E_G_DONT_DROP_THE_BALL;
            case 4:
                return EGAMEMODES.E_G_TUTORIAL;
            case 5:
                return EGAMEMODES.E_G_FREESTYLE_SHOWDOWN;
        }

        // Any Mode outside 0 to 5 ends up here, so it is treated the same as mode 3. For example,
        // Mode = 9 returns E_G_DONT_DROP_THE_BALL.
        return EGAMEMODES.E_G_DONT_DROP_THE_BALL;
    }

    //Song Title
    public static string SongTitle = string.Empty;

    public static string GetSongTitle()
    {
        // Only an empty string is replaced by the default title. A null SongTitle fails this
        // comparison, so null is returned as it is.
        if (SongTitle == string.Empty)
        {
            return "Something Good";
        }

        return SongTitle;
    }

    public static string GetPlayer()
    {
        // Character 0 and any value outside 1 to 7 fall through to the default, so they give the
        // same name as Character 2.
        switch (Character)
        {
            case 1:
                return "Bakemono";
            case 2:
                return "Lady Dye";
            case 3:
                return "Junior";
            case 4:
                return "Sonny";
            case 5:
                return "El Lobo";
            case 6:
                return "Catio Guillory";
            case 7:
                return "Fromaggio";
        }

        return "Lady Dye"; // Just a default
    }

    void Start()
    {
        // Keeps this component alive across scene loads, so its Start runs only once and
        // OnApplicationQuit can still end the session that Start opened.
        DontDestroyOnLoad(this);

        //Init Flurry Analytics
        FlurryBinding.startSession("YOUR_FLURRY_API_KEY");

        // Setup the dictionary to send when a session starts
        var data = new Dictionary<string, string>();
        // Apart from the model, which changes when the game runs in the editor, every value sent
        // with the session event is a fixed string set here.
        var version = "1.0";
        var model = "Unknown";
        var iosVersion = "Unknown"; ;
        var hackedStatus = "No";

        if (Application.isEditor)
            model = "Unity Editor"; 
        
        // Add the key/value pairs to be sent when a session starts
        data.Add("iOS version", iosVersion);
        data.Add("Model", model);
        data.Add("Game version", version);
        data.Add("Hacked", hackedStatus);
        
        // Send event to Flurry when the game starts
        // Timed events will save session time with each event until session ends (app quit)

        FlurryBinding.logEventWithParameters("CR7 Session", data, true);
    }

    /// <summary>
    /// The event name here must match the name logged in Start exactly, or the timed event started
    /// there is never ended.
    /// </summary>
    void OnApplicationQuit()
    {
        //End Flurry Analytics Session 
        FlurryBinding.endTimedEvent("CR7 Session");
    }

    /// <summary>
    /// Awake runs before Start, so the volumes, language, screen ratios and clothing choices are
    /// all loaded before the analytics session begins.
    /// </summary>
    void Awake()
    {
        //init volumes
        EffectsVolume = Preferences.GetFloat("Effects", 1.0f);
        MusicVolume = Preferences.GetFloat("Music", 1.0f);
        Language = Preferences.GetInt("Language", 0);

        //init Resolution Independent Ratios
        XRatio = Screen.width/480f;
        // Float division keeps fractional ratios. For example, a height of 768 gives 2.4, not 2.
        YRatio = Screen.height/320f;

        // When the two ratios are equal, the else branch takes YRatio, which is the same value.
        if (XRatio > YRatio)
            BiggestRatio = XRatio;
        else
            BiggestRatio = YRatio;
        
        // Each selection defaults to 0 when no value has been stored under its key, so a first run
        // selects the first item in every category.
        SelectedHairIndex = Preferences.GetInt("SelectedHairIndex", 0);
        SelectedShirtIndex = Preferences.GetInt("SelectedShirtIndex", 0);
        SelectedBootIndex = Preferences.GetInt("SelectedBootIndex", 0);
        SelectedGlassesIndex = Preferences.GetInt("SelectedGlassesIndex", 0);
        SelectedEaringsIndex = Preferences.GetInt("SelectedEaringsIndex", 0);
        SelectedShortsIndex = Preferences.GetInt("SelectedShortsIndex", 0);
        SelectedFootballIndex = Preferences.GetInt("SelectedFootballIndex", 0);

        // A stored or default football index of 0 becomes 1, so the football index is never 0
        // after Awake.
        if (SelectedFootballIndex == 0)
            SelectedFootballIndex++;

        // Writes the loaded values straight back, so the corrected football index is saved and
        // every clothing key exists from the first run onward.
        SaveClothingData();

        // The stored int is cast directly to _Quality, so its value is tied to the order of the
        // enum members declared at the bottom of the class.
        Quality = (_Quality)Preferences.GetInt("Quality", (int)Interface._Quality.Medium); //Starts on medium quality
    }

    public enum _GameVersions { Iphone, Ipad };
    public static _GameVersions GameVersion;

    public Clothing clothing;

    /// <summary>
    /// These arrays stay null until InitJalrania fills them. Their slot order is the numbering that
    /// the static Selected indices refer to.
    /// </summary>
    GameObject[] earings;
    GameObject[] hairstyles;
    GameObject[] shirtstyles;
    GameObject[] bootstyles;
    GameObject[] glassesstyles;
    GameObject[] shortsstyles;
    GameObject[] bodyparts;

    /// <summary>
    /// InitJalrania must run first; until then the arrays are null and these loops throw. Within
    /// each category, only the item whose position equals the selected index is enabled. An index
    /// outside the array disables every item in that category. The football index is not applied
    /// here.
    /// </summary>
    public void DressJalrania()
    {
        // y counts the position of the current item, so the item whose position equals the
        // selected index is the one turned on. It is reset to 0 before each category.
        var y=0;

        //Turn off hair
        foreach (var item in hairstyles)
        {
            if (SelectedHairIndex != y)
                item.SetActiveRecursively(false);
            else
                item.SetActiveRecursively(true);

            y++;
        }
        
        //Turn off shirt
        y = 0;
        foreach (var item in shirtstyles)
        {
            if (SelectedShirtIndex != y)
                item.SetActiveRecursively(false);
            else
                item.SetActiveRecursively(true);

            y++;
        }

        // Disable base model torso when jackets are equiped
        if (SelectedShirtIndex == 3 || SelectedShirtIndex == 4 || 
            SelectedShirtIndex == 5 || SelectedShirtIndex == 11 || 
            SelectedShirtIndex == 12 || SelectedShirtIndex == 13 || 
            SelectedShirtIndex == 14)
        {
            // Shirt indices 3, 4, 5 and 11 to 14 are the jacket and pullover entries in
            // shirtstyles, so reordering shirtstyles in InitJalrania also changes which shirts
            // hide bodyparts[3].
            bodyparts[3].SetActiveRecursively(false);
        }
        else
        {
            bodyparts[3].SetActiveRecursively(true);
        }
        
        //Turn off Boots
        y = 0;
        foreach (var item in bootstyles)
        {
            if (SelectedBootIndex != y)
                item.SetActiveRecursively(false);
            else
                item.SetActiveRecursively(true);

            y++;
        }

        //Turn off Glasses
        y = 0;
        foreach (var item in glassesstyles)
        {
            if (SelectedGlassesIndex != y)
                item.SetActiveRecursively(false);
            else
                item.SetActiveRecursively(true);

            y++;
        }

        //Turn off Shorts
        y = 0;
        foreach (var item in shortsstyles)
        {
            if (SelectedShortsIndex != y)
                item.SetActiveRecursively(false);
            else
                item.SetActiveRecursively(true);

            y++;
        }
        
        //Turn off Earings
        y = 0;
        foreach (var item in earings)
        {
            if (SelectedEaringsIndex != y)
                item.SetActiveRecursively(false);
            else
                item.SetActiveRecursively(true);

            y++;
        }
        
    }

    /// <summary>
    /// Writes each of the seven indices under the same keys that Awake reads, so the next launch
    /// restores these choices.
    /// </summary>
    public void SaveClothingData()
    {
        //save the selected clothing
        Preferences.SetInt("SelectedHairIndex", SelectedHairIndex);
        Preferences.SetInt("SelectedShirtIndex", SelectedShirtIndex);
        Preferences.SetInt("SelectedBootIndex", SelectedBootIndex);
        Preferences.SetInt("SelectedGlassesIndex", SelectedGlassesIndex);
        Preferences.SetInt("SelectedEaringsIndex", SelectedEaringsIndex);
        Preferences.SetInt("SelectedShortsIndex", SelectedShortsIndex);
        Preferences.SetInt("SelectedFootballIndex", SelectedFootballIndex);
    }

    /// <summary>
    /// Only the two landscape device orientations are copied to the screen. Portrait, face-up,
    /// face-down and unknown readings leave the current screen orientation as it is.
    /// </summary>
    void FixedUpdate()
    {
        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        if (Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight)
        {
            Screen.orientation = ScreenOrientation.LandscapeRight;
        }
    }

    public void InitJalrania()
    {
        // Creates a new object named "Empty". It serves as the "no item" entry at slot 0 of the
        // earrings and glasses arrays, so selecting 0 in those categories shows nothing.
        new GameObject("Empty");

        //init Earings
        earings = new GameObject[7];

        // GameObject.Find returns only active objects, so every path listed here must be active
        // when this runs. An object that DressJalrania has already turned off would come back as
        // null on a later call.
        earings[0] = GameObject.Find("Empty");
        earings[1] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/brincos01");
        earings[2] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/brincos02");
        earings[3] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/brincos03");
        earings[4] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/brincos04");
        earings[5] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/brincos05");
        earings[6] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/brincos06");

        //init Hair Styles
        hairstyles = new GameObject[5];

        hairstyles[0] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/cabelo1");
        hairstyles[1] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/cabelo2");
        hairstyles[2] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/cabelo3");
        hairstyles[3] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/cabelo4");
        hairstyles[4] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/cabelo5");

        //init Shirts
        shirtstyles = new GameObject[15];

        // There are 15 shirt slots, and DressJalrania's torso check refers to specific positions
        // in this list, so insert new shirts at the end.
        shirtstyles[0] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/canvas_shirt");
        shirtstyles[1] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/canvas_shirt2");
        shirtstyles[2] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/canvas_shirt3");
        shirtstyles[3] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/jacket");
        shirtstyles[4] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/jacket2");
        shirtstyles[5] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/pullover");
        shirtstyles[6] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/shirt");
        shirtstyles[7] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/shirt 2");
        shirtstyles[8] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/shirt 3");
        shirtstyles[9] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/shirt 4");
        shirtstyles[10] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/shirt 5");
        shirtstyles[11] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/pullover2");
        shirtstyles[12] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/pullover3");
        shirtstyles[13] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/pullover4");
        shirtstyles[14] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/pullover5");

        //init Boots
        bootstyles = new GameObject[6];

        bootstyles[0] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/boot1");
        bootstyles[1] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/boot2");
        bootstyles[2] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/boot3");
        bootstyles[3] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/boot4");
        bootstyles[4] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/boot5");
        bootstyles[5] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/boot6");
        
        //init Glasses
        glassesstyles = new GameObject[3];

        // Glasses also start with the empty object, so index 0 means no glasses. Index 1 and index
        // 2 are the two real models.
        glassesstyles[0] = GameObject.Find("Empty");
        glassesstyles[1] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/glasses1");
        glassesstyles[2] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/glasses2");

        //init shorts
        shortsstyles = new GameObject[5];

        shortsstyles[0] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/trousers");
        shortsstyles[1] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/trousers2");
        shortsstyles[2] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/shorts1");
        shortsstyles[3] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/shorts2");
        shortsstyles[4] = GameObject.Find("Jalrania/Player/jalrania_body/clothes/shorts3");

        // The order of bodyparts matters: DressJalrania only ever changes slot 3, and the calls
        // below only change the other four.
        bodyparts = new GameObject[5];

        //body parts
        bodyparts[0] = GameObject.Find("Jalrania/Player/jalrania_body/hips1");
        bodyparts[1] = GameObject.Find("Jalrania/Player/jalrania_body/legs");
        bodyparts[2] = GameObject.Find("Jalrania/Player/jalrania_body/feet1");
        bodyparts[3] = GameObject.Find("Jalrania/Player/jalrania_body/arms1");
        bodyparts[4] = GameObject.Find("Jalrania/Player/jalrania_body/torso3");

        // This hides hips, legs, feet and torso3. bodyparts[3] is left alone here, because
        // DressJalrania turns it on or off depending on the shirt.
        bodyparts[0].SetActiveRecursively(false);
        bodyparts[1].SetActiveRecursively(false);
        bodyparts[2].SetActiveRecursively(false);
        bodyparts[4].SetActiveRecursively(false);
    }

    /// <summary>
    /// Turns a bool into 1 or 0 so it can be stored with Preferences.SetInt.
    /// </summary>
    public static int BoolToInt(bool v)
    {
        if (v == true)
            return 1;

        return 0;
    }

    /// <summary>
    /// Any nonzero value counts as true, so -1 and 2 both return true. Only 0 gives false, which
    /// makes it the inverse of BoolToInt for the values BoolToInt produces.
    /// </summary>
    public static bool IntToBool(int v)
    {
        if (v == 0)
            return false;

        return true;
    }

    #region Game Flow Stuff
    /// <summary>
    /// A static reference, so whichever level was last assigned here stays available across scenes.
    /// </summary>
    public static Level selectedLevel;
    #endregion

    #region Singleton Stuff

    private static Interface _instance;

    /// <summary>
    /// Every Interface that is created overwrites _instance, so the instance property points to the
    /// most recently constructed one.
    /// </summary>
    public Interface()
    {
        _instance = this;
    }

    /// <summary>
    /// Returns null until an Interface has been constructed.
    /// </summary>
    public static Interface instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion
    #region Achievements Stuff

    /// <summary>
    /// Every achievement found here goes to GainAchievement with progress 100 and with silent
    /// passed through unchanged, so calling this again reports the same achievements again.
    /// </summary>
    public void CheckStageAchievements(bool silent)
    {
        LevelManager levelMgr;

        // When an object named GameManager exists, the level manager comes from the object named
        // LevelManager. Otherwise it comes from the FrontendController instance.
        if (GameObject.Find("GameManager") != null)
        {
            levelMgr = GameObject.Find("LevelManager").GetComponent<LevelManager>();  
        }
        else
        {
            levelMgr = FrontendController.instance.LevelMgr;
        }

        // Stages 0 to 4 are checked one at a time, and the switch below picks the four achievement
        // ids for each stage.
        for (int i = 0; i<5; i++) {

            // Counts how many levels in stage i have an S ranking. That count is the only input to
            // this stage's four thresholds.
            int ranksAchieved = levelMgr.CountRankByStage(ERANKINGS.E_R_S, i);

            switch (i)
            {

                case 0:

                    // The thresholds add up, so a count of 3 in a stage unlocks its first three
                    // achievements in one pass, and a count above 4 gives the same result as 4.
                    if (ranksAchieved >= 1)
                        GameCenterInterface.instance.GainAchievement("First_steps_in_England.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 2)
                        GameCenterInterface.instance.GainAchievement("Twice_in_England.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 3)
                        GameCenterInterface.instance.GainAchievement("One_to_go_in_England.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 4)
                        GameCenterInterface.instance.GainAchievement("Big_in_England.peldavex", 100.0f, silent);

                    break;

                case 1:

                    if (ranksAchieved >= 1)
                        GameCenterInterface.instance.GainAchievement("First_steps_in_France.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 2)
                        GameCenterInterface.instance.GainAchievement("Twice_in_France.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 3)
                        GameCenterInterface.instance.GainAchievement("One_to_go_in_France.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 4)
                        GameCenterInterface.instance.GainAchievement("Big_in_France.peldavex", 100.0f, silent);

                    break;

                case 2:

                    if (ranksAchieved >= 1)
                        GameCenterInterface.instance.GainAchievement("First_steps_in_Japan.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 2)
                        GameCenterInterface.instance.GainAchievement("Twice_in_Japan.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 3)
                        GameCenterInterface.instance.GainAchievement("One_to_go_in_Japan.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 4)
                        GameCenterInterface.instance.GainAchievement("Big_in_Japan.peldavex", 100.0f, silent);

                    break;

                case 3:

                    if (ranksAchieved >= 1)
                        GameCenterInterface.instance.GainAchievement("First_steps_in_Spain.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 2)
                        GameCenterInterface.instance.GainAchievement("Twice_in_Spain.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 3)
                        GameCenterInterface.instance.GainAchievement("One_to_go_in_Spain.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 4)
                        GameCenterInterface.instance.GainAchievement("Big_in_Spain.peldavex", 100.0f, silent);

                    break;

                case 4:

                    if (ranksAchieved >= 1)
                        GameCenterInterface.instance.GainAchievement("First_steps_in_USA.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 2)
                        GameCenterInterface.instance.GainAchievement("Twice_in_the_USA.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 3)
                        GameCenterInterface.instance.GainAchievement("One_to_go_in_the_USA.peldavex", 100.0f, silent);

                    if (ranksAchieved >= 4)
                        GameCenterInterface.instance.GainAchievement("Big_in_the_USA.peldavex", 100.0f, silent);

                    break;
            }
        }

        // Checked after the loop, and it covers every stage the level manager knows about, not
        // only the five stages handled above.
        if (levelMgr.HasRankInAllStages(ERANKINGS.E_R_S))
        {
            GameCenterInterface.instance.GainAchievement("Living_Legend.peldavex", 100.0f, silent);
        }

        
        // These checks look at single levels by number, and any score above 0 counts as met.
        if (levelMgr.GetLevelByNumber(25).GetScore() > 0)
        {
            GameCenterInterface.instance.GainAchievement("Dye_Hard.peldavex", 100.0f, silent);
        }

        if (levelMgr.GetLevelByNumber(26).GetScore() > 0)
        {
            GameCenterInterface.instance.GainAchievement("French_Fries.peldavex", 100.0f, silent);
        }

        
        if (levelMgr.GetLevelByNumber(27).GetScore() > 0)
        {
            GameCenterInterface.instance.GainAchievement("Not_Afraid_of_Monsters.peldavex", 100.0f, silent);
        }

        if (levelMgr.GetLevelByNumber(28).GetScore() > 0)
        {
            GameCenterInterface.instance.GainAchievement("Running_With_the_Wolves.peldavex", 100.0f, silent);
        }

        
        if (levelMgr.GetLevelByNumber(29).GetScore() > 0)
        {
            GameCenterInterface.instance.GainAchievement("This_is_My_Hood.peldavex", 100.0f, silent);
        }

        if (levelMgr.GetLevelByNumber(1).GetScore() > 0)
        {
            GameCenterInterface.instance.GainAchievement("Learning_With_the_Best.peldavex", 100.0f, silent);
        }


        // Stage 7 has no per-stage rank checks in the loop. Only full completion of that stage is
        // checked.
        if (levelMgr.CompletedAllLevelsForStage(7))
        {
            GameCenterInterface.instance.GainAchievement("All_Star.peldavex", 100.0f, silent);
        }

        if (levelMgr.CompletedAllLevelsForStage(4)) // Stage 4 = USA
        {
            GameCenterInterface.instance.GainAchievement("United_States_of_Whatever.peldavex", 100.0f, silent);
        }

        if (levelMgr.CompletedAllLevelsForStage(3)) // Stage 3 = Spain
        {
            GameCenterInterface.instance.GainAchievement("Ole.peldavex", 100.0f, silent);
        }

        if (levelMgr.CompletedAllLevelsForStage(2)) // Stage 2 = Japan
        {
            GameCenterInterface.instance.GainAchievement("Biodroid_Technology.peldavex", 100.0f, silent);
        }

        if (levelMgr.CompletedAllLevelsForStage(1)) // Stage 1 = France
        {
            GameCenterInterface.instance.GainAchievement("From_Paris_With_Love.peldavex", 100.0f, silent);
        }

        if (levelMgr.CompletedAllLevelsForStage(0)) // Stage 0 = England
        {
            GameCenterInterface.instance.GainAchievement("Crashing_the_Tea_Party.peldavex", 100.0f, silent);
        }

        // Called once, after all the checks, so everything reported during this call is shown
        // together.
        GameCenterInterface.instance.ShowQueuedAchievements();

    }
    #endregion
    public static bool GCLoaded;

    /// <summary>
    /// The numeric values follow the declaration order, from Low = 0 to VeryHigh = 3, and Awake
    /// reads Quality as an int in this order. Reordering these members changes which quality a
    /// stored value means.
    /// </summary>
    public enum _Quality
    {
        Low,
        Medium,
        High,
        VeryHigh
    };
}
