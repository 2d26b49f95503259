/// <summary>
/// What the player has bought in the store. Purchases come from the phone's billing service, which
/// is not here, so nothing is ever bought.
/// </summary>
public class StoreController
{
	static StoreController _instance;
	
	public static StoreController instance
	{
		get
		{
			if(_instance == null)
				_instance = new StoreController();
			return _instance;
		}
	}
	
	/// <summary>
	/// The options' reset cheat; there is no purchase to forget.
	/// </summary>
	public void Reset ()
	{
	}
}
