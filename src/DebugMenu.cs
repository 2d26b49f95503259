/*
 * Drives a debug menu whose panels go from Menu to Mode to Characters to Loading. Each tap is
 * ray-cast through the frontend GUI camera, and "Tap" plus the hit object's name is broadcast to
 * this object and its children, which reaches one of the Tap methods here. Those methods write
 * location, mode and character into static Interface fields. LoadGame runs two seconds after the
 * Loading panel shows and turns Interface.Location into a scene name to load.
 */
using UnityEngine;
using System.Collections;

public class DebugMenu : MonoBehaviour {
	
	public Transform CamPos = null;
	public Transform CamTar = null;
	
	public GameObject Menu = null;
	public GameObject Mode = null;
	public GameObject Characters = null;
	public GameObject Loading = null;
	
	LevelManager levelManager;
	FrontendController FE;
	
	/// <summary>
	/// Holds the text of the last tapped TextMesh; it keeps its old value when a hit object has no
	/// TextMesh.
	/// </summary>
	string lName="";
	
	void Start () {
		
		levelManager = LevelManager.instance;
		
		
		FE = FrontendController.instance;
		
		// Paired with the RemoveListener in OnDisable, so a disabled menu stops receiving taps.
		Messenger< TouchInformation >.AddListener("TouchTap", TouchTap);
		
	}

	void Stop () {
		
		
		// Tells child text labels to fade, then destroys the whole menu two seconds later.
		this.gameObject.BroadcastMessage("FadeOffText");		
		StartCoroutine("WaitAndFade");
		
	}
	
	IEnumerator WaitAndFade()
	{
		yield return new WaitForSeconds(2);
		
		Destroy(this.gameObject);
	}
	
