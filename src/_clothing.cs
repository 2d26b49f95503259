/// <summary>
/// One item of the wardrobe. RonIndex is the index Interface keeps for the item (the position of
/// its model in Interface's arrays); the image name is also the item's id in achievement rewards.
/// </summary>
public class _clothing {

	public enum _types {
		Hair,
		Shirts,
		Shoes,
		Glasses,
		Earings,
		Shorts,
		Balls
	}

	private _types type;
	private int ronIndex;
	private bool lockable;

	public _clothing(_types type, int ronIndex, bool lockable) {
		this.type = type;
		this.ronIndex = ronIndex;
		this.lockable = lockable;
	}

	public _types Type {
		get { return type; }
	}

	public int RonIndex {
		get { return ronIndex; }
	}

	public string ImageName {
		get { return type.ToString().ToLower() + ronIndex; }
	}

	/// <summary>
	/// Kept in Preferences; an item that is worn from the start is never locked.
	/// </summary>
	public bool Locked {
		get { return lockable && Preferences.GetInt("ClothingLocked" + ImageName, 1) == 1; }
	}

	public void SetLocked(bool locked) {
		if (lockable) {
			Preferences.SetInt("ClothingLocked" + ImageName, Interface.BoolToInt(locked));
		}
	}
}
