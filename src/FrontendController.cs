using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the front end: one screen at a time as its own child, the scene camera that the screens
/// move, the menu music and sounds, and the start of the chosen level.
/// </summary>
public class FrontendController : MonoBehaviour
{
	public enum Screens { MainMenu, Random, Custom, Location, Options, Leaderboard, Trophy, Store, Loading };
	
	/// <summary>
	/// One prefab per entry of Screens, in its order.
	/// </summary>
	public GameObject[] ScreenPrefabs;
	/// <summary>
	/// Shown instead of the main menu while no language has been chosen; its Continue leads to the main menu.
	/// </summary>
	public GameObject LanguagePrefab;
	
	public Camera GuiCamera;
	public Camera SceneCamera;
	public Transform DefaultCameraPos;
	public Transform DefaultCameraTarget;
	public float CameraSpeed = 2;
	
	public LevelManager LevelMgr
	{
		get { return LevelManager.instance; }
	}
	public SelectLevelFader LoactionPrefab;
	
	public AudioClip EnterMenuSound;
	public AudioClip ExitMenuSound;
	
	public GameObject Spinner;
	public GameObject[] LeftPanelStuff;
	
	GameObject CurrentScreen;
	Vector3 WantPos;
	Vector3 WantTarget;
	Vector3 CurrentTarget;
	int SpinnerCount;
	
	static FrontendController _instance;
	
	public static FrontendController instance
	{
		get { return _instance; }
	}
	
	void Awake ()
	{
		_instance = this;
		// A match is left with time stopped (its pause menu, restart/quit menu or results); the menus run again.
		Time.timeScale = 1f;
	}
	
	void Start ()
	{
		SceneCamera.transform.position = DefaultCameraPos.position;
		CurrentTarget = DefaultCameraTarget.position;
		SetCameraPos();
		SetCameraTarget();
		SpinnerReset();
		
		if(LanguagePrefab != null && Preferences.GetInt("LanguageIndex", -1) < 0)
			CurrentScreen = (GameObject)Instantiate(LanguagePrefab);
		else
			ChangeScreen(Screens.MainMenu);
	}
	
	/// <summary>
	/// Received by SendMessageUpwards from the screens: the screen that goes is told to Stop (it
	/// fades and destroys itself), the one that comes is made.
	/// </summary>
	void ChangeScreen (Screens screen)
	{
		GameObject prefab = ScreenPrefabs[(int)screen];
		if(prefab == null)
		{
			Debug.LogWarning("FrontendController: no screen for " + screen);
			return;
		}
		
		// Leaving the first-run language screen confirms its language, changed or not, so it is not asked again.
		if(CurrentScreen != null && CurrentScreen.GetComponent<SelectLanguage>() != null)
			Preferences.SetInt("LanguageIndex", (int)Interface.SelectedLanguage);
		if(CurrentScreen != null)
			CurrentScreen.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
		
		CurrentScreen = (GameObject)Instantiate(prefab);
		CurrentScreen.transform.parent = transform;
	}
	
	void Update ()
	{
		float t = Mathf.Clamp01(Time.deltaTime * CameraSpeed);
		SceneCamera.transform.position = Vector3.Lerp(SceneCamera.transform.position, WantPos, t);
		CurrentTarget = Vector3.Lerp(CurrentTarget, WantTarget, t);
		SceneCamera.transform.LookAt(CurrentTarget);
	}
	
	public void SetCameraPos ()
	{
		WantPos = DefaultCameraPos.position;
	}
	
	public void SetCameraPos (Vector3 pos)
	{
		WantPos = pos;
	}
	
	public void SetCameraTarget ()
	{
		WantTarget = DefaultCameraTarget.position;
	}
	
	public void SetCameraTarget (Vector3 target)
	{
		WantTarget = target;
	}
	
	public void AudioEnterMenu ()
	{
		audio.PlayOneShot(EnterMenuSound, Interface.EffectsVolume);
	}
	
	public void AudioExitMenu ()
	{
		audio.PlayOneShot(ExitMenuSound, Interface.EffectsVolume);
	}
	
	public void StopMusic ()
	{
		audio.Stop();
	}
	
	public void HideLeftPanelStuff ()
	{
		foreach(GameObject go in LeftPanelStuff)
		{
			foreach(Renderer r in go.GetComponentsInChildren<Renderer>())
				r.enabled = false;
		}
	}
	
	/// <summary>
	/// Loads the scene of the location that the chosen level is played in.
	/// </summary>
	public void LoadGame ()
	{
		Application.LoadLevel(LocationScenes[Interface.Location]);
	}
	
	/// <summary>
	/// Scene names in the order of ESCENES.
	/// </summary>
	static readonly string[] LocationScenes = {
		"Barcelona", "Boxes", "London Night", "LXs", "LX Factory", "Madrid", "Montmartre", "Paris Night", "Santa Monica",
		"San Francisco", "Skatepark", "Tokyo", "Old Tokyo", "Skatepark Tutorial", "Rome", "Veneza", "Favela", "Rio de Janeiro"
	};
	
	/// <summary>
	/// The spinner shows while a request waits: each SpinnerOn is matched by a SpinnerOff, which may
	/// come first when the answer is at hand.
	/// </summary>
	public void SpinnerOn ()
	{
		SpinnerCount++;
		Spinner.SetActiveRecursively(SpinnerCount > 0);
	}
	
	public void SpinnerOff ()
	{
		SpinnerCount--;
		Spinner.SetActiveRecursively(SpinnerCount > 0);
	}
	
	public void SpinnerReset ()
	{
		SpinnerCount = 0;
		Spinner.SetActiveRecursively(false);
	}
}
