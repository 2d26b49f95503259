using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A match played from the host as a player plays it: the level select's pick (the host's
/// "level" line), touches on the screen, the keyboard buttons.</summary>
static class Play
{
	public static readonly Vector2 Left = new Vector2(50, 27), Right = new Vector2(430, 27), Pause = new Vector2(460, 300),
		Empty = new Vector2(240, 200), Stop = new Vector2(120, 160), Restart = new Vector2(240, 160), Resume = new Vector2(360, 160), Yes = new Vector2(160, 120);

	public static GameManager Game { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }
	public static BeatManager Beats { get { return GameObject.Find("BeatManager").GetComponent<BeatManager>(); } }
	public static ScoreManager Score { get { return GameObject.Find("ScoreManager").GetComponent<ScoreManager>(); } }

	/// <summary>Picks the level and, when its walkthrough was seen before, runs the countdown and taps to start.</summary>
	public static void Level(int number, bool walkthroughSeen = true)
	{
		Fresh.Start();
		if (walkthroughSeen) PlayerPrefs.SetInt("Locked" + (number + 1), 0);
		Match.Play(number);
		Engine.Step();
		if (!walkthroughSeen) return;
		Until(() => Game.beginScreenMode, 10);
		Tap(Empty);
		Until(() => Game.currentState == ESTATE.E_S_PLAYING, 3);
	}

	/// <summary>Steps until the condition holds (false when the seconds run out). A player who keeps
	/// playing touches the screen now and then; a touch on no button only tells the game so.</summary>
	public static bool Until(Func<bool> done, float seconds, bool playing = false)
	{
		float end = Time.realtimeSinceStartup + seconds, touch = Time.realtimeSinceStartup + 3f;
		while (!done())
		{
			if (Time.realtimeSinceStartup > end) return false;
			if (playing && Time.realtimeSinceStartup > touch) { Tap(Empty); touch += 3f; }
			Engine.Step();
		}
		return true;
	}

	public static void Touch(int finger, TouchPhase phase, params Vector2[] at)
	{
		var touches = new Touch[at.Length];
		for (int i = 0; i < at.Length; i++) touches[i] = new Touch { fingerId = finger + i, phase = phase, position = at[i], tapCount = 1 };
		Input.SetTouches(touches);
		Engine.Step();
	}

	public static void Tap(Vector2 at)
	{
		Touch(0, TouchPhase.Began, at);
		Touch(0, TouchPhase.Ended, at);
		Touch(0, TouchPhase.Ended); // a frame with no finger: the next touch is a new one
	}

	/// <summary>A finger (two at once when two starts are given) moved 150 pixels that way.</summary>
	public static void Swipe(Vector2 by, params Vector2[] from)
	{
		Touch(0, TouchPhase.Began, from);
		var to = new Vector2[from.Length];
		for (int i = 0; i < from.Length; i++) to[i] = from[i] + by;
		Touch(0, TouchPhase.Moved, to);
		Touch(0, TouchPhase.Ended, to);
		Touch(0, TouchPhase.Ended);
	}

	public static void Press(string button, float seconds = 0.05f)
	{
		Input.SetButton(button, true);
		Until(() => false, seconds);
		Input.SetButton(button, false);
		Engine.Step();
	}

	/// <summary>The next beat on a tap button (keys 2 and 5), the sooner of the two, once the buttons show.</summary>
	public static BeatObject NextBeat()
	{
		Until(() => !GameObject.Find("GUI").GetComponent<GUIScript>().IsHidden(), 60, true);
		BeatObject left = Beats.NextBeatForKey(2), right = Beats.NextBeatForKey(5);
		return right == null || (left != null && left.getTime() < right.getTime()) ? left : right;
	}

	/// <summary>Waits until the next button beat is the given seconds away, then taps its button (the
	/// touch lands about 0.05 s later, in the steps that make it).</summary>
	public static BeatObject TapBeat(float early)
	{
		BeatObject beat = NextBeat();
		Until(() => Beats.timeToBeat(beat) <= early + 0.05f, 60, true);
		Tap(beat.getKey() == 2 ? Left : Right);
		return beat;
	}

