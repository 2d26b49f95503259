/*
 * Integration tests for the front-end services, run against a shared engine world. Each test first
 * calls FrontEnd, which resets process statics, starts on an empty preferences file, loads scene 2
 * and runs one short frame. The test then works with level scores, translations, achievements,
 * clothing locks and song data. Restart reuses the same preferences file, so a test can set values
 * and then check what survives a reload. Tests that switch language set English again at the end,
 * because later tests read the same static instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Songs, languages, levels, achievements, leaderboards and the wardrobe, in the front end the host builds.
public class ServicesTests
{
	/// <summary>
	/// Every value of the enum, used to check each language's tables in turn.
	/// </summary>
	static readonly ELANGUAGE[] Languages = (ELANGUAGE[])Enum.GetValues(typeof(ELANGUAGE));

	/// <summary>A fresh start, then the front end (scene 2) with its services, one frame run.</summary>
	static void FrontEnd()
	{
		// Statics are reset before the host starts, so values left by an earlier test cannot reach
		// this one's start-up.
		NewProcess();
		Fresh.Start();
		Engine.LoadLevelNow(2);
		// A tenth of a second of frames lets the scene's components run their start-up before the
		// test reads any service.
		Fresh.Run(0.1f);
	}

	/// <summary>The host started again on the same preferences file, read anew as a new process would.</summary>
	static void Restart()
	{
		// The path is saved here and set again after Host.Start and before the level load, so the
		// reloaded services read the file the previous run wrote.
		string prefs = PlayerPrefs.path;
		NewProcess();
		Host.Start();
		PlayerPrefs.path = prefs;
		Engine.LoadLevelNow(2);
		Fresh.Run(0.1f);
	}

	/// <summary>The game's statics as a new process has them.</summary>
	static void NewProcess()
	{
		AchievementPopup.Latch = false;
		Interface.SelectedLanguage = ELANGUAGE.E_L_ENGLISH;
	}

	static Level LevelNr(int n) { return LevelManager.instance.GetLevelByNumber(n); }

	/// <summary>
	/// Scans achievements in index order and returns the first whose _id matches, or null when none
	/// does. Callers read fields straight away, so an unknown id fails the test with a null
	/// reference.
	/// </summary>
	static _Achievement Achievement(string id)
	{
		var gc = GameCenterInterface.instance;
		for (int i = 0; i < gc.GetNumAchievements(); i++)
			if (gc.GetAchievements(false, i)._id == id) return gc.GetAchievements(false, i);
		return null;
	}

	[Fact]
	public void BestScoreAndRankOutliveARestartAndOnlyABetterOneReplacesThem()
	{
		FrontEnd();
		// 5000 with rank B is the first stored result for level 3.
		LevelNr(3).SetScore(5000);
		LevelNr(3).SetRank((int)ERANKINGS.E_R_B);
		Restart();
		Assert.Equal(5000, LevelNr(3).GetScore());
		Assert.Equal((int)ERANKINGS.E_R_B, LevelNr(3).GetRank());
		// A lower score and a worse rank, which must not replace 5000 and B after the restart.
		LevelNr(3).SetScore(3000);
		LevelNr(3).SetRank((int)ERANKINGS.E_R_C);
		Restart();
		Assert.Equal(5000, LevelNr(3).GetScore());
		Assert.Equal((int)ERANKINGS.E_R_B, LevelNr(3).GetRank());
		// A higher score and rank, which must replace the stored pair.
		LevelNr(3).SetScore(7000);
		LevelNr(3).SetRank((int)ERANKINGS.E_R_S);
		Restart();
		Assert.Equal(7000, LevelNr(3).GetScore());
		Assert.Equal((int)ERANKINGS.E_R_S, LevelNr(3).GetRank());
		// A level that was never scored reads -1.
		Assert.Equal(-1, LevelNr(4).GetScore());
	}

	[Fact]
	public void SwitchingLanguageChangesDescriptionsMenuTextsLabelsAndTrophyNames()
	{
		FrontEnd();
		Assert.Equal("Jalrania 7", Translation.GetString("Jalrania 7")); // a label with no entry keeps its text
		Assert.Equal("Options", Translation.GetString("Options")); // mixed case stays mixed
		// Surrounding spaces are trimmed before the lookup.
		Assert.Equal("WORLD TOUR", Translation.GetString(" WORLD TOUR "));
		// The finally block sets English again even if an assertion fails, since the language
		// survives in the shared world.
		try
		{
			Assert.Equal("Skatepark: Learn the basic moves with Lady Dye.", LevelNr(1).GetDescription());

			LanguageManager.instance.ChangeLanguage(ELANGUAGE.E_L_FRENCH);
			Assert.Equal("Skatepark: Apprends les gestes de base avec Lady Dye.", LevelNr(1).GetDescription());
			Assert.Equal("Prends ton temps et regarde les anneaux.", LevelNr(1).GetTip());
			Assert.Equal("Musique", LanguageManager.instance.GetTranslatedString("MenuTexts", "music"));
			Assert.Equal("Sans faute", Achievement("Flawless.peldavex")._name);
			Assert.Equal("NIVEAU 5", GameCenterInterface.instance.GetLeaderBoard(false, 4)._name);

			// NewProcess sets English before the host starts again, so French text after the
			// restart must come from the saved preferences.
			Restart();
			GameObject.Find("QuitGameMenu").GetComponent<QuitMenu>().ShowConfirmQuit();
			Fresh.Run(0.1f);
			Assert.Equal("OUI", GameObject.Find("QuitGameMenu/Yes").GetComponent<TextMesh>().text);
			Assert.Equal("Londres la nuit: Marque un maximum de points avant la fin du morceau.", LevelNr(2).GetDescription());
		}
		finally
		{
			LanguageManager.instance.ChangeLanguage(ELANGUAGE.E_L_ENGLISH);
		}
	}

	[Fact]
	public void AnAchievementIsGainedOnceShowsItsPopupAndStaysCompletedWithItsPoints()
	{
		FrontEnd();
		var gc = GameCenterInterface.instance;
		Assert.False(Achievement("Flawless.peldavex")._completed);
		Assert.True(Clothing.instance.GetList(_clothing._types.Glasses)[2].Locked);
		// The achievement is gained twice in a row, yet only one popup appears.
		gc.GainAchievement("Flawless.peldavex", 100);
		gc.GainAchievement("Flawless.peldavex", 100);
		// At 2.5 s the popup is still shown. After 3 more seconds it is gone, so its lifetime
		// falls between 2.5 s and 5.5 s.
		Fresh.Run(2.5f);
		Assert.Contains("text AchievementPopup(Clone)/Name: FLAWLESS", Host.Screen());
		Assert.Single(Engine.AllObjects(), o => o.name == "AchievementPopup(Clone)");
		Fresh.Run(3f);
		Assert.DoesNotContain(Engine.AllObjects(), o => o.name == "AchievementPopup(Clone)");

		Restart();
		_Achievement flawless = Achievement("Flawless.peldavex");
		Assert.True(flawless._completed);
		// The achievement keeps its own 30 points, whatever value was passed to GainAchievement.
		Assert.Equal(30, flawless._points);
		Assert.Equal("Flawless", flawless._name);
		// Completing this achievement unlocked the third glasses item, and the unlock persisted
		// across the restart.
		Assert.False(Clothing.instance.GetList(_clothing._types.Glasses)[2].Locked);
		// Gaining an achievement that is already complete shows no popup and completes nothing
		// else. Exactly one achievement is complete.
		gc.GainAchievement("Flawless.peldavex", 100);
		Fresh.Run(0.1f);
		Assert.DoesNotContain(Engine.AllObjects(), o => o.name == "AchievementPopup(Clone)");
		Assert.Equal(1, Enumerable.Range(0, gc.GetNumAchievements()).Count(i => gc.GetAchievements(false, i)._completed));
	}

	[Fact]
	public void WardrobeUnlockAllThenResetLeavesOnlyTheFirstItemOfEachType()
	{
		FrontEnd();
		var types = (_clothing._types[])Enum.GetValues(typeof(_clothing._types));
		Clothing.instance.UnlockAll();
		Restart();
		// UnlockAll is checked after a restart, so the unlocks must have been saved.
		Assert.All(types, t => Assert.All(Clothing.instance.GetList(t), c => Assert.False(c.Locked)));
		Clothing.instance.Reset();
		// The expected sequence is one false followed by count − 1 trues. For a type with 4 items
		// it is [false, true, true, true].
		Assert.All(types, t => Assert.Equal(new[] { false }.Concat(Enumerable.Repeat(true, Clothing.instance.GetNumberItems(t) - 1)),
			Clothing.instance.GetList(t).Select(c => c.Locked)));
	}

	// ---- the rules the jobs rest on ----

	[Fact]
	public void EveryLevelsSongHasAMapPerDifficultyThatBeatManagerParsesWithinItsSilentClip()
	{
		FrontEnd();
		SongManager songs = GameObject.Find("SongManager").GetComponent<SongManager>();
		// Init is called explicitly before titles are looked up.
		songs.Init();
		for (int n = 1; n <= LevelManager.instance.GetLevelCount(); n++)
		{
			Song song = LevelNr(n).GetSong();
			Assert.Same(song, songs.GetSongByTitle(song.GetTitle()));
			var clip = (AudioClip)Resources.Load("Songs/" + song.GetTitle(), typeof(AudioClip));
			// The stored duration must match the clip's length to 2 decimal places.
			Assert.Equal(song.GetDuration(), clip.length, 2);
			Assert.Equal(4, song.beatMaps.Length);
			foreach (BeatMap map in song.beatMaps)
			{
				float last = 0f;
				// A map is "time,key" pairs separated by ';' with no trailing ';'. A trailing ';'
				// would leave an empty entry that float.Parse rejects. "0.5,2;1.1,4" passes when
				// both times fall inside the clip.
				foreach (string beat in map.GetMap().Split(';'))
				{
					string[] b = beat.Split(',');
					float time = float.Parse(b[0]);
					Assert.InRange(int.Parse(b[1]), 0, 5);
					// Times must rise strictly and stay below the clip's length. Keys run from 0
					// to 5.
					Assert.True(time > last && time < clip.length, song.GetTitle() + " " + beat);
					last = time;
				}
			}
		}
		foreach (string sfx in new[] { "sfx/menu_tap", "sfx/streetnoise_loop", "sfx/hype/male_fail2" })
			Assert.NotNull(Resources.Load(sfx, typeof(AudioClip)));
	}

	[Fact]
	public void EveryLanguageHasEveryKeyTheCodeReads()
	{
		FrontEnd();
		// Every .cs file under src is read as text. The regex collects literal
		// GetTranslatedString("table", "key") calls.
		string code = string.Join("\n", Directory.GetFiles(Path.Combine(Root(), "src"), "*.cs").Select(File.ReadAllText));
		var keys = System.Text.RegularExpressions.Regex.Matches(code, "GetTranslatedString\\(\"(\\w+)\", *\"(\\w+)\"\\)")
			.Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Distinct().ToList();
		// Keys built at run time do not match the regex, so the 7 hint keys and the level key are
		// added by hand.
		for (int i = 0; i < 7; i++) keys.Add(("Hints", i.ToString()));
		keys.Add(("MenuTexts", "level"));
		// The count above 30 guards against a regex that silently matches nothing.
		Assert.True(keys.Count > 30);
		var seen = new Dictionary<string, string>();
		foreach (ELANGUAGE lang in Languages)
		{
			LanguageManager.instance.ChangeLanguage(lang);
			foreach (var (table, key) in keys)
				Assert.False(LanguageManager.instance.GetTranslatedString(table, key) == "", lang + " " + table + " " + key);
			// Across all 31 levels, each needs a description or a tip in every language.
			for (int n = 1; n <= 31; n++) Assert.False(string.IsNullOrEmpty(LevelNr(n).GetDescription() + LevelNr(n).GetTip()));
			var gc = GameCenterInterface.instance;
			for (int i = 0; i < gc.GetNumAchievements(); i++)
				Assert.False(gc.GetAchievements(false, i)._name == "" || gc.GetAchievements(false, i)._CompletedText == "", lang + " " + gc.GetAchievements(false, i)._id);
			// The credits text and the music label together must differ from every earlier
			// language's, so no language repeats another language's table.
			string sample = LanguageManager.instance.GetTranslatedText("Credits").text + LanguageManager.instance.GetTranslatedString("MenuTexts", "music");
			Assert.DoesNotContain(sample, seen.Values);
			seen[lang.ToString()] = sample;
		}
		LanguageManager.instance.ChangeLanguage(ELANGUAGE.E_L_ENGLISH);
	}

	/// <summary>
	/// Walks up from the test binaries' folder until it finds the folder holding Game.sln.
	/// </summary>
	static string Root()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	[Fact]
	public void QueuedAchievementsAreGainedOnlyWhenShownAndPartOrSilentGainsShowNoPopup()
	{
		FrontEnd();
		var gc = GameCenterInterface.instance;
		// Queuing the same achievement twice completes nothing until the queue is shown.
		gc.QueueAchievement("Golden.peldavex");
		gc.QueueAchievement("Golden.peldavex");
		// A gain of 50 leaves the achievement incomplete. Passing true with 100 completes the
		// achievement, unlocks the fifth ball, and shows no popup.
		gc.GainAchievement("Murphy_Law.peldavex", 50);
		gc.GainAchievement("Ole.peldavex", 100, true);
		Fresh.Run(0.1f);
		Assert.False(Achievement("Golden.peldavex")._completed);
		Assert.False(Achievement("Murphy_Law.peldavex")._completed);
		Assert.True(Achievement("Ole.peldavex")._completed);
		Assert.False(Clothing.instance.GetList(_clothing._types.Balls)[4].Locked);
		Assert.DoesNotContain(Engine.AllObjects(), o => o.name == "AchievementPopup(Clone)");
		// Showing the queue twice completes the achievement once and shows a single popup.
		gc.ShowQueuedAchievements();
		gc.ShowQueuedAchievements();
		Fresh.Run(0.1f);
		Assert.True(Achievement("Golden.peldavex")._completed);
		Assert.Single(Engine.AllObjects(), o => o.name == "AchievementPopup(Clone)");
		// Reset clears completions, including the silent one.
		gc.ResetAchievements();
		Assert.False(Achievement("Ole.peldavex")._completed);
	}
}
