/// <summary>
/// One leaderboard of GameCenterInterface: its id with the game centre and its name as shown.
/// </summary>
public class _LeaderBoards {

	public string _id;
	public string _name;

	public _LeaderBoards(string id) {
		_id = id;
	}
}