	/// <summary>The swipes (150 pixels) that the gesture example's arrows ask for, in their order.</summary>
	public static List<Vector2> Arrows()
	{
		var by = new Dictionary<string, Vector2> { { "left(Clone)", new Vector2(-150, 0) }, { "right(Clone)", new Vector2(150, 0) }, { "up(Clone)", new Vector2(0, 150) }, { "down(Clone)", new Vector2(0, -150) } };
		var arrows = new List<Vector2>();
		foreach (Transform arrow in GameObject.Find("GestureExample").transform) arrows.Add(by[arrow.name]);
		return arrows;
	}

	public static bool Shown(string path)
	{
		GameObject go = GameObject.Find(path);
		return go != null && (go.GetComponent<PackedSprite>() == null || !go.GetComponent<PackedSprite>().IsHidden());
	}

	public static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

	public static bool Popup { get { return GameObject.FindGameObjectsWithTag("AchievementPopup").Length > 0; } }
}

public class MatchTests
{
	[Fact]
	public void TimeAttackGradesTapsCountsMissesAndWinsAtTheSongsEnd()
	{
		Play.Level(2);
		Play.TapBeat(0f);
		Assert.True(Play.Shown("Interface/Results(Clone)/perfect"));
		Assert.Equal(50f, Play.Score.GetScore());
		Play.TapBeat(0.15f);
		Assert.True(Play.Shown("Interface/Results(Clone)/good"));
		BeatObject early = Play.TapBeat(0.35f);
		Assert.True(Play.Shown("Interface/Results(Clone)/tooearly"));
		Assert.Equal(90f, Play.Score.GetScore());
		Assert.Equal(2, Play.Score.GetLongestStreak());
		Play.Until(() => Play.Beats.timeToBeat(early) < 0f, 2);
		BeatObject missed = Play.NextBeat();
		Play.Until(() => Play.Beats.timeToBeat(missed) < -0.5f, 60, true);
		Assert.Equal(1, Play.Score.GetTotalMisses());
		Assert.True(Play.Until(() => Play.Game.currentState == ESTATE.E_S_ENDED, 200, true));
		Assert.True(Play.Until(() => Play.Popup, 3)); // won without a balance or a hype trick: Tap_Dancing
		Assert.False(Play.Game.endResultsMode);
		Assert.True(Play.Until(() => Play.Game.endResultsMode, 10));
		Assert.False(Play.Popup);
		Assert.Equal(Play.Score.GetScore().ToString(), Play.Text("EndResults/EndResultsScreen/resultTexts/scoreText"));
		Assert.Equal("2", Play.Text("EndResults/EndResultsScreen/resultTexts/streakText"));
		Assert.True(Play.Shown("EndResults/EndResultsScreen/rankingD"));
		Assert.Equal("Newbie", Play.Text("EndResults/EndResultsScreen/resultTexts/rankText"));
		Assert.Equal((int)Play.Score.GetScore(), PlayerPrefs.GetInt("BestScoreLevel2", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("Locked3", 1));
	}

	[Fact]
	public void HypeEnduranceMeterFallsRisesWithTapsAndLosesWhenEmpty()
	{
		int logged = Debug.lines.Count;
		Play.Level(5);
		var meter = GameObject.Find("Interface/AttentionMeter").GetComponent<AttentionMeter>();
		Play.Until(() => !GameObject.Find("GUI").GetComponent<GUIScript>().IsHidden(), 10);
		Play.Tap(Play.Left); // at once, while the first slider still rises: too early
		Assert.True(Play.Shown("Interface/Results(Clone)/tooearly"));
		Assert.DoesNotContain(Debug.lines.GetRange(logged, Debug.lines.Count - logged), l => l.StartsWith("Exception"));
		Assert.True(Play.Until(() => meter.attention < 100f, 20, true));
		BeatObject beat = Play.NextBeat();
		Play.Until(() => Play.Beats.timeToBeat(beat) < 0.05f, 60, true);
		float before = meter.attention;
		Play.Tap(beat.getKey() == 2 ? Play.Left : Play.Right);
		Assert.Equal(before + 2f, meter.attention);
		Assert.True(Play.Until(() => GameObject.Find("Lose") != null, 60, true));
		Assert.Equal(0f, meter.attention);
		Assert.True(Play.Until(() => Play.Game.IsPauzed(), 10));
		Assert.True(Play.Shown("Interface/PauzeMenu/Background"));
	}

	[Fact]
	public void DontDropTheBallBalancesByKeysLosesOnTheThirdDropThenRestarts()
	{
		UnityEngine.Random.seed = 5; // a heel stall: the first drop falls due while its end plays, and drops the ball from the stall
		Play.Level(3);
		Play.Until(() => !GameObject.Find("GUI").GetComponent<GUIScript>().IsHidden(), 10);
		Play.Until(() => false, 0.5f);
		for (int i = 0; i < 12; i++) Play.Press("TapLeft"); // a balance needs 12 taps on the buttons first
		Input.SetButton("TapLeft", true);
		Input.SetButton("TapRight", true);
		var balance = GameObject.Find("BalanceManager").GetComponent<BalanceManager>();
		Assert.True(Play.Until(balance.IsBalancing, 10));
		Input.SetButton("TapLeft", false);
		Input.SetButton("TapRight", false);
		float start = Time.time;
		while (balance.IsBalancing() && Time.time - start < 8f)
		{
			Input.SetAxis("KeyboardBalanceAxis", balance.indicator.transform.localPosition.x > 0f ? 1f : -1f);
			Engine.Step();
		}
		Input.SetAxis("KeyboardBalanceAxis", 0f);
		Assert.True(Time.time - start >= 7f); // kept up for 7 s: Stop_Hammer_Time, shown when the match ends
		Assert.True(Play.Until(() => Play.Score.GetTotalDrops() == 2, 120));
		Assert.False(GameObject.Find("Interface/Balls").GetComponent<DontDropGui>().emptyBalls[1].IsHidden()); // two balls gone
		Assert.True(Play.Until(() => GameObject.Find("Lose") != null, 60));
		Assert.Equal(3, Play.Score.GetTotalDrops());
		Assert.True(Play.Until(() => Play.Popup, 1));
		Assert.False(Play.Game.IsPauzed());
		Assert.True(Play.Until(() => Play.Game.IsPauzed(), 10));
		Assert.False(Play.Popup);
		Assert.True(GameObject.Find("Interface/PauzeMenu").GetComponent<PauseFocus>().disableResume);
		Play.Until(() => false, 1);
		Play.Tap(new Vector2(420, 160)); // restart, in the menu slid right
		Play.Until(() => false, 1);
		Play.Tap(Play.Yes);
		Assert.False(Play.Game.IsPauzed());
		Assert.Equal(0, Play.Score.GetTotalDrops());
		Assert.Null(GameObject.Find("Lose"));
		Assert.True(Play.Until(() => Play.Game.currentState == ESTATE.E_S_PLAYING, 5));
	}

	[Fact]
	public void FreestyleBattleAgainstTheComputerEndsWithTheHigherScoreWinning()
	{
		Play.Level(4);
		for (int i = 0; i < 3; i++) Play.TapBeat(0f);
		Assert.True(Play.Score.GetScore() >= 150f);
		Assert.True(Play.Until(() => Play.Game.currentState == ESTATE.E_S_ENDED, 200, true));
		Assert.True(Play.Score.GetOpponentScore() > Play.Score.GetScore());
		Assert.True(Play.Until(() => GameObject.Find("Lose") != null, 10, true));
		Assert.Equal(-1, PlayerPrefs.GetInt("BestScoreLevel4", -1)); // no win kept

		UnityEngine.Random.seed = 0; // the computer's play, which at times outscores every beat tapped
		Play.Level(4); // every beat tapped: the human ends ahead and wins
		while (Play.Game.currentState != ESTATE.E_S_ENDED && Play.NextBeat() != null) Play.TapBeat(0f);
		Assert.True(Play.Until(() => Play.Game.endResultsMode, 30, true));
		Assert.True(Play.Score.GetScore() > Play.Score.GetOpponentScore());
		Assert.Null(GameObject.Find("Lose"));
		Assert.Equal((int)Play.Score.score, PlayerPrefs.GetInt("BestScoreLevel4", -1));
	}

	[Fact]
	public void FreestyleShowdownPassesTheBallBetweenTurns()
	{
		Play.Level(6);
		GameObject human = GameObject.Find("Jalrania/Player"), rival = GameObject.Find("Catio Guillory/PlayerAI");
		Play.TapBeat(0f);
		Assert.Same(human, Play.Game.currentPlayer);
		Assert.Equal(0f, Play.Score.GetOpponentScore());
		Assert.True(Play.Until(() => Play.Game.currentPlayer == rival, 40, true));
		Assert.True(GameObject.Find("GUI").GetComponent<GUIScript>().IsHidden());
		Assert.True(Play.Until(() => Play.Score.GetOpponentScore() > 0f, 10, true));
		Assert.True(Play.Until(() => Play.Game.currentPlayer == human, 40, true));
		Assert.True(Play.Until(() => Play.Game.currentState == ESTATE.E_S_ENDED, 200, true));
		Assert.True(Play.Until(() => GameObject.Find("Lose") != null, 2));
	}

	[Fact]
	public void TutorialTeachesHoldHypeAndGesturesThenTalksAndWins()
	{
		Play.Level(1);
		var tutorial = GameObject.Find("TutorialScript").GetComponent<TutorialScript>();
		Assert.True(Play.Until(() => tutorial.freeze, 70)); // the hold lesson waits
		Play.Touch(0, TouchPhase.Began, Play.Left, Play.Right);
		Play.Touch(0, TouchPhase.Stationary, Play.Left, Play.Right); // both thumbs stay on the buttons
		Assert.True(Play.Until(() => !tutorial.freeze, 3));
		Play.Touch(0, TouchPhase.Ended, Play.Left, Play.Right);
		Play.Touch(0, TouchPhase.Ended);
		Assert.True(Play.Until(() => GameObject.Find("BalanceManager").GetComponent<BalanceManager>().IsBalancing(), 10));
		Assert.True(Play.Until(() => tutorial.freeze, 40)); // the hype lesson: both thumbs swipe up
		Play.Swipe(new Vector2(0, 150), new Vector2(50, 100), new Vector2(430, 100));
		Assert.True(Play.Until(() => tutorial.freeze && GameObject.Find("GestureExample") != null, 3));
		List<Vector2> arrows = Play.Arrows();
		Assert.Equal(4, arrows.Count);
		Play.Swipe(-arrows[0], new Vector2(240, 160)); // a wrong arrow: the row shows failed, then again
		Play.Until(() => false, 2.5f);
		foreach (Vector2 by in arrows)
		{
			Play.Swipe(by, new Vector2(240, 160));
			Play.Until(() => false, 0.1f);
		}
		Assert.False(tutorial.freeze);
		Assert.True(Play.Until(() => GameObject.Find("Interface/HypetrickBG").GetComponent<PackedSprite>().IsHidden() == false, 3));
		string talk = StringUtil.lineWrap(LanguageManager.instance.GetTranslatedString("Tutorial", "points"), 100, true);
		Assert.True(Play.Until(() => Play.Text("TutorialScript/tutText") == talk, 120)); // the final talk
		Assert.True(Play.Until(() => Play.Game.endResultsMode, 30));
		Assert.True(PlayerPrefs.GetInt("BestScoreLevel1", -1) >= 0);
	}

	[Fact]
	public void PauseResumesRestartsAndQuitsToTheFrontEnd()
	{
		int logged = Debug.lines.Count;
		Play.Level(2);
		Play.TapBeat(0f);
		Play.Tap(Play.Pause);
		Assert.True(Play.Game.IsPauzed());
		float song = Play.Beats.song.time;
		Play.Swipe(new Vector2(0, 150), new Vector2(50, 100), new Vector2(430, 100)); // nothing while paused
		Play.Until(() => false, 1);
		Assert.Equal(song, Play.Beats.song.time);
		Play.Tap(Play.Resume);
		Assert.False(Play.Game.IsPauzed());
		Assert.True(Play.Until(() => Play.Beats.song.time > song + 0.5f, 1));
		Assert.Equal(1, Play.Score.GetLongestStreak());
		Song playing = GameObject.Find("SongManager").GetComponent<SongManager>().GetSongByTitle(Interface.GetSongTitle());
		for (int i = 0; i < playing.beatMaps.Length; i++) // as the beat mapper writes them: every entry ends with ';'
			playing.beatMaps[i] = new BeatMap(playing.beatMaps[i].GetDifficulty(), playing.beatMaps[i].GetMap() + ";");
		Play.Press("KeyboardPause");
		Assert.True(Play.Game.IsPauzed());
		Play.Press("KeyboardRight"); // resume, restart, stop: restart
		Play.Press("KeyboardSelect");
		Play.Press("KeyboardSelect"); // yes
		Assert.False(Play.Game.IsPauzed());
		Assert.Equal(0f, Play.Score.GetScore());
		Assert.Equal(0, Play.Score.GetLongestStreak());
		Assert.NotNull(Play.NextBeat());
		Assert.True(Play.Until(() => Play.Game.currentState == ESTATE.E_S_PLAYING && Play.Shown("Interface/Pauze"), 10));
		// The restart question is parked off screen again, where the stop question waits.
		Assert.Equal(GameObject.Find("Interface/PauzeMenu/ConfirmStop").transform.position.x, GameObject.Find("Interface/PauzeMenu/ConfirmRestart").transform.position.x, 3);
		Play.Tap(Play.Pause);
		Play.Until(() => false, 1);
		Play.Tap(Play.Stop);
		Play.Until(() => false, 1);
		Play.Tap(Play.Yes);
		Assert.Equal("0Frontend_old", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);

		Play.Level(1); // the tutorial restarts from its pause menu too
		Play.Until(() => Play.Beats.song.time > 10f, 20);
		Play.Press("KeyboardPause");
		Play.Press("KeyboardRight");
		Play.Press("KeyboardSelect");
		Play.Press("KeyboardSelect");
		Assert.DoesNotContain(Debug.lines.GetRange(logged, Debug.lines.Count - logged), l => l.StartsWith("Exception"));
		Assert.True(Play.Until(() => Play.Game.currentState == ESTATE.E_S_PLAYING && Play.Beats.song.time < 2f, 5));
	}

	[Fact]
	public void FirstTutorialWalkthroughShowsWhereToTapThenStartsTheCountdown()
	{
		Play.Level(1, false);
		Assert.True(Play.Until(() => GameObject.Find("Walkthrough") != null, 1));
		Assert.False(TutorialFocus.pkWalkthrough.active);
		Assert.True(Play.Until(() => TutorialFocus.pkWalkthrough.active, 3)); // the pad and keyboard hints too
		Assert.True(Play.Shown("Walkthrough/Tutorial/TapHere/Text"));
		Play.Tap(Play.Right);
		Assert.True(Play.Shown("Walkthrough/Tutorial/NotYet/Cross"));
		Assert.False(TutorialFocus.pkLeft.active);
		Play.Tap(Play.Right); // too soon: nothing
		Assert.True(Play.Until(() => Play.Shown("Walkthrough/Tutorial/TapNow/Text"), 6));
		Play.Tap(Play.Right);
		Assert.Null(GameObject.Find("Walkthrough"));
		Assert.False(TutorialFocus.pkWalkthrough.active);
		Assert.True(Play.Until(() => Play.Game.beginScreenMode, 6));
	}

	[Fact]
	public void ContinueFromTheResultsPlaysTheNextLevel()
	{
		Play.Level(2);
		Assert.True(Play.Until(() => Play.Game.endResultsMode, 200, true));
		Play.Until(() => false, 1);
		Assert.Equal(0f, Time.timeScale);
		Play.Tap(Play.Right); // continue
		Assert.Equal("Something Good", Play.Text("NextLevelInfo/texts/songTitle"));
		Assert.True(Play.Until(() => Application.loadedLevelName == "Skatepark", 2));
		Assert.Equal(3, Interface.selectedLevel.GetNumber());
		Assert.Equal(EGAMEMODES.E_G_DONT_DROP_THE_BALL, Interface.GetMode());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Until(() => GameObject.Find("Walkthrough") != null, 1)); // level 3 for the first time
	}

