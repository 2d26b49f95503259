using System.Collections.Generic;

/// <summary>
/// What the player has bought in the store. Purchases come from the phone's billing service, which
/// is not here, so nothing is ever bought.
/// </summary>
public class StoreController
{
	List<string> Purchased = new List<string>();
	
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
	/// Forgets every purchase (the options' reset cheat).
	/// </summary>
	public void Reset ()
	{
		Purchased.Clear();
	}
}
