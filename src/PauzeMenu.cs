/*
 * Drives an in-game pause overlay: a menu and two confirmation panels slide in from a parking spot
 * to the right, and a backdrop fades, all through iTween tweens. Opening starts with a fade
 * (FadeIn or FadeInRestartQuit), and that fade's completion callback slides the menu to target.
 * Tap raycasts a touch through the GUI camera and passes it to the matching Hit method. Restart
 * and Stop first park the menu, and only then does its completion callback bring in the matching
 * confirmation panel. Declining parks the panel, and that panel's callback slides the menu back.
 */
using System.Collections;
using UnityEngine;

public class PauzeMenu : MonoBehaviour 
{
	GameObject menu;
	GameObject confirmStop;
	GameObject confirmRestart;
	GameObject background;
	
	Vector3 ballPos;
	Vector3 menuPos;
	Vector3 playerPos;
	
	PackedSprite glassSprite;
	GameManager gameManager;
	Camera GUICam;
	
	Vector3 ballLeft;
	Vector3 menuTop;
	Vector3 playerBottom;
	
	GameObject resume;
	GameObject restart;
	GameObject quit;
	
	GameObject stopYes;
	GameObject stopNo;
	GameObject stopM;
	GameObject restartYes;
	GameObject restartNo;
	GameObject restartM;
	
	GameObject tricks;
	
	LanguageManager langManager;
	Vector3 originalPos;
	/// <summary>
	/// The spot SlideMenu sends the menu to: the resting spot, or 1.8 units right of it once
	/// SlideMenuRestartQuit has run. It keeps that value until HitRestartYes resets it, so after a
	/// declined confirmation the menu returns to whichever spot was set last.
	/// </summary>
	Vector3 target;
	PackedSprite grayBG;
	
	void Awake()
	{
		menu = transform.FindChild("Menu").gameObject;
		confirmStop = transform.FindChild("ConfirmStop").gameObject;
		confirmRestart = transform.FindChild("ConfirmRestart").gameObject;
		grayBG = transform.FindChild("grayBG").gameObject.GetComponent<PackedSprite>();
		
		// Every slide is measured from this scene-placed position, so it must be read before the
		// panels are parked below.
		originalPos = menu.transform.position;
		target = originalPos;
		
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		GUICam = GameObject.Find("GUICamera").camera;
	
		background = transform.FindChild("Background").gameObject;
		// The color is read from the shared material but written to renderer.material, which in
		// Unity gives this renderer its own material instance, so the transparent starting alpha
		// applies only to this backdrop.
		var color = background.renderer.sharedMaterial.GetColor("_Color");
		color.a = 0;
		background.renderer.material.SetColor("_Color", color);
	
		// The parking spot is 17.5 units right of the resting spot. SlideMenuOut,
		// HideConfirmStop and HideConfirmRestart send panels back there.
		var parkedX = originalPos.x + 17.5f;
		
		var t = originalPos;
		t.x = parkedX;
		menu.transform.position = t;
		confirmStop.transform.position = t;
		confirmRestart.transform.position = t;
	}
	
	void Start()
	{
		tricks = menu.transform.FindChild("MenuTricks").gameObject;
		resume = menu.transform.FindChild("MenuResume").gameObject;
		restart = menu.transform.FindChild("MenuRestart").gameObject;
		quit = menu.transform.FindChild("MenuStop").gameObject;
		
		stopM = confirmStop.transform.FindChild("MenuStop").gameObject;
		stopNo = confirmStop.transform.FindChild("MenuStopNo").gameObject;
		stopYes = confirmStop.transform.FindChild("MenuStopYes").gameObject;
		
		restartM = confirmRestart.transform.FindChild("MenuRestart").gameObject;
		restartNo = confirmRestart.transform.FindChild("MenuRestartNo").gameObject;
		restartYes = confirmRestart.transform.FindChild("MenuRestartYes").gameObject;
	}
	// Update is called once per frame
	void Update () 
	{		
	
	}
	
