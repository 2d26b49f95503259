using System.Collections.Generic;

/// <summary>
/// What the player has bought in the store. Purchases are made and restored by the phone's billing
/// service, which is not here: its stand-in answers that nothing is paid for.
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
			{
				_instance = new StoreController();
				_instance.Purchased.AddRange(RestorePurchases());
			}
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
	
	/// <summary>
	/// Billing service stand-in: no purchase is paid.
	/// </summary>
	static string[] RestorePurchases ()
	{
		return new string[0];
	}
}
