/// <summary>
/// Pairs one difficulty level with its beat map string, the "time,key;" text that BeatManager
/// parses.
/// </summary>
public class BeatMap
{
	private string map;
	
	private EDIFFICULTYLEVEL difficulty;
	
	public BeatMap(EDIFFICULTYLEVEL difficulty, string map)
	{
		this.map = map;
		this.difficulty = difficulty;
	}
	
	public string GetMap()
	{
		return this.map;
	}
	
	public EDIFFICULTYLEVEL GetDifficulty()
	{
		return this.difficulty;
	}
}
