/// <summary>
/// Holds an achievement's text and point value with an achieved flag that can only be set, never
/// cleared; ToString returns the text.
/// </summary>
public class Achievement
{
	string achievement;
	
	int points;
	
	bool achieved;
	
	public Achievement(string achievement, int points)
	{
		this.achievement = achievement;
		this.points = points;
	}
	
	public void setAchieved() { achieved = true; }
	
	public int getPoints(){ return points;}

	public override string ToString()
	{
		return this.achievement;
	}
	
	public bool IsAchieved()
	{
		return this.achieved;
	}
}