	[Fact]
	public void FiftyInARowDoublesThePointsUntilTheStreakBreaks()
	{
		Play.Level(2);
		for (int i = 0; i < 50; i++) Play.TapBeat(0f);
		Assert.Equal(50, Play.Score.GetConsecutiveSuccesses());
		float score = Play.Score.GetScore();
		Play.TapBeat(0f);
		Assert.True(Play.Shown("Interface/Results(Clone)/perfect"));
		Assert.Equal(score + 100f, Play.Score.GetScore()); // a perfect's 50, doubled
		score = Play.Score.GetScore();
		Play.TapBeat(0f);
		Assert.Equal(score + 100f, Play.Score.GetScore());
		BeatObject missed = Play.NextBeat();
		Play.Until(() => Play.Beats.timeToBeat(missed) < -0.5f, 60, true);
		Assert.Equal(0, Play.Score.GetConsecutiveSuccesses());
		score = Play.Score.GetScore();
		Play.TapBeat(0f);
		Assert.Equal(score + 50f, Play.Score.GetScore());
	}

	[Fact]
	public void AMatchFromTheDebugMenuLostOffersRestartAndQuit()
	{
		Fresh.Start();
		Interface.selectedLevel = null; // as at a fresh start: no level picked in the world tour
		Application.LoadLevel("0Frontend");
		foreach (int x in new[] { 200, 40, 40 }) // location 3, hype endurance (which asks for a player), the first player
		{
			Play.Until(() => false, 1);
			Play.Tap(new Vector2(x, 260));
		}
		Assert.True(Play.Until(() => GameObject.Find("GameManager") != null && Play.Game.beginScreenMode, 15));
		Play.Tap(Play.Empty);
		Assert.True(Play.Until(() => GameObject.Find("Lose") != null, 100, true));
		Assert.True(Play.Until(() => Play.Game.IsPauzed(), 10));
		Assert.True(Play.Shown("Interface/PauzeMenu/Background"));
	}

