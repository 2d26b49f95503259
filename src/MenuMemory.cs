/// <summary>
/// Where the main menu's focus stood, so the menu opens there again.
/// </summary>
public class MenuMemory
{
	public int i_mainmenu;
	public int i_mainlist;
	
	static MenuMemory _instance;
	
	public static MenuMemory instance
	{
		get
		{
			if(_instance == null)
				_instance = new MenuMemory();
			return _instance;
		}
	}
}
