// Stand-in for Prime31's GameCenter binding: a sign-in service that opens nothing; calls are logged and return.
using UnityEngine;

public enum GameCenterLeaderboardTimeScope
{
	Today,
	Week,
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
}
