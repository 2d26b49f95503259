// Stand-in for Prime31's GameCenter binding: a sign-in service that opens nothing; calls are logged, and the local player's best scores are kept in PlayerPrefs and read back at once.
using System.Collections.Generic;
using UnityEngine;

public enum GameCenterLeaderboardTimeScope
{
	AllTime
}

public class GameCenterBinding
{
	public static void showAchievements()
	{
		Debug.Log("GameCenter: showAchievements (no service, nothing opened)");
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		Debug.Log("GameCenter: showLeaderboardWithTimeScope " + timeScope + " (no service, nothing opened)");
	}

	public static void reportAchievement(string achievementId, float percentComplete)
	{
		Debug.Log("GameCenter: reportAchievement " + achievementId + " " + percentComplete + "%");
	}

	public static void resetAchievements()
	{
		Debug.Log("GameCenter: resetAchievements");
	}

	/// <summary>The board keeps the player's best score.</summary>
	public static void reportScore(long score, string leaderboardId)
	{
		Debug.Log("GameCenter: reportScore " + score + " to " + leaderboardId);
		if (score > PlayerPrefs.GetInt("GameCenter " + leaderboardId, -1))
			PlayerPrefs.SetInt("GameCenter " + leaderboardId, (int)score);
	}

	/// <summary>The scores ranked start to end on the board: here the local player's alone, returned at once (the service answers by event).</summary>
	public static List<GameCenterScore> retrieveScores(bool friendsOnly, GameCenterLeaderboardTimeScope timeScope, int start, int end, string leaderboardId)
	{
		var scores = new List<GameCenterScore>();
		int best = PlayerPrefs.GetInt("GameCenter " + leaderboardId, -1);
		if (best >= 0 && start <= 1 && end >= 1)
			scores.Add(new GameCenterScore { alias = "Player", value = best, rank = 1 });
		return scores;
	}
}
