/*
 * Options menu. Start sets translated labels, registers the tap listener and aims the camera.
 * Unless ShowCheats is set, it also deactivates the Menu children whose names start with Cheat. A
 * tap sends a Tap message named after the hit object to this menu and a Click message to that
 * object. Most handlers open one sub-screen at a time through ChangeOptionsScreen. Stop removes
 * the listener, resets the camera and destroys the menu after two seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

public class Options : MonoBehaviour
{
	public GameObject CurrentScreen;
	public GameObject CalibratePrefab;
	public GameObject CreditsPrefab;
	public GameObject QualityPrefab;
	public GameObject LanguagePrefab;
	public GameObject GraphicsPrefab;
		
	public bool ShowCheats;
	
	GuiController GC;
	FrontendController FE;
	bool Exiting;
	
	public TextMesh creditsText;
	public TextMesh languagesText;
	public TextMesh graphicsText;
	
	public Transform CameraTarget;
	public Transform CameraPosition;
    

	void Start ()
	{
		FlurryBinding.logEvent("Entered Options menu", false);
		FE = FrontendController.instance;
		
		creditsText.text = LanguageManager.instance.GetTranslatedString("MenuTexts","credits").ToUpper();
		languagesText.text = LanguageManager.instance.GetTranslatedString("MenuTexts","language").ToUpper();
		graphicsText.text = LanguageManager.instance.GetTranslatedString("MenuTexts","graphics").ToUpper();
		
		GameObject go = GameObject.FindWithTag("GuiController");
		GC = (GuiController)go.GetComponent(typeof(GuiController));
		FE = FrontendController.instance;
	
		Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
		
		FE.SetCameraPos(CameraPosition.position);
		FE.SetCameraTarget(CameraTarget.position);
		
		if(!ShowCheats)
		{
			// FindChild searches direct children only, so a Menu child is required, and only
			// Menu's direct children are tested by name.
			Transform cheatParent = transform.FindChild("Menu");
			
			foreach(Transform child in cheatParent)
			{
				if(child.gameObject.name.StartsWith("Cheat"))
				{
					child.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	void Stop ()
	{
		Exiting = true;
		
		gameObject.BroadcastMessage("FadeOffText",SendMessageOptions.DontRequireReceiver);
		
		Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
		
		FE.SetCameraPos();
		FE.SetCameraTarget();
		
		StartCoroutine("WaitAndFade");
	}
	
	IEnumerator WaitAndFade()
	{
		yield return new WaitForSeconds(2f);

		Destroy(this.gameObject);
	}
	
	void OnDisable ()
	{

	}
	
	private void TouchTap(TouchInformation TI)
	{
		CheckHit(TI, FE.GuiCamera);
	}
	
	void CheckHit (TouchInformation TI, Camera cam)
	{
		if(Exiting)
			return;
		
		Ray ray = cam.ScreenPointToRay(TI.Position);
		Debug.DrawRay(ray.origin, ray.direction * 200, Color.yellow);
		RaycastHit info;
		if( Physics.SphereCast(ray, 0.1f, out info, 200f)) 
		{
			gameObject.SendMessage("Tap" + info.transform.gameObject.name, SendMessageOptions.DontRequireReceiver );
			// Click goes to the hit object as well, so a button can react to itself while this
			// menu handles the action.
			info.transform.gameObject.SendMessage( "Click", SendMessageOptions.DontRequireReceiver );
		}
	}
	
	public void Refresh()
	{
		// Refresh re-runs Start, which adds the TouchTap listener again, so the current one goes first.
		Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
		Start();
	}
	
	void Update ()
	{

	}
	
	void ChangeOptionsScreen(GameObject _prefab)
	{
		// A clone's name is the prefab name plus (Clone), so this detects whether that screen is
		// already open. Tapping an open screen does nothing.
		if(CurrentScreen == null || CurrentScreen.name != _prefab.name + "(Clone)")
		{
			if(CurrentScreen != null)
				CurrentScreen.SendMessage("Close");
			
			// Only the language screen is placed at a fixed position, z -55. The others keep their
			// prefab position.
			if(_prefab == LanguagePrefab)
				CurrentScreen = (GameObject)Instantiate(_prefab,new Vector3(0,0,-55f),Quaternion.identity);
			else
				CurrentScreen = (GameObject)Instantiate(_prefab);
		}
	}
	
	void TapCalibrate()
	{
		ChangeOptionsScreen(CalibratePrefab);
	}
	
	public void TapCredits()
	{
		if(CurrentScreen == null || CurrentScreen.name != "Credits(Clone)")
			ChangeOptionsScreen(CreditsPrefab);
		
		FrontendController.instance.AudioEnterMenu();
	}
	
	void TapTour()
	{
	}
	
	void TapQuality()
	{
		if(CurrentScreen == null || CurrentScreen.name != "Quality(Clone)")
			ChangeOptionsScreen(QualityPrefab);
	}
	
	public void TapLanguages()
	{
		// Renaming the prefab makes the clone name OptionsLanguage(Clone), so ChangeOptionsScreen
		// can recognise it as open.
		if(CurrentScreen == null || CurrentScreen.name != "OptionsLanguage(Clone)")
			LanguagePrefab.gameObject.name = "OptionsLanguage";
		
		ChangeOptionsScreen(LanguagePrefab);
	}
	
	public void TapGraphics()
	{
		if(CurrentScreen == null || CurrentScreen.name != "Graphics(Clone)")
			GraphicsPrefab.gameObject.name = "Graphics";
		
		ChangeOptionsScreen(GraphicsPrefab);
	}
	
	public void TapAchievements()
	{
		FrontendController.instance.AudioEnterMenu();
		
		// Achievements and leaderboards open the Game Center view, so any open sub-screen is
		// closed and cleared first.
		if(CurrentScreen != null)
		{
			CurrentScreen.SendMessage("Close");
			CurrentScreen = null;
		}
		
		if(Interface.GCLoaded)
		{
			GameCenterBinding.showAchievements();
		}
	}
	
	void TapLeaderBoards()
	{
		FrontendController.instance.AudioEnterMenu();
		
		if(CurrentScreen != null)
		{
			CurrentScreen.SendMessage("Close");
			CurrentScreen = null;
		}
		
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
	}
	
	public void TapBack()
	{
		if(CurrentScreen != null)
			CurrentScreen.SendMessage("Close");
		
		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.MainMenu, SendMessageOptions.DontRequireReceiver );
		FrontendController.instance.AudioExitMenu();
	}
	
	void TapCheatReset()
	{
		if(CurrentScreen != null)
			CurrentScreen.SendMessage("Close");

		// Wipes stored preferences and resets achievements, clothing, levels and store state
		// through their singletons.
		Preferences.DeleteAll();
		GameCenterInterface.instance.ResetAchievements();
		Clothing.instance.Reset();
		LevelManager.instance.Reset();
		StoreController.instance.Reset();
	}
	
	void TapCheatUnlockLevels()
	{
		if(CurrentScreen != null)
			CurrentScreen.SendMessage("Close");

		LevelManager.instance.UnlockAll();
		Clothing.instance.UnlockAll();
	}
	
	void TapCheatGainCredits()
	{
		if(CurrentScreen != null)
			CurrentScreen.SendMessage("Close");

		GameCenterInterface.instance.GainAchievement("First_steps_in_England.peldavex", 100);
	}
	
	void TapCheatHype()
	{
		if(CurrentScreen != null)
			CurrentScreen.SendMessage("Close");

	}
	
	void TapCheatQuit()
	{
		if(CurrentScreen != null)
			CurrentScreen.SendMessage("Close");

		Application.Quit();
	}
	
	void TapCheatScore()
	{
		if(CurrentScreen != null)
			CurrentScreen.SendMessage("Close");

		// Integer Random.Range excludes its maximum, so this reports to board 0 or 1 with a score
		// from 1 to 123455.
		GameCenterInterface.instance.ReportScore(UnityEngine.Random.Range(0,2), UnityEngine.Random.Range(1,123456));
	}
}
