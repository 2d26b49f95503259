using System.Collections;

/// <summary>
/// The wardrobe catalogue: the items of each type, in the order the customize menu lists them.
/// The first item of each type is free; every other one is the reward of an achievement.
/// </summary>
public class Clothing {

	private static Clothing _instance = null;
	private ArrayList items = new ArrayList();

	public static Clothing instance {
		get {
			if (_instance == null) {
				_instance = new Clothing();
			}
			return _instance;
		}
	}

	public Clothing() {
		// TYPE || ITEMS (as many as Interface has models of the type) || FIRST INDEX
		Add(_clothing._types.Hair, 5, 0);
		Add(_clothing._types.Shirts, 15, 0);
		Add(_clothing._types.Shoes, 6, 0);
		Add(_clothing._types.Glasses, 3, 0);
		Add(_clothing._types.Earings, 7, 0);
		Add(_clothing._types.Shorts, 5, 0);
		// Interface never keeps ball 0 (it moves it to 1), so balls count from 1.
		Add(_clothing._types.Balls, 6, 1);
	}

	private void Add(_clothing._types type, int count, int first) {
		for (int i = first; i < first + count; i++) {
			items.Add(new _clothing(type, i, i > first));
		}
	}

	public _clothing[] GetList(_clothing._types type) {
		ArrayList list = new ArrayList();
		foreach (_clothing c in items) {
			if (c.Type == type) {
				list.Add(c);
			}
		}
		return (_clothing[])list.ToArray(typeof(_clothing));
	}

	public int GetNumberItems(_clothing._types type) {
		return GetList(type).Length;
	}

	/// <summary>
	/// Unlocks the item with this image name (an achievement's reward).
	/// </summary>
	public void Unlock(string imageName) {
		foreach (_clothing c in items) {
			if (c.ImageName == imageName) {
				c.SetLocked(false);
			}
		}
	}

	public void UnlockAll() {
		foreach (_clothing c in items) {
			c.SetLocked(false);
		}
	}

	public void Reset() {
		foreach (_clothing c in items) {
			c.SetLocked(true);
		}
	}
}
