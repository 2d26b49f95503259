using UnityEngine;

/// <summary>
/// A class which stores vital information about a character.
/// </summary>
[System.Serializable]
public class Character{

	public Trick[] tricks;
	public string name;
	public int age;
	public string country;
	public GameObject playerPrefab;
	EPLAYER type;
	
	SoundEffect hypeSuccess;
	SoundEffect hypeFail;
	/// <summary>
	/// Constructor is used to name the player and set up any neccessary variables.
	/// </summary>
	public Character(string name, int age, string country, EPLAYER type){
		tricks = new Trick[0];
		this.name = name;
		this.age = age;
		this.country = country;
		this.type = type;
	}
	/// <summary>
	/// Returns the player type.
	/// </summary>
	public EPLAYER GetType(){
		return type;
	}
	/// <summary>
	/// Adds a trick to this character.
	/// </summary>
	public void AddTrick(Trick t){
		// Each character keeps its own copy so per-character locators set later do not alter the
		// shared trick.
		Trick newTrick = (Trick)t.Clone();
		// The array grows by one per call, so adding n tricks copies the array n times.
		System.Array.Resize<Trick>(ref tricks, tricks.Length + 1);
		tricks[tricks.Length-1] = newTrick;
	}
	/// <summary>
	/// Assigns the hype fail sound effect.
	/// </summary>
	public void AddHypeFailSF(SoundEffect s){
		hypeFail = s;
	}
	
	/// <summary>
	/// Returns the hype fail sound effect.
	/// </summary>
	public SoundEffect GetHypeFailSF(){
		return hypeFail;
	}
	/// <summary>
	/// Retrieves a trick by name, useful for act following
	/// where specific animations are needed.
	/// </summary>
	public Trick GetTrickByName(string name){
		
		foreach(Trick t in tricks){
			// Returns the first trick whose clip name matches, or null when none does.
			if(t.getClipName() == name){
				return t;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// this function sets this (the selected) characters
	/// player prefab. This is so we can get their children,
	/// specifically, the locators. 
	/// </summary>
	public void SetPrefab(GameObject player){
		playerPrefab = player;
	}

	/// <summary>
	/// This function gets references to all the locators for
	/// all tricks.
	/// </summary>
	public void SetLocators(){
		foreach(var trick in tricks){
			// Requires SetPrefab to have been called with a prefab whose first child is the mesh.
			GameObject mesh = playerPrefab.transform.GetChild(0).gameObject;
			// The locator path is "<mesh name>/locators/<clip name>", so a trick with no matching
			// child gets a null locator.
			GameObject loc = GameObject.Find(mesh.name + "/locators/" + trick.getClipName());
			trick.SetReceiveLocator(loc);
		}
		/*
		 * Fix up juggle locators to stand above ball
		 */
		foreach(var trick in tricks){
			// Juggle locators are raised 0.2 units, so calling this twice raises them twice.
			if(trick.HasTrickType(ETRICKTYPE.E_TT_JUGGLE)){
				Vector3 v = trick.GetReceiveLocator().transform.position;
				v.y += 0.2f;
				trick.GetReceiveLocator().transform.position = v;
			}
		}
	}
}
