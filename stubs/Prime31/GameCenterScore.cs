// Stand-in for Prime31's GameCenterScore: one leaderboard entry as plain data.

public class GameCenterScore
{
	public string alias;
	public long value;
	public int rank;
}
