/*
 * Base for the in-game walk-throughs. A subclass calls Init from Start to find the GUI and manager
 * objects by name and block the countdown. It then runs its own timed or tap-driven sequence and
 * finishes with EndWalkThrough, which gives control back to the game and destroys the
 * walk-through.
 */
using UnityEngine;

public class WalkThrough : MonoBehaviour
{
	// Data
	protected GUIScript guiScript;
	// Managers
	protected BeatManager beatManager;
	protected ScoreManager scoreManager;
	protected GameManager gameManager;
	// Temp Data
	protected int			numTap;
	protected bool			awaitingTap;
	protected GameObject	selectedButton;
	
	private void Awake()
	{
		// FindGameObjectWithTag returns null when no object has the tag, so this line throws
		// unless a PKWalkthrough object exists.
		GameObject.FindGameObjectWithTag("PKWalkthrough").SetActiveRecursively(false);
	}	
		
	/// <summary>
	/// Must run before anything uses guiScript or the managers. Each lookup is by object name, so a
	/// renamed object makes GetComponent throw here.
	/// </summary>
	protected void Init()
	{
		guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		 
		guiScript.allowCountdown = false;
	}
	
	/// <summary>
	/// Passes val to Hide on the PackedSprite of each child and grandchild of g, two levels deep
	/// only. Every one of them needs a PackedSprite.
	/// </summary>
	protected void HidePackedChildren( GameObject g, bool val )
	{	
		foreach(Transform child in g.transform)
		{
			child.GetComponent<PackedSprite>().Hide( val );
			
			foreach( Transform childChild in child.transform )
			{
				childChild.gameObject.GetComponent<PackedSprite>().Hide( val );
			}
		}
	}
	
	/// <summary>
	/// The countdown is re-enabled before it is started. DestroyImmediate comes last, so callers
	/// must not use this object afterwards.
	/// </summary>
	protected virtual void EndWalkThrough()
	{
		guiScript.allowCountdown = true;
		guiScript.StartCountdown();
		guiScript.HideGUI();
		gameManager.SetInWalkThrough(false);
		DestroyImmediate(gameObject);
	}
	
	public virtual void Tap(Finger f)
	{
	}
}