	void OnDisable()
	{
		Messenger< TouchInformation >.RemoveListener("TouchTap", TouchTap);
	}
	void TouchTap(TouchInformation TI){
		
		CheckHit(TI, FE.GuiCamera);
		
	}
	void CheckHit(TouchInformation TI, Camera cam)
	{
		Ray ray = cam.ScreenPointToRay(TI.Position);
		
		
		Debug.DrawRay (ray.origin, ray.direction * 200, Color.yellow);
		
		RaycastHit hit;
		// A sphere cast of radius 0.1 reaching up to 200 units still registers taps that land
		// slightly off a label.
		if( Physics.SphereCast(ray, 0.1f, out hit, 200) ) {
						
			
			TextMesh tObj = null;
			try{
				tObj = hit.transform.gameObject.GetComponent<TextMesh>();
			} catch{
				tObj = null;
				
			}
			if(tObj != null) lName = tObj.text;
			// DontRequireReceiver lets taps on objects with no matching Tap method pass silently.
			this.gameObject.BroadcastMessage("Tap"+ hit.transform.gameObject.name, SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	void Update () {
		
		
		
	}
	
	
	
	/// <summary>
	/// Loads a level by the number shown on the tapped label, and text that cannot be parsed
	/// selects level 0. All four Interface fields are taken from that Level before loading.
	/// </summary>
	void TapLO()
	{
		int _i;
		try{
			_i = int.Parse(lName);
		} catch{
			_i = 0;
		}
		
		Level _l = levelManager.GetLevelByNumber(_i);
		
		Interface.Location = (int)(_l.GetScene());
		Interface.Mode = (int)(_l.GetGameMode());
		Interface.Character = (int)(_l.GetPlayer());
		Interface.SongTitle = _l.GetSong().GetTitle();
		
		Loading.SetActiveRecursively(true);
		Invoke("LoadGame", 2);
	}
	
	/// <summary>
	/// TapLO1 to TapLO13 set Interface.Location to 0 through 12 and move on to the mode panel.
	/// </summary>
	void TapLO1()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 0;
	}
	void TapLO2()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 1;
	}
	void TapLO3()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 2;
	}
	void TapLO4()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 3;
	}
	void TapLO5()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 4;
	}
	void TapLO6()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 5;
	}
	void TapLO7()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 6;
	}
	void TapLO8()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 7;
	}
	void TapLO9()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 8;
	}
	void TapLO10()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 9;
	}
	
	/// <summary>
	/// Location 10 skips the mode and character choices: it fixes Mode 5 and Character 0 and starts
	/// loading directly.
	/// </summary>
	void TapLO11()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 10;
		

		Interface.Mode = 5;
		Interface.Character = 0;
		Loading.SetActiveRecursively(true);
		Invoke("LoadGame", 2);
		
		
	}
	
	void TapLO12()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 11;
	}
	
	void TapLO13()
	{
		Menu.SetActiveRecursively(false);
		Mode.SetActiveRecursively(true);
		
		Interface.Location = 12;
	}
	
	
	/// <summary>
	/// Modes 0 and 3 continue to character selection; modes 1, 2 and 4 load at once.
	/// </summary>
	void TapMO1()
	{
		Mode.SetActiveRecursively(false);
		Characters.SetActiveRecursively(true);
		
		Interface.Mode = 0;
	}
	void TapMO2()
	{
		Mode.SetActiveRecursively(false);		
		Interface.Mode = 1;
		
		Loading.SetActiveRecursively(true);
		Invoke("LoadGame", 2);
	}
	void TapMO3()
	{
		Mode.SetActiveRecursively(false);		
		Interface.Mode = 2;
		
		Loading.SetActiveRecursively(true);
		Invoke("LoadGame", 2);
	}
	void TapMO4()
	{
		Mode.SetActiveRecursively(false);
		Characters.SetActiveRecursively(true);
		
		Interface.Mode = 3;
	}
	void TapMO5()
	{
		Mode.SetActiveRecursively(false);		
		Interface.Mode = 4;
		
		Loading.SetActiveRecursively(true);
		Invoke("LoadGame", 2);
	}
	
	void TapMOBACK()
	{
		Mode.SetActiveRecursively(false);
		Menu.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Each character tap hides the panel, records Character 0 to 4 and loads after two seconds.
	/// </summary>
	void TapCH1()
	{
		Loading.SetActiveRecursively(true);
		Characters.SetActiveRecursively(false);
		Interface.Character = 0;
		Invoke("LoadGame", 2);
	}
	void TapCH2()
	{
		Loading.SetActiveRecursively(true);
		Characters.SetActiveRecursively(false);
		Interface.Character = 1;
		Invoke("LoadGame", 2);
	}
	void TapCH3()
	{
		Loading.SetActiveRecursively(true);
		Characters.SetActiveRecursively(false);
		Interface.Character = 2;
		Invoke("LoadGame", 2);
	}
	void TapCH4()
	{
		Loading.SetActiveRecursively(true);
		Characters.SetActiveRecursively(false);
		Interface.Character = 3;
		Invoke("LoadGame", 2);
	}
	void TapCHBACK()
	{
		Mode.SetActiveRecursively(true);
		Characters.SetActiveRecursively(false);
	}
	void TapCH5()
	{
		Loading.SetActiveRecursively(true);
		Characters.SetActiveRecursively(false);
		Interface.Character = 4;
		Invoke("LoadGame", 2);
	}
	
	
	
	
	void LoadGame()
	{
		// Fallback scene used when Interface.Location matches none of the cases below.
		string NewLevel = "0Frontend";
		
		switch(Interface.Location)
		{
		case 0:
			NewLevel = "Barcelona";
			break;
		case 1:
			NewLevel = "Boxes";
			break;
		case 2:
			NewLevel = "London Night";
			break;
		case 3:
			NewLevel = "LXs";
			break;
		case 4:
			NewLevel = "LX Factory";
			break;
		case 5:
			NewLevel = "Madrid";
			break;
		case 6:
			NewLevel = "Montmartre";
			break;
		case 7:
			NewLevel = "Paris Night";
			break;
		case 8:
			NewLevel = "Santa Monica";
			break;
		case 9:
			NewLevel = "San Francisco";
			break;
		case 10:
			NewLevel = "Skatepark";
			break;
		case 11:
			NewLevel = "Tokyo";
			break;
		case 12:
			NewLevel = "Old Tokyo";
			break;
		case 13:
			NewLevel = "Skatepark Tutorial";
			break;
		}
		
		// Loads by scene name, so each name must match a scene included in the build.
		Application.LoadLevel(NewLevel);
	}
	
}
