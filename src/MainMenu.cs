/*
 * Main menu screen. A tap becomes a sphere cast from the GUI camera, and the name of the object
 * hit selects a Tap method here. Most of these methods ask an ancestor for ChangeScreen and play
 * the menu-enter sound. Stop sets Exit, fades the text and destroys the object after two seconds.
 * Update dims the shuffle button while only one level is unlocked, and TapShuffle ignores taps in
 * that same case.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	public Transform CamPos;
	public Transform CamTar;
	GuiController GC;
	FrontendController FE;
	bool Exit;
	
	PackedSprite Lowerdots;
	
	void Start ()
	{
		GameObject go = GameObject.FindWithTag("GuiController");
		GC = (GuiController)go.GetComponent(typeof(GuiController));
		FE = FrontendController.instance;
		
		Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
		
		// Lowerdots is found by name, then hidden and moved to local y 43.
		Lowerdots = GameObject.Find("Lowerdots").GetComponent<PackedSprite>();
		this.Lowerdots.renderer.enabled = false;
		
		Vector3 pos = this.Lowerdots.transform.localPosition;
		pos.y = 43;
		Lowerdots.transform.localPosition = pos;
	}
	
	void Stop ()
	{
		Exit = true;
		
		gameObject.BroadcastMessage("FadeOffText",SendMessageOptions.DontRequireReceiver);
		gameObject.BroadcastMessage("HideStop");
		
		StartCoroutine("WaitAndFade");
	}
	
	IEnumerator WaitAndFade()
	{
		yield return new WaitForSeconds(2f);

		Destroy(this.gameObject);
	}
	
	void OnDisable ()
	{
		Exit = true;
		
		// The listener is removed here rather than in Stop, so taps still arrive during the exit
		// fade. The Exit check in CheckHit drops them.
		Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
	}
	
	private void TouchTap(TouchInformation TI)
	{
		CheckHit(TI, FE.GuiCamera);
	}
	
	void CheckHit (TouchInformation TI, Camera cam)
	{
		if(Exit)
			return;
		
		Ray ray = cam.ScreenPointToRay(TI.Position);
		Debug.DrawRay(ray.origin, ray.direction * 200, Color.yellow);
		RaycastHit info;
		if( Physics.SphereCast(ray, 0.1f, out info, 200f)) 
		{
			gameObject.SendMessage("Tap" + info.transform.gameObject.name, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	PackedSprite shuffleButton;
	void Update()
	{	
		// The button is looked up by name every frame. Alpha 0.3 is set while exactly one level is
		// unlocked, and nothing in this class raises it again.
		shuffleButton = GameObject.Find("Shuffle").GetComponent<PackedSprite>();
		
		if(LevelManager.instance.GetNumberUnlockedLevels()==1)
		{
			Color color = shuffleButton.transform.renderer.material.GetColor("_Color");
		    color.a = 0.3f;
		    shuffleButton.transform.renderer.material.SetColor("_Color", color);					   
		}
	}
	
	public void TapShuffle()
	{
		if(LevelManager.instance.GetNumberUnlockedLevels()==1)
		{
			return;
		}
		if(Exit)
			return;

		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.Random, SendMessageOptions.DontRequireReceiver );
		FrontendController.instance.AudioEnterMenu();
	}
	
	void TapLogo()
	{
		if(Exit)
			return;
	}
	
	public void TapCustomize()
	{	
		if(Exit)
			return;

		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.Custom, SendMessageOptions.DontRequireReceiver );
		FrontendController.instance.AudioEnterMenu();

	}
	
	void TapFriendly()
	{
		if(Exit)
			return;
		
		// Loads a scene by name directly instead of going through ChangeScreen.
		Application.LoadLevel("AnimTest");
	}
	
	public void TapTour()
	{
		if(Exit)
			return;
	
		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.Location, SendMessageOptions.DontRequireReceiver );
		FrontendController.instance.AudioEnterMenu();
	}
	
	public void TapTrophys()
	{
		if(Exit)
			return;
	
		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.Trophy, SendMessageOptions.DontRequireReceiver );
		FrontendController.instance.AudioEnterMenu();
	}
	
	public void TapOptions()
	{
		if(Exit)
			return;
	
		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.Options, SendMessageOptions.DontRequireReceiver );
		FrontendController.instance.AudioEnterMenu();
	}
	
	void TapScoreLoop()
	{
		if(Exit)
			return;
	
		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.Leaderboard, SendMessageOptions.DontRequireReceiver );
	}
	
	void TapMusic()
	{
		// TapMusic has no Exit check. A muted source is first set to full volume, and then
		// playback toggles.
		if(FE.audio.volume == 0)
			FE.audio.volume = 1;
		
		if(FE.audio.isPlaying)
		{
			FE.audio.Stop();
		}
		else
		{
			FE.audio.Play();
		}
	}
	
	void TapStore()
	{
		if(Exit)
			return;
		
		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.Store, SendMessageOptions.DontRequireReceiver );
		FrontendController.instance.AudioEnterMenu();
	}
}