	[Fact]
	public void HypeFromAStreakThenBothThumbsUpAndTheShownGestureMakeAHypeTrick()
	{
		UnityEngine.Random.seed = 0; // the juggles, so that the wrong arrow below lands while one heads for the foot
		Play.Level(2);
		for (int i = 0; i < 5; i++) Play.TapBeat(0f);
		Assert.Equal(15f, Play.Score.getHype()); // hype comes from the fifth success in a row on
		while (Play.Score.getHype() < 100f) Play.TapBeat(0f);
		for (int i = 0; i < 5; i++) Play.TapBeat(0f);
		Play.Until(() => false, 0.1f);
		Play.Swipe(new Vector2(0, 150), new Vector2(50, 100), new Vector2(430, 100));
		Assert.True(Play.Until(() => GameObject.Find("GestureExample") != null, 2));
		Play.Until(() => false, 0.2f);
		Play.Swipe(-Play.Arrows()[0], new Vector2(240, 160)); // a wrong arrow: the ball drops, then the juggling goes on
		Assert.True(Play.Until(() => !GameObject.Find("GUI").GetComponent<GUIScript>().IsHidden(), 25));
		while (Play.Score.getHype() < 100f) Play.TapBeat(0f);
		Play.Until(() => false, 0.5f);
		float score = Play.Score.GetScore();
		Play.Swipe(new Vector2(0, 150), new Vector2(50, 100), new Vector2(430, 100));
		Assert.True(Play.Until(() => GameObject.Find("GestureExample") != null, 2));
		foreach (Vector2 by in Play.Arrows()) Play.Swipe(by, new Vector2(240, 160));
		Assert.True(Play.Until(() => Play.Shown("Interface/HypetrickBG"), 3));
		Assert.True(Play.Shown("Interface/GestureBG")); // the row of the swiped arrows shows for a while
		Assert.Equal(4, Play.Arrows().Count);
		Assert.NotEqual("", Play.Text("Interface/HypetrickBG/text"));
		Assert.True(Play.Score.GetScore() >= score + 600f); // twice the trick's points
		Assert.Equal(0f, Play.Score.getHype());
	}
}
