/*
 * Runs the shuffle menu: picks a random unlocked level, shows its mode, scene, song title and
 * duration, and grows the Spindles in. Taps are raycast from the GUI camera and forwarded as "Tap"
 * plus the hit object's name, reaching TapRBack, TapRandom or TapRPlay. TapRandom shrinks the
 * spindles and rolls a new level half a second later; TapRPlay copies the level into Interface and
 * asks a parent to show the loading screen. Stop removes the touch listener, restores the camera,
 * broadcasts FadeOffText and destroys the object after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomStart : MonoBehaviour {
	public Transform [] 	Spindles;
	public PackedSprite 	Country;
	public PackedSprite []	Locations;
	public TextMesh			TrackName;
	public TextMesh			TrackInfo;
	public Level			RandomLevel;
	public PackedSprite		GameModeText;
	public TextMesh			SceneText; // visible Level name for UI
	public TextMesh			Track;
	public TextMesh			Duration;
	public TextMesh			Music;
	public Transform 		CameraTarget;
	public Transform		CameraPosition;

	GuiController 			GC;
	FrontendController		FE;

	bool Exit;
	
	// Use this for initialization
	void Start () {
		
		FlurryBinding.logEvent("Entered shuffle menu", false);
		
		GameObject goGuiController = GameObject.FindWithTag("GuiController");
		GC = (GuiController) goGuiController.GetComponent (typeof(GuiController));
		FE = FrontendController.instance;
		
		Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
		
		for (int i=0;i<Spindles.Length;i++) {
			// Spindles start at zero scale so NewGroup can grow them in.
			Spindles[i].localScale = Vector3.zero;
		}
		
		NewGroup();
		FE.SetCameraPos(CameraPosition.position);
		FE.SetCameraTarget(CameraTarget.position);
		
		Interface.isWorldTour = false;
		ToUpper();
	}
	
	void NewGroup()
	{
		int numLevels = LevelManager.instance.GetNumberUnlockedLevels();
		/* -1 removes Tutorial level from possible random levels,
		 * +1 offset removes separator from possible random levels
		 */
		int r = Random.Range(1, numLevels-1);
		RandomLevel = LevelManager.instance.GetNumberUnlockedLevelsByIndex(r);
		Interface.selectedLevel = RandomLevel; /* assign random selected here so all random code is here */
		
		GameModeText.DoAnim((int)RandomLevel.GetGameMode());
		SceneText.text = RandomLevel.GetSceneString();
		Country.DoAnim((int)RandomLevel.GetScene());
		
		Song s = RandomLevel.GetSong();
		Track.text = s.GetFormattedTitle();
		float d = s.GetDuration();
		// For example, d = 125.4 gives minutes 2 and seconds 5, shown as "2:05".
		int minutes = (int)d / 60;
        int seconds = (int)d % 60;

		Duration.text = string.Format(LanguageManager.instance.GetTranslatedString("MenuTexts","duration").ToUpper() + ": {0:0}:{1:00}",minutes,seconds);
		Music.text = LanguageManager.instance.GetTranslatedString("MenuTexts","music").ToUpper();
		
		for (int i=0;i<Spindles.Length;i++) {
			// Each spindle takes half a second longer than the previous one: 1, 1.5, 2 seconds.
			iTween.ScaleTo((Spindles[i].gameObject),new Vector3(1,1,1),1+i*0.5f);
		}
		
		ToUpper();
	}
	
	void Stop() {
		// Exit makes all three Tap handlers ignore taps while the menu fades out.
		Exit = true;
		Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
		FE.SetCameraPos();
		FE.SetCameraTarget();
		// Calls FadeOffText on this object and its children, fading PackedSpriteIcon sprites to
		// transparent.
		gameObject.BroadcastMessage("FadeOffText");
		StartCoroutine("WaitAndFade");
	}
	
	IEnumerator WaitAndFade() {
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
	void OnDisable()
	{
	}
	
	void TouchTap(TouchInformation TI)
	{		
		CheckHit(TI,FE.GuiCamera);
	}
	
	void CheckHit(TouchInformation TI,Camera cam) {

		Ray r = cam.ScreenPointToRay(TI.Position);
		Debug.DrawRay(r.origin, r.direction * 200, Color.yellow);

		RaycastHit hit;
 		// A 0.1 radius sphere up to 200 units tolerates slightly off taps; e.g. hitting an object
 		// named RPlay calls TapRPlay.
 		if (Physics.SphereCast(r,0.1f,out hit,200))
		{
			gameObject.SendMessage("Tap"+hit.transform.gameObject.name,SendMessageOptions.DontRequireReceiver);			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void TapRBack() {
		if (Exit == true) return;

		for (int i=0;i<Spindles.Length;i++) {
			iTween.ScaleTo((Spindles[i].gameObject),Vector3.zero,0.5f);
		}
		gameObject.SendMessageUpwards("ChangeScreen",FrontendController.Screens.MainMenu,SendMessageOptions.DontRequireReceiver);
		FrontendController.instance.AudioExitMenu();
	}
	
	public void TapRandom() {
		if (Exit == true) return;
		for (int i=0;i<Spindles.Length;i++) {
			iTween.ScaleTo((Spindles[i].gameObject),Vector3.zero,0.5f);
		}
		// The delay matches the 0.5 second shrink, so the new level appears after the spindles
		// close.
		Invoke("NewGroup", 0.5f);
		FrontendController.instance.AudioEnterMenu();
	}
	
	public void TapRPlay() {
		if (Exit == true) return;
		for (int i=0;i<Spindles.Length;i++) {
			iTween.ScaleTo((Spindles[i].gameObject),Vector3.zero,0.5f);
		}
		// Copies the level's scene, mode, player and song title into Interface before switching to
		// the loading screen.
		Interface.Location = ((int) RandomLevel.GetScene());
		Interface.Mode = ((int) RandomLevel.GetGameMode());
		Interface.Character = ((int) RandomLevel.GetPlayer());
		Interface.SongTitle = RandomLevel.GetSong().GetTitle();
		
		gameObject.SendMessageUpwards("ChangeScreen",FrontendController.Screens.Loading,SendMessageOptions.DontRequireReceiver);
		FrontendController.instance.AudioEnterMenu();
	}
	void ToUpper()
	{
		SceneText.text = SceneText.text.ToUpper(); 
		Track.text = Track.text.ToUpper();
		Duration.text = Duration.text.ToUpper();
		TrackName.text = TrackName.text.ToUpper();
		TrackInfo.text = TrackInfo.text.ToUpper();
		Music.text = Music.text.ToUpper();
	}
}
