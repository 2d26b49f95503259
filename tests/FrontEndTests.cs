using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The front-end jobs, run from the host with its input script. Touch positions are screen pixels of
/// the 480x320 screen (the GUI camera sees x - 240, y - 160): menu column x 90, Back (60, 30).
/// </summary>
public class FrontEndTests
{
	/// <summary>Runs the script in a scene (a fresh save with the language chosen and these preferences) and returns what each "screen" line printed.</summary>
	static string[] Play(string script, string scene = "0Frontend_old", params string[] prefs)
	{
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Screen.SetResolution(480, 320, true);
		PlayerPrefs.path = Path.GetTempFileName();
		PlayerPrefs.SetInt("LanguageIndex", 0);
		MenuMemory.instance.i_mainmenu = MenuMemory.instance.i_mainlist = 0;
		foreach (string p in prefs) PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		var seen = new StringBuilder();
		Host.Run(Host.ReadScript(new StringReader("0 load " + scene + "\n" + script.Replace(";", "\n"))), -1f, s => seen.Append(s));
		return seen.ToString().Split(new[] { "--- screen" }, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>Keyboard presses from a time, half a second apart: "Down Select" gives KeyboardDown then KeyboardSelect.</summary>
	static string Keys(float t, string keys)
	{
		var sb = new StringBuilder();
		foreach (string k in keys.Split(' '))
		{
			sb.Append(t + " down Keyboard" + k + ";" + (t + 0.1f) + " up Keyboard" + k + ";");
			t += 0.5f;
		}
		return sb.ToString();
	}

	[Fact]
	public void MainMenuReachesEachScreenAndBackByTouchAndByKeys()
	{
		// screen, its tap on the main menu, the keys that open it (the menu reopens where it was left), the keys that leave it
		var screens = new[] {
			new[] { "RandomStart", "90 220", "Select", "Cancel" }, new[] { "SelectLevel", "90 180", "Down Select", "Cancel" },
			new[] { "Customize", "90 140", "Down Select", "Cancel" }, new[] { "Trophys", "90 100", "Down Select", "Cancel" },
			new[] { "Options", "390 100", "Left Select", "Cancel" }, new[] { "Leaderboard", "390 260", null, null } };
		// Keys first: a screen left by touch keeps its focus on the focus stack.
		var script = new StringBuilder();
		var expected = new System.Collections.Generic.List<string>();
		float t = 1f;
		foreach (string[] s in screens)
			if (s[2] != null)
			{
				float k = t + s[2].Split(' ').Length * 0.5f;
				script.Append(Keys(t, s[2]) + (k + 2.5f) + " screen;" + Keys(k + 3, s[3]) + (k + 5.5f) + " screen;");
				expected.Add(s[0]);
				t = k + 6;
			}
		foreach (string[] s in screens)
		{
			script.Append(t + " tap " + s[1] + ";" + (t + 2.5f) + " screen;" + (t + 3) + " tap 60 30;" + (t + 5.5f) + " screen;");
			expected.Add(s[0]);
			t += 6;
		}
		string[] seen = Play(script.ToString(), "0Frontend_old", "Locked2=0");
		for (int i = 0; i < expected.Count; i++)
		{
			Assert.Contains("FrontendController/" + expected[i] + "(Clone)", seen[2 * i]);
			Assert.DoesNotContain("MainMenu(Clone)", seen[2 * i]);
			Assert.Contains("FrontendController/MainMenu(Clone)/Menu/Tour", seen[2 * i + 1]);
			Assert.DoesNotContain(expected[i] + "(Clone)", seen[2 * i + 1]);
		}
		// A fresh save has one level unlocked, so Shuffle is disabled: UP stops on the World Tour.
		seen = Play(Keys(1, "Up Up Up Select") + "5.5 screen");
		Assert.Contains("FrontendController/SelectLevel(Clone)", seen[0]);
	}

	[Fact]
	public void SceneCameraGoesToAScreensViewAndBackToTheDefault()
	{
		Play("1 tap 90 180;3 screen");
		Vector3 view = GameObject.Find("SelectLevel(Clone)/CameraPosition").transform.position;
		Assert.True(Vector3.Distance(Camera.main.transform.position, view) < 1f);
		Play("1 tap 90 180;3 tap 60 30;6 screen");
		Assert.True(Vector3.Distance(Camera.main.transform.position, FrontendController.instance.DefaultCameraPos.position) < 1f);
	}

	[Fact]
	public void WorldTourShowsLevelsRefusesALockedOneAndPlaysAnUnlockedOne()
	{
		// Tour by touch; a drag right of x 140 scrolls the levels (two pixels of drag a pixel of list, 260 a level).
		string[] seen = Play("1 tap 90 180;3 screen;4 swipe 300 100 300 230 0.5;5.5 screen;6 tap 360 30;" + Keys(6.5f, "Select")
			+ "7.5 swipe 300 230 300 100 0.5;9 screen;9.5 tap 360 30;10.5 screen;13 screen", "0Frontend_old", "BestScoreLevel1=1234", "BestRankLevel1=3");
		const string tile = "\ntext FrontendController/SelectLevel(Clone)/Stage0Levels/Handle/Location(Clone)/";
		Assert.Contains("LeftGrid/Handle/Stage0: STAGE 1", seen[0]);
		Assert.Contains(tile + "Text: SKATEPARK" + tile + "BallText: ", seen[0]);
		Assert.Contains(tile + "ScoreText: SCORE 1234" + tile + "RankText: RANK A\n", seen[0]);
		Assert.Contains("Location(Clone)/Lock" + tile + "Text: LONDON NIGHT" + tile, seen[0]);
		Assert.Contains(tile + "ScoreText: SCORE N/A" + tile + "RankText: RANK N/A\n", seen[0]);
		Assert.DoesNotContain("Loading(Clone)", seen[2]);
		Assert.Contains("Loading(Clone)/LoadingText: LOADING", seen[3]);
		Assert.Equal("Skatepark Tutorial", Application.loadedLevelName);
		Assert.Equal(1, Interface.selectedLevel.GetNumber());
		// The fourth level, remembered on the first stage, is past the end of the sixth stage's two: the list stops on
		// its last, Venice. Play on it (locked) starts nothing, and the arrows go on wiggling.
		int logged = Debug.lines.Count;
		Play("1 tap 90 180;3 tap 360 30", "0Frontend_old", "StageNumber=5", "StageIndex=3");
		Assert.Equal(22, Interface.selectedLevel.GetNumber());
		Assert.DoesNotContain(Debug.lines.GetRange(logged, Debug.lines.Count - logged), l => l.Contains("Exception"));
		Transform arrow = GameObject.Find("SelectLevel(Clone)/ArrowDown").transform;
		float y = arrow.position.y;
		Fresh.Run(0.5f);
		Assert.NotEqual(y, arrow.position.y);
	}

	[Fact]
	public void ShufflePicksAnUnlockedLevelAndPlaysIt()
	{
		string[] seen = Play("1 tap 90 220;2 screen;" + Keys(2.5f, "Shuffle") + "4 screen;4.5 tap 360 30;5.5 screen;8 screen", "0Frontend_old", "Locked2=0", "Locked3=0", "Locked4=0", "Locked5=0");
		Level picked = Interface.selectedLevel;
		Assert.False(picked.Islocked());
		Assert.InRange(picked.GetNumber(), 2, 5);
		Assert.Contains("RandomStart(Clone)/SceneText: " + picked.GetSceneString(), seen[1]);
		Assert.Contains("Loading(Clone)/LoadingText: LOADING", seen[2]);
		Assert.Equal(Scenes.Locations[(int)picked.GetScene()], Application.loadedLevelName);
	}

	[Fact]
	public void CustomizeSavesAChosenItemAndSkipsALockedOne()
	{
		// Keys: the shirts list (focus starts there) one down, on locked shirts1; back keeps shirts0.
		Play(Keys(1, "Down Select") + Keys(3, "SDown Cancel"), "0Frontend_old", "ClothingLockedshirts2=0");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedShirtIndex"));
		// Touch: the list dragged up a row, onto shirts1, moves on to the free shirts2 when let go; the hair tapped slides in.
		string[] seen = Play("1 tap 90 140;2.5 screen;3 swipe 200 100 200 145 0.6;4.5 tap 280 220;5 tap 60 30", "0Frontend_old", "ClothingLockedshirts2=0");
		Assert.Contains("Customize(Clone)/Shirts/ClothingItem(Clone)/lockSprite", seen[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedShirtIndex"));
		Assert.Equal(2, Interface.SelectedShirtIndex);
		Assert.Equal(0f, GameObject.Find("Hair").transform.localPosition.x);
		Assert.Equal(1000f, GameObject.Find("Shirts").transform.localPosition.x);
	}

	[Fact]
	public void OptionsCreditsScrollAndTheLanguageChangesTheTexts()
	{
		// First run: English kept with Continue is asked no more when the front end starts again. Credits by touch;
		// then Languages by keys: down to Portuguese, select (the options' texts are made again), a tap reports one score; the options and credits again: labels in Portuguese.
		// Both language screens, left by touch and by keys, stop listening to the touches.
		int listening = LanguageListeners();
		int logged = Debug.lines.Count;
		string[] seen = Play("0.5 screen;1 tap 360 30;2 load 0Frontend_old;3 screen;4 tap 390 100;5 tap 90 220;6 screen;" + Keys(9, "Down Select Down Select")
			+ "13 screen;13.5 tap 360 20;14 tap 90 220;16 screen;17 tap 60 30;20 tap 390 100;21 tap 90 220;23 screen", "0Frontend_old", "LanguageIndex=-1");
		Assert.Single(Debug.lines.GetRange(logged, Debug.lines.Count - logged), l => l.Contains("reportScore"));
		Assert.Contains("SelectLanguage(Clone)/play/Continue", seen[0]);
		Assert.Contains("MainMenu(Clone)", seen[1]);
		Assert.DoesNotContain("SelectLanguage", seen[1]);
		Assert.Contains("Credits(Clone)/Handle/Text: " + ((TextAsset)Resources.Load("strings/EN/Credits")).text.Split('\n')[0], seen[2]);
		Assert.Contains("Options(Clone)/Menu/Credits: " + Translated("PT", "credits"), seen[3]);
		Assert.Contains("Credits(Clone)/Handle/Text: " + ((TextAsset)Resources.Load("strings/PT/Credits")).text.Split('\n')[0], seen[4]);
		Assert.Contains("Options(Clone)/Back: " + Translated("PT", "back"), seen[5]);
		Assert.True(GameObject.Find("Credits(Clone)/Handle").transform.position.y > -200f + 10f);
		Assert.Equal(listening, LanguageListeners());
		// Languages tapped again while open: it stays, one screen.
		seen = Play("1 tap 390 100;2 tap 90 180;2.5 tap 90 180;3 screen");
		Assert.Single(seen[0].Split('\n'), l => l.EndsWith("OptionsLanguage(Clone)/Handle/English"));
	}

	static int LanguageListeners()
	{
		Delegate taps;
		MessengerInternal.eventTable.TryGetValue("TouchTap", out taps);
		return taps == null ? 0 : Array.FindAll(taps.GetInvocationList(), l => l.Target is SelectLanguage).Length;
	}

	static string Translated(string language, string key)
	{
		foreach (string entry in ((TextAsset)Resources.Load("strings/" + language + "/MenuTexts")).text.Split(';'))
			if (entry.Split('_')[0].Trim() == key) return entry.Split('_')[1].Trim().ToUpper();
		return null;
	}

	[Fact]
	public void OptionsGraphicsChangeResolutionAndFullscreenAndQualityIsSaved()
	{
		// Quality by touch: it opens on the saved medium; the knob dragged to 0.8; opened again after the credits, it stays.
		// Graphics by keys: right (next resolution), down, right (fullscreen off), select: the front end starts again.
		string[] seen = Play("1 tap 390 100;2 tap 90 100;2.5 screen;3 swipe 300 60 400 60 0.3;4 screen;4.5 tap 90 220;6 tap 90 100;7.5 screen;9 tap 90 140;"
			+ Keys(10, "Right Down Right") + "12 screen;" + Keys(12.5f, "Select") + "14 screen");
		Assert.Contains("Quality(Clone)/Handle/Label: Quality: medium", seen[0]);
		Assert.Contains("Quality(Clone)/Handle/Label: Quality: extreme", seen[1]);
		Assert.Contains("Quality(Clone)/Handle/Label: Quality: extreme", seen[2]);
		Assert.Equal((int)Interface._Quality.VeryHigh, PlayerPrefs.GetInt("Quality"));
		Assert.Contains("Graphics(Clone)/ResoltionText: 1024x768", seen[3]);
		Assert.Contains("MainMenu(Clone)", seen[4]);
		Assert.Equal(1024, Screen.width);
		Assert.False(Screen.fullScreen);
		Assert.Equal(1, PlayerPrefs.GetInt("Fullscreen"));
	}

	[Fact]
	public void OptionsCheatsUnlockEverythingAndResetTheSave()
	{
		Play("1 tap 390 100;2 tap 180 20", "0Frontend_old", "BestScoreLevel1=500");
		Assert.Equal(LevelManager.instance.GetLevelCount(), LevelManager.instance.GetNumberUnlockedLevels());
		Play("1 tap 390 100;2 tap 180 20;3 tap 90 60", "0Frontend_old", "BestScoreLevel1=500");
		Assert.Equal(1, LevelManager.instance.GetNumberUnlockedLevels());
		Assert.Equal(-1, PlayerPrefs.GetInt("BestScoreLevel1", -1));
	}

	[Fact]
	public void TrophiesListTheAchievementsWithPointsAndRewards()
	{
		// The options' cheat gains the first achievement (10 points, shirts1); then trophies by touch, one down by keys.
		string[] seen = Play("1 tap 390 100;2 tap 270 20;3 tap 60 30;6 tap 90 100;8 screen;" + Keys(8.5f, "Down") + "10 screen");
		_Achievement first = GameCenterInterface.instance.GetAchievements(false, 0), second = GameCenterInterface.instance.GetAchievements(false, 1);
		Assert.Contains("ListText(Clone): " + first._name.ToUpper() + "\nsprite FrontendController/Trophys(Clone)/LeftGrid/Handle/ListText(Clone)/Marker", seen[0]);
		Assert.Contains("ListText(Clone): " + second._name.ToUpper() + "\ntext", seen[0]);
		int points = 0;
		for (int i = 0; i < GameCenterInterface.instance.GetNumAchievements(); i++)
			if (GameCenterInterface.instance.GetAchievements(false, i)._completed) points += GameCenterInterface.instance.GetAchievements(false, i)._points;
		Assert.Contains("Trophys(Clone)/AchievementPoints: " + points + "\n", seen[0]);
		Assert.Contains("PanelPoints: 10\n", seen[0]);
		Assert.DoesNotContain("lockSprite", seen[0]);
		PackedSprite reward = GameObject.Find("PanelReward/itemSprite").GetComponent<PackedSprite>();
		Assert.Equal(second._ClothingID, reward.animations[reward.CurAnimIndex].name);
		Assert.Contains("PanelPoints: " + second._points + "\n", seen[1]);
		Assert.Contains("PanelReward/lockSprite", seen[1]);
	}

	[Fact]
	public void LeaderboardShowsTheTopScoresOfALevel()
	{
		// By touch; a drag up left of x 140 moves to the next level's board.
		string[] seen = Play("1 tap 390 260;3 screen;3.5 swipe 60 100 60 145 0.6;6 screen", "0Frontend_old", "GameCenter Level1.peldavex=4321", "GameCenter Level2.peldavex=99");
		Assert.Contains("LeftGrid/Handle/ListText(Clone): " + GameCenterInterface.instance.GetLeaderBoard(false, 0)._name, seen[0]);
		Assert.Contains("PanelHandle/Rank0: Player 4321\ntext FrontendController/Leaderboard(Clone)/PanelHandle/Rank1: --- 0", seen[0]);
		Assert.Contains("PanelHandle/Rank0: Player 99\n", seen[1]);
		Assert.DoesNotContain("Spinner", seen[0] + seen[1]);
		// A level reports its score to its own board (level 5: board 4).
		LevelManager.instance.GetLevelByNumber(5).SetScore(4321);
		GameCenterInterface.instance.GetScores(4, false, GameCenterLeaderboardTimeScope.AllTime);
		Assert.Equal(4321, GameCenterInterface.instance.DisplayScores[0].value);
	}

	[Fact]
	public void GameModeFairyPicksAModeAndAPlayerAndLoadsTheLevel()
	{
		// In front of the scene camera: Barcelona, then Battle, which asks for a player: Bakemono. A swipe and a hold
		// before them, with no match's GameManager yet, do nothing.
		int logged = Debug.lines.Count;
		string[] seen = Play("0.5 swipe 100 40 400 40 0.3;1 hold 240 40 0.8;2 tap 101 132;3 tap 101 77;3.5 screen;4 tap 101 21", "0Frontend");
		Assert.DoesNotContain(Debug.lines.GetRange(logged, Debug.lines.Count - logged), l => l.StartsWith("Exception"));
		Assert.Contains("sprite Players/Bakemono", seen[0]);
		Assert.DoesNotContain("sprite Modes/", seen[0]);
		Assert.Equal("Barcelona Battle", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Bakemono/PlayerAI")); // the picked player is the battle's opponent
		Assert.Null(GameObject.Find("GameModeFairy")); // the match's GameManager takes over from the fairy (GameManager.Load)
	}

	[Fact]
	public void QuitAsksAndQuitsByKeysAndTouch()
	{
		string[] seen = Play(Keys(1, "Cancel") + "2 screen;" + Keys(2.5f, "Select") + "3 screen;" + Keys(3.5f, "Cancel") + "4 tap 180 40");
		Assert.Contains("text QuitGameMenu/Yes: YES\ntext QuitGameMenu/No: NO", seen[0]);
		Assert.DoesNotContain("QuitGameMenu", seen[1]);
		Assert.Contains("Application.Quit", Debug.lines[Debug.lines.Count - 2]);
	}

	[Fact]
	public void DebugMenuLoadsTheChosenLocationModeAndPlayer()
	{
		// Location 3 (London Night), mode 4 (don't drop the ball) wants a player: the fourth. The scene's
		// game-mode fairy, kept through the load, picked nothing, so the match plays the debug menu's pick.
		string[] seen = Play("1 tap 200 260;2 tap 280 260;3 tap 280 260;3.5 screen;6 screen", "0Frontend");
		Assert.Contains("DebugMenu(Clone)/Loading: LOADING", seen[0]);
		Assert.Equal("London Night", Application.loadedLevelName);
		Assert.Equal(EGAMEMODES.E_G_DONT_DROP_THE_BALL, global::Play.Game.gameMode);
		Assert.Equal("Junior", global::Play.Game.opponentName);
		Assert.Contains("sprite Interface/Balls/on(Clone)", seen[1]);
	}
}
