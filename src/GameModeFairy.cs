/*
 * Runs a menu that goes from level buttons to mode buttons and, for battle and showdown modes, to
 * player buttons, then loads the chosen scene asynchronously. Tap casts a ray from the touch point
 * and reacts only to a visible sprite, choosing by its parent group name and its own name. A
 * player tap saves the player and re-runs DoTheTinkerbell with the saved mode, which then takes
 * the load branch. The object is kept through scene loads, and once loading finishes Update calls
 * Load on the GameManager found in the new scene.
 */
using UnityEngine;

public class GameModeFairy : MonoBehaviour 
{
	
	EGAMEMODES selectedMode;
	/// <summary>
	/// Empty until a level button is tapped; it is used as the scene name, with " Battle" added for
	/// battle and showdown modes.
	/// </summary>
	string level = string.Empty;
	string player = string.Empty;
	GUIText progressText;
	AsyncOperation asyncOp;
	
	// Use this for initialization
	void Start ()
	{
		// Kept through the load so Update can keep polling asyncOp and GetMode and GetPlayer can
		// still be read afterwards.
		DontDestroyOnLoad(this);
		Application.targetFrameRate = 60;
		GameObject progress = GameObject.Find("Progress");
		if(progress != null)
		{
			progressText = progress.GetComponent<GUIText>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// asyncOp stays set after completion; manager.Load() destroys the fairy's object, so the
		// call is not repeated.
		if(asyncOp != null)
		{
			if(asyncOp.isDone)
			{
				GameManager manager = GameObject.Find("GameManager").GetComponent<GameManager>();
				manager.Load();
			}
		}
	}
	
	public EGAMEMODES GetMode()
	{
		return selectedMode;
	}
	
	/// <summary>True once this fairy has started loading the level it picked.</summary>
	public bool LoadedLevel()
	{
		return asyncOp != null;
	}
	
	public string GetPlayer()
	{
		return player;
	}
	
	public void SetPlayer(string val)
	{
		player = val;
	}
	
	public void DoTheTinkerbell(EGAMEMODES mode)
	{
		selectedMode = mode;
		
		// Battle and showdown need a player pick first; every other mode loads the level straight
		// away.
		if(mode == EGAMEMODES.E_G_FREESTYLE_BATTLE || mode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
		{
			// First pass with no player: shows the player buttons and hides the mode buttons,
			// moving each shown button by -0.1 on z and each hidden one by +0.1.
			if(player == string.Empty)
			{
				GameObject players = GameObject.Find("Players");
				foreach(Transform playerButton in players.transform)
				{
					PackedSprite sprite = playerButton.gameObject.GetComponent<PackedSprite>();
					sprite.Hide(false);
					Vector3 tempPos = playerButton.position;
					tempPos.z -= 0.1f;	
					playerButton.transform.position = tempPos;
				}
				GameObject modes = GameObject.Find("Modes");
				foreach(Transform modeButton in modes.transform)
				{
					PackedSprite sprite = modeButton.gameObject.GetComponent<PackedSprite>();
					sprite.Hide(true);
					Vector3 tempPos = modeButton.position;
					tempPos.z += 0.1f;	
					modeButton.transform.position = tempPos;
				}
				return;
			}
			else
			{	
				// Example: level "Tokyo" in showdown mode loads the scene "Tokyo Battle". This
				// needs the Progress text found in Start.
				asyncOp = Application.LoadLevelAsync(level + " Battle");
				progressText.text = "LOADING...";
			}
		}
		else
		{
			asyncOp = Application.LoadLevelAsync(level);
			progressText.text = "LOADING...";
		}
	}
	
	public void Tap(Finger f)
	{
		Ray ray = Camera.main.ScreenPointToRay(f.GetTouchInfo().position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			// These checks are not chained, but a hit has only one parent name, so at most one
			// group branch runs.
			if(hit.collider.transform.parent.name == "Modes")
			{
				PackedSprite sprite = hit.collider.gameObject.GetComponent<PackedSprite>();
				if(!(sprite.IsHidden()))
				{
					if(hit.collider.gameObject.name == "Battle")
					{
						DoTheTinkerbell(EGAMEMODES.E_G_FREESTYLE_BATTLE);
					}
					if(hit.collider.gameObject.name == "DontDrop")
					{
						DoTheTinkerbell(EGAMEMODES.E_G_DONT_DROP_THE_BALL);
					}
					if(hit.collider.gameObject.name == "HypeEndurance")
					{
						DoTheTinkerbell(EGAMEMODES.E_G_HYPE_ENDURANCE);
					}
					if(hit.collider.gameObject.name == "Showdown")
					{
						DoTheTinkerbell(EGAMEMODES.E_G_FREESTYLE_SHOWDOWN);
					}
					if(hit.collider.gameObject.name == "TimeAttack")
					{
						DoTheTinkerbell(EGAMEMODES.E_G_TIME_ATTACK);
					}
				}
			}
			if(hit.collider.transform.parent.name == "Levels")
			{
				PackedSprite sprite = hit.collider.gameObject.GetComponent<PackedSprite>();
				if(!(sprite.IsHidden()))
				{
					if(hit.collider.gameObject.name == "Barcelona")
					{
						level = "Barcelona";
					}
					if(hit.collider.gameObject.name == "Skatepark")
					{
						level = "Skatepark";	
					}
					if(hit.collider.gameObject.name == "Montmartre")
					{
						level = "Montmartre";
					}
					if(hit.collider.gameObject.name == "LXs")
					{
						level = "LXs";
					}
					if(hit.collider.gameObject.name == "Tokyo")
					{
						level = "Tokyo";
					}
					
					// Hides every button in the Levels group, including the tapped one, and then
					// reveals the mode buttons with the same z shift in reverse.
					foreach(Transform child in hit.collider.transform.parent)
					{
						sprite = child.gameObject.GetComponent<PackedSprite>();
						sprite.Hide(true);
						
						Vector3 tempPos = child.position;
						tempPos.z += 0.1f;	
						child.transform.position = tempPos;
					}
					
					GameObject modes = GameObject.Find("Modes");
					foreach(Transform modeButton in modes.transform)
					{
						sprite = modeButton.gameObject.GetComponent<PackedSprite>();
						sprite.Hide(false);
						Vector3 tempPos = modeButton.position;
						tempPos.z -= 0.1f;	
						modeButton.transform.position = tempPos;
					}
				}
			}
			if(hit.collider.transform.parent.name == "Players")
			{
				PackedSprite sprite = hit.collider.gameObject.GetComponent<PackedSprite>();
				if(!(sprite.IsHidden()))
				{
					// The player is the button object's name; with it set, DoTheTinkerbell now
					// loads the battle scene for selectedMode.
					SetPlayer(hit.collider.gameObject.name);
					DoTheTinkerbell(selectedMode);
				}
			}
		}
	}
}