	/// <summary>
	/// Only the first collider the ray hits is checked; a touch that hits nothing, or hits an
	/// object other than these seven buttons, does nothing.
	/// </summary>
	public void Tap(Finger f)
	{
		var ray = GUICam.ScreenPointToRay(f.GetTouchInfo().position);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.gameObject==resume)
			{
				HitResume();
			}
			else if(hit.collider.gameObject==restart)
			{
				HitRestart();
			}
			else if(hit.collider.gameObject==quit)
			{
				HitStop();
			}
			else if(hit.collider.gameObject==stopYes)
			{
				HitStopYes();
			}
			else if(hit.collider.gameObject==stopNo)
			{
				HitStopNo();
			}
			else if(hit.collider.gameObject==restartYes)
			{
				HitRestartYes();
			}
			else if(hit.collider.gameObject==restartNo)
			{
				HitRestartNo();
			}
		}
	}
	
	/// <summary>
	/// Unpauses the game, then slides the menu out and fades the backdrop, without opening either
	/// confirmation panel.
	/// </summary>
	public void HitResume()
	{
		gameManager.UnpauzeGame();
		HideMenu();
	}
	public void HitRestart()
	{
		SlideMenuOut("Restart");
	}
	public void HitStop()
	{
		SlideMenuOut("Stop");
	}
	
	/// <summary>
	/// Leaves the play scene by loading the front-end level by name; no tween or unpause runs
	/// first.
	/// </summary>
	public void HitStopYes()
	{
		Application.LoadLevel("0Frontend_old");
	}
	public void HitStopNo()
	{
		HideConfirmStop();
	}
	public void HitRestartYes()
	{
		// target is reset so the next SlideMenu sends the menu to the resting spot even if the
		// restart/quit layout had shifted it.
		target = originalPos;
		gameManager.UnpauzeGame();
		gameManager.RestartLevel();
		// false parks the confirmation panel without a SlideMenu callback, so the menu stays
		// hidden after the level restarts.
		HideConfirmRestart(false);
	}
	public void HitRestartNo()
	{
		HideConfirmRestart(true);	
	}
	
	/// <summary>
	/// Sets up the restart/quit-only layout: the tricks entry is disabled recursively, and the
	/// fade's callback runs SlideMenuRestartQuit instead of SlideMenu. Unlike FadeIn,
	/// FadeInRestartQuit does not fade grayBG.
	/// </summary>
	public void ShowRestartQuit()
	{
		foreach(Transform child in transform)
		{
			var sprite = child.GetComponent<PackedSprite>();
			if(sprite!=null) sprite.Hide(false);
		}
		
		foreach(Transform child in transform)
		{
			var sprite = child.GetComponent<PackedSprite>();
			if(sprite!=null) sprite.Hide(false);
		}
		
		var tricksMenu = menu.transform.FindChild("MenuTricks").gameObject;
		tricksMenu.SetActiveRecursively(false);
		
		FadeInRestartQuit();
	}
	
	/// <summary>
	/// Reveals every PackedSprite child, re-enables the tricks entry that ShowRestartQuit may have
	/// disabled, then starts FadeIn, whose callback slides the menu in.
	/// </summary>
	public void ShowMenu()
	{
		foreach(Transform child in transform)
		{
			var sprite = child.GetComponent<PackedSprite>();
			if(sprite!=null) sprite.Hide(false);
		}
		
		foreach(Transform child in transform)
		{
			var sprite = child.GetComponent<PackedSprite>();
			if(sprite!=null) sprite.Hide(false);
		}
		
		var tricksMenu = menu.transform.FindChild("MenuTricks").gameObject;
		tricksMenu.SetActiveRecursively(true);
		
		FadeIn();
	}
	
	public void ShowConfirmStop()
	{	
		var hash = new Hashtable();
		// ignoretimescale makes the tween run regardless of Time.timeScale; every tween in this
		// class sets it. easeOutBack overshoots the resting spot slightly before settling.
		hash.Add("ignoretimescale", true);
		hash.Add("position", originalPos);
		hash.Add("time", 0.5f);
		hash.Add("easetype", iTween.EaseType.easeOutBack);

		iTween.MoveTo(confirmStop, hash);
	}
	
	public void HideConfirmStop()
	{
		var newPos = originalPos;
		newPos.x = newPos.x + 17.5f;
				
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("position", newPos);
		hash.Add("time", 0.5f);
		// iTween calls the oncomplete method by name on oncompletetarget, so renaming SlideMenu or
		// any other callback method here breaks the chain without a compile error.
		hash.Add("oncomplete", "SlideMenu");
		hash.Add("oncompletetarget", gameObject);	
		hash.Add("easetype", iTween.EaseType.easeOutBack);
		iTween.MoveTo(confirmStop, hash);
	}
	
	public void ShowConfirmRestart()
	{
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("position", originalPos);
		hash.Add("time", 0.5f);
		hash.Add("easetype", iTween.EaseType.easeOutBack);

		iTween.MoveTo(confirmRestart, hash);
	}
	
	/// <summary>
	/// With slideMenuInAfter true (the No answer) the menu returns once the panel is parked; with
	/// false (after a confirmed restart) it does not.
	/// </summary>
	public void HideConfirmRestart(bool slideMenuInAfter)
	{
		var newPos = originalPos;
		newPos.x = newPos.x + 17.5f;
				
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("position", newPos);
		hash.Add("time", 0.5f);
		if(slideMenuInAfter)
		{
			hash.Add("oncomplete", "SlideMenu");
			hash.Add("oncompletetarget", gameObject);
		}
		hash.Add("easetype", iTween.EaseType.easeOutBack);
		iTween.MoveTo(confirmRestart, hash);
	}	
	
	/// <summary>
	/// The backdrop fade carries the SlideMenu callback, so the menu starts moving only after 0.4 s
	/// of fading; grayBG fades alongside it with no callback.
	/// </summary>
	void FadeIn()
	{
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("alpha", 1);
		hash.Add("time", 0.4f);
		hash.Add("oncomplete", "SlideMenu");
		hash.Add("oncompletetarget", gameObject);
		iTween.FadeTo(background, hash);
		
		
		var hash2 = new Hashtable();
		hash2.Add("ignoretimescale", true);
		hash2.Add("alpha", 1);
		hash2.Add("time", 0.4f);
		iTween.FadeTo(grayBG.gameObject, hash2);
	}
	
	void FadeInRestartQuit()
	{
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("alpha", 1);
		hash.Add("time", 0.4f);
		hash.Add("oncomplete", "SlideMenuRestartQuit");
		hash.Add("oncompletetarget", gameObject);
		iTween.FadeTo(background, hash);
	}
	
	void FadeOut()
	{
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("alpha", 0);
		hash.Add("time", 0.4f);
		iTween.FadeTo(background, hash);
		
		iTween.FadeTo(grayBG.gameObject, hash);
	}
	
	void SlideMenu()
	{	
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("position", target);
		hash.Add("time", 0.5f);
		hash.Add("easetype", iTween.EaseType.easeOutBack);
		
		iTween.MoveTo(menu, hash);
	}
	
	void SlideMenuRestartQuit()
	{	
		target = originalPos;
		// Example: a resting x of 0 puts the menu at x = 1.8. The value is stored in target, so
		// later SlideMenu calls reuse this offset.
		target.x = target.x + 1.8f;
		
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("position", target);
		hash.Add("time", 0.5f);
		hash.Add("easetype", iTween.EaseType.easeOutBack);
		
		iTween.MoveTo(menu, hash);
	}
	
	/// <summary>
	/// next chooses what follows once the menu reaches the parking spot: "Stop" opens the stop
	/// confirmation, "Restart" opens the restart confirmation, and an empty string fades the
	/// backdrop and grayBG out instead.
	/// </summary>
	public void SlideMenuOut(string next)
	{
		var newPos = originalPos;
		newPos.x = newPos.x + 17.5f;
		
		var hash = new Hashtable();
		hash.Add("ignoretimescale", true);
		hash.Add("position", newPos);
		hash.Add("time", 0.5f);
		if(next!=string.Empty)
		{
			if(next == "Stop") hash.Add("oncomplete", "ShowConfirmStop");
			if(next == "Restart") hash.Add("oncomplete", "ShowConfirmRestart");
			hash.Add("oncompletetarget", gameObject);
		}
		else
		{
			// The fade starts at once, running in parallel with the slide rather than after it.
			FadeOut();
		}
		hash.Add("easetype", iTween.EaseType.easeOutBack);
		
		iTween.MoveTo(menu, hash);
	}
	
	/// <summary>
	/// Slides the menu out with FadeOut's fades, and starts one more 0.4 s backdrop fade to alpha
	/// 0.
	/// </summary>
	public void HideMenu()
	{
		SlideMenuOut(string.Empty);
		
		var hash = new Hashtable();		
		hash.Add("ignoretimescale", true);
		hash.Add("alpha", 0);
		hash.Add("time", 0.4f);
		
		iTween.FadeTo(background, hash);
	}		
}
