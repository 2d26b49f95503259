using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A match played from the host as a player plays it: the level select's pick (the host's
/// "level" line), touches on the screen, the pad and keyboard buttons.</summary>
static class Play
{
	public static readonly Vector2 Left = new Vector2(50, 27), Right = new Vector2(430, 27), Pause = new Vector2(460, 300), Middle = new Vector2(240, 160);

	public static GameManager Game { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }
	public static BeatManager Beats { get { return GameObject.Find("BeatManager").GetComponent<BeatManager>(); } }
	public static ScoreManager Score { get { return GameObject.Find("ScoreManager").GetComponent<ScoreManager>(); } }

	/// <summary>Picks the level (its walkthrough seen before unless asked), runs the countdown and taps to start.</summary>
	public static void Level(int number, bool walkthroughSeen = true)
	{
		Fresh.Start();
		if (walkthroughSeen) PlayerPrefs.SetInt("Locked" + (number + 1), 0);
		Match.Play(number);
		Engine.Step();
		if (!walkthroughSeen) return;
		Until(() => Game.beginScreenMode, 10);
		Tap(Middle);
		Until(() => Game.currentState == ESTATE.E_S_PLAYING, 3);
	}

	/// <summary>Steps until the condition holds; false when the seconds run out first.</summary>
	public static bool Until(Func<bool> done, float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (!done())
		{
			if (Time.realtimeSinceStartup > end) return false;
			Engine.Step();
		}
		return true;
	}

	public static void Touch(int finger, TouchPhase phase, Vector2 at)
	{
		Input.SetTouches(new[] { new Touch { fingerId = finger, phase = phase, position = at, tapCount = 1 } });
		Engine.Step();
	}

	public static void Tap(Vector2 at)
	{
		Touch(0, TouchPhase.Began, at);
		Touch(0, TouchPhase.Ended, at);
		Input.SetTouches(new Touch[0]);
	}

	/// <summary>The next beat of a tap button (keys 2 and 5), the sooner of the two.</summary>
	public static BeatObject NextBeat()
	{
		BeatObject left = Beats.NextBeatForKey(2), right = Beats.NextBeatForKey(5);
		return right == null || (left != null && left.getTime() < right.getTime()) ? left : right;
	}

	/// <summary>Waits until the next button beat is the given seconds away, then taps its button.</summary>
	public static BeatObject TapBeat(float early)
	{
		BeatObject beat = NextBeat();
		int key = beat.getKey();
		Until(() => Beats.timeToBeat(beat) <= early, 60);
		Tap(key == 2 ? Left : Right);
		return beat;
	}

	public static bool Shown(string path)
	{
		GameObject go = GameObject.Find(path);
		return go != null && (go.GetComponent<PackedSprite>() == null || !go.GetComponent<PackedSprite>().IsHidden());
	}

	public static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }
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
		BeatObject early = Play.TapBeat(0.6f);
		Assert.True(Play.Shown("Interface/Results(Clone)/tooearly"));
		Assert.Equal(90f, Play.Score.GetScore());
		Assert.Equal(2, Play.Score.GetLongestStreak());
		Play.Until(() => Play.Beats.timeToBeat(early) < 0f, 2);
		BeatObject missed = Play.NextBeat();
		Play.Until(() => Play.Beats.timeToBeat(missed) < -0.5f, 60);
		Assert.Equal(1, Play.Score.GetTotalMisses());
		bool ended = Play.Until(() => Play.Game.endResultsMode, 200);
		Assert.True(ended);
		Assert.Equal(Play.Score.GetScore().ToString(), Play.Text("EndResults/EndResultsScreen/resultTexts/scoreText"));
		Assert.Equal("2", Play.Text("EndResults/EndResultsScreen/resultTexts/streakText"));
		Assert.True(Play.Shown("EndResults/EndResultsScreen/rankingD"));
		Assert.Equal((int)Play.Score.GetScore(), PlayerPrefs.GetInt("BestScoreLevel2", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("Locked3", 1));
	}
}
