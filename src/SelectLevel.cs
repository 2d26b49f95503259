/*
 * Runs the world-tour stage picker: a vertical list of stage labels scrolled by dragging, with one
 * stage slide shown at a time. Touch messages set WantY, and Update eases CurrentY toward it.
 * Update also rounds CurrentY to SelectedIndex and swaps which slide is active and saved. Taps are
 * raycast against the GUI camera and routed by object name to the Tap methods. TapPlay copies the
 * level held in Interface.selectedLevel and requests the loading screen, and Stop scrolls
 * everything away and destroys the object two seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectLevel : MonoBehaviour
{

	/// <summary>
	/// MinY and MaxY bound WantY while dragging; Mod is the slot spacing, scaled by YRatio in
	/// Awake.
	/// </summary>
	public float MinY;
	public float MaxY;
	public float Mod;
	/// <summary>
	/// WantY is the target scroll offset set by touches; CurrentY trails it each frame and is what
	/// places Handle and picks SelectedIndex.
	/// </summary>
	public float WantY;
	public float CurrentY;
	public Transform Handle;
	public int SelectedIndex;
	public int OldSelectedIndex;
	public GameObject LeftGrid;
	public float OffsetY;
	public TextMesh[] Stages;
	public float StageTextSizeX = 4;
	public float StageTextSizeY = 4;
	public SelectLevelStageSlide[] Handles;
	public float SlideXLimit;
	public float Alpha;
	public Transform CameraTarget;
	public Transform CameraPosition;

	GuiController GC;
	FrontendController FE;

	Vector2 FirstTouch;
	int Finger;

	float XRatio;
	float YRatio;
    float BestRatio;

	/// <summary>
	/// Set by Stop; it blocks raycast taps and keeps the index from being saved while the list
	/// scrolls away.
	/// </summary>
	public bool Exiting;

	public float StageOnX = 962;
	public float StageOffX = 2000;

	public int Stage;

	public float AlphaWant = 1;
	
	PackedSprite Lowerdots;
	PackedSprite ArrowUp;
	PackedSprite ArrowDown;

	/// <summary>
	/// While true, the two Wiggle methods keep rescheduling each other; clearing it lets the
	/// running tween finish and ends the loop.
	/// </summary>
	bool wiggleArrows = true;

    void Awake()
    {
		SelectLevelStageSlide.disableLevelSelect = false;

		/* replace it in translation upper case like GB */
		foreach(TextMesh text in Stages){
			text.text = LanguageManager.instance.GetTranslatedString("MenuTexts","stage").ToUpper()+" "+text.text;
		}

		FlurryBinding.logEvent("Entered World Tour menu", false);
        GameObject GuiControllerObject = GameObject.FindWithTag("GuiController");
		GC = (GuiController)GuiControllerObject.GetComponent(typeof(GuiController));
		FE = FrontendController.instance;

		ArrowUp = transform.FindChild("ArrowUp").gameObject.GetComponent<PackedSprite>();
		ArrowDown = transform.FindChild("ArrowDown").gameObject.GetComponent<PackedSprite>();

        Messenger<TouchInformation>.AddListener( "TouchTap", new Callback<TouchInformation>( TouchTap ) );
		Messenger<TouchInformation>.AddListener( "TouchHeld", new Callback<TouchInformation>( TouchHeld ) );
        Messenger<TouchInformation>.AddListener( "TouchRelease", new Callback<TouchInformation>( TouchRelease ) );
        Messenger<TouchInformation>.AddListener( "DoubleTouch", new Callback<TouchInformation>( DoubleTouch ) );

		YRatio = Screen.height / 320f;
		
		XRatio = Screen.width / 480f;
		
		BestRatio = XRatio;
		
		if (YRatio < XRatio)
			BestRatio = YRatio;
		
		Finger = -1;
		
		WantY = MinY;
		CurrentY = MinY;

		// The saved stage is clamped so an out-of-range stored value still maps to a real label.
		SelectedIndex = Preferences.GetInt("StageNumber", 0);

		SelectedIndex = Mathf.Clamp(SelectedIndex,0,Stages.Length-1);

		OldSelectedIndex = SelectedIndex;
		Mod *= YRatio;
		// MaxY is Mod times the last index, e.g. 180 for Mod 60 and four stages.
		MaxY = Mod * (Stages.Length-1);
		CurrentY = WantY = MinY + SelectedIndex * Mod;

		for (int i=0; i<Stages.Length; i++)
		{
			Vector3 v = Stages[i].transform.localPosition;
            v.x *= XRatio;
			v.y = -(Mod * i);
			Stages[i].transform.localPosition = v;
		}


		// Every slide starts inactive and parked to the right; only the saved stage's slide
		// restores its level index and is slid in and activated below.
		for (int i=0; i<Handles.Length; i++)
		{
			Handles[i].gameObject.SetActiveRecursively(false);
			Handles[i].gameObject.transform.localPosition = new Vector3(500*BestRatio,0,0);
			if (i == SelectedIndex)
			{
				Handles[i].SetIndex();
			}
		}



		Handle.localPosition = new Vector3(0,CurrentY + OffsetY,0);

		FE.SetCameraPos(CameraPosition.position);
		FE.SetCameraTarget(CameraTarget.position);

        iTween.MoveTo(Handles[SelectedIndex].gameObject,new Vector3(StageOnX,Handles[SelectedIndex].gameObject.transform.position.y,0),0.55f);
		
		
		Handles[SelectedIndex].gameObject.SetActiveRecursively(true);

		Interface.isWorldTour = true;
		
		Lowerdots = GameObject.Find("Lowerdots").GetComponent<PackedSprite>();
		Vector3 v3 = Lowerdots.transform.localPosition;
		v3.y = 43;
		Lowerdots.transform.localPosition = v3;
		
		ArrowUp.Hide(false);
		ArrowDown.Hide(false);
		
		if (SelectedIndex == 0)
			ArrowUp.Hide(true);
		if (SelectedIndex == Handles.Length-1)
			ArrowDown.Hide(true);
		
		wiggleArrows = true;
		
		WiggleArrowsOutward();
    }

	/// <summary>
	/// Moves the up arrow 2 units up and the down arrow 2 units down over 0.3 seconds; on
	/// completion iTween calls WiggleArrowsInward on this object, which reverses the move and calls
	/// this again.
	/// </summary>
	void WiggleArrowsOutward()
	{
		if (!wiggleArrows)
			return;
		
		Vector3 posUp = ArrowUp.transform.position;
		posUp.y += 2;
		Hashtable hashUp = new Hashtable();
		hashUp.Add("position", posUp);
		hashUp.Add("time", 0.3f);
		hashUp.Add("easetype", iTween.EaseType.easeInOutQuad);
		hashUp.Add("oncomplete", "WiggleArrowsInward");
		hashUp.Add("oncompletetarget", gameObject);
		iTween.MoveTo(ArrowUp.gameObject, hashUp);
		
		Vector3 posDown = ArrowDown.transform.position;
		posDown.y -= 2;
		Hashtable hashDown = new Hashtable();
		hashDown.Add("position", posDown);
		hashDown.Add("time", 0.3f);
		hashDown.Add("easetype", iTween.EaseType.easeInOutQuad);
		hashDown.Add("oncomplete", "WiggleArrowsInward");
		hashDown.Add("oncompletetarget", gameObject);
		iTween.MoveTo(ArrowDown.gameObject, hashDown);
		
	}

	void WiggleArrowsInward()
	{
		if (!wiggleArrows)
			return;
		
		Vector3 posUp = ArrowUp.transform.position;
		posUp.y -= 2;
		Hashtable hashUp = new Hashtable();
		hashUp.Add("position", posUp);
		hashUp.Add("time", 0.3f);
		hashUp.Add("easetype", iTween.EaseType.easeInOutQuad);
		hashUp.Add("oncomplete", "WiggleArrowsOutward");
		hashUp.Add("oncompletetarget", gameObject);
		iTween.MoveTo(ArrowUp.gameObject, hashUp);
		
		Vector3 posDown = ArrowDown.transform.position;
		posDown.y += 2;
		Hashtable hashDown = new Hashtable();
		hashDown.Add("position", posDown);
		hashDown.Add("time", 0.3f);
		hashDown.Add("easetype", iTween.EaseType.easeInOutQuad);
		hashDown.Add("oncomplete", "WiggleArrowsOutward");
		hashDown.Add("oncompletetarget", gameObject);
		iTween.MoveTo(ArrowDown.gameObject, hashDown);
	}


	/// <summary>
	/// Slides the arrows and LeftGrid 1000 units left over one second, fades the labels, unhooks
	/// touch input and calls the camera setters without arguments. It then sends WantY to
	/// -300*YRatio so the list scrolls off. SelectedIndex may leave the valid range meanwhile,
	/// which the bounds checks in Update skip.
	/// </summary>
	void Stop()
	{
		iTween.MoveTo(ArrowUp.gameObject,new Vector3(ArrowUp.transform.position.x - 1000,ArrowUp.transform.position.y,ArrowUp.transform.position.z),1);
		iTween.MoveTo(ArrowDown.gameObject,new Vector3(ArrowDown.transform.position.x - 1000,ArrowDown.transform.position.y,ArrowDown.transform.position.z),1);

		wiggleArrows = false;

		AlphaWant = 0;
		Exiting = true;
		iTween.MoveTo(LeftGrid,new Vector3(LeftGrid.transform.position.x - 1000,LeftGrid.transform.position.y,LeftGrid.transform.position.z),1);
        Messenger<TouchInformation>.RemoveListener("TouchTap", new Callback<TouchInformation>(TouchTap));
		Messenger<TouchInformation>.RemoveListener( "TouchHeld", new Callback<TouchInformation>( TouchHeld ) );
        Messenger<TouchInformation>.RemoveListener( "TouchRelease", new Callback<TouchInformation>( TouchRelease ) );
		Messenger<TouchInformation>.RemoveListener( "DoubleTouch", new Callback<TouchInformation>( DoubleTouch ) );
		
		FE.SetCameraPos();
		FE.SetCameraTarget();
		
		WantY = -300 * YRatio;

		BroadcastMessage("FadeOffText");
		StartCoroutine("WaitAndFade");
	}

	IEnumerator WaitAndFade()
	{
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}

    void OnDisable()
    {
    }


    void DoubleTouch( TouchInformation TI )
    {
        // 140 is compared with the raw pixel position, so a double tap right of it tries to start
        // the level.
        if ( TI.Position.x > 140 )
			TapPlay();
    }


    void TouchTap( TouchInformation TI )
    {
        CheckHit(TI, FE.GuiCamera);
		Finger = TI.TouchNumber;
        FirstTouch = TI.Position;
    }


	void TouchHeld( TouchInformation TI )
	{
		if (Finger == TI.TouchNumber)
		{
			// FirstTouch moves on every call, so this is the step since the last held event; a
			// finger going from y 100 to 112 adds 12.
			Vector2 deltaPos = (TI.Position - FirstTouch) * 1;

            // Only drags left of SlideXLimit scroll the list, but the anchor still updates so the
            // list does not jump.
            if (TI.Position.x < SlideXLimit * XRatio)
				WantY += deltaPos.y;

			WantY = Mathf.Clamp(WantY,MinY,MaxY);

			FirstTouch = TI.Position;
		}
	}


	void TouchRelease( TouchInformation TI )
	{
		if (Finger == TI.TouchNumber)
		{
			Finger = -1;
			// Release snaps to the current slot, e.g. MinY 0, Mod 60, index 2 gives 120.
			WantY = MinY + (SelectedIndex * Mod);
		}
	}
	
    void CheckHit( TouchInformation TI, Camera cam )
    {
		if (Exiting)
			return;
        // Uses a 0.1-radius sphere cast up to 200 units; the hit object's name picks the handler,
        // so an object named Play would call TapPlay, and names without a handler are ignored.
        Ray ray = cam.ScreenPointToRay( TI.Position );
        Debug.DrawRay(ray.origin, ray.direction * 200, Color.yellow);
        RaycastHit hit;
        if ( Physics.SphereCast(ray, 0.1f, out hit, 200 ) )
        {
			gameObject.SendMessage("Tap" + hit.transform.gameObject.name, SendMessageOptions.DontRequireReceiver);
        }
    }
	
	void Update()
	{

		Alpha = Mathf.Lerp(Alpha, AlphaWant, Time.deltaTime * 2);

		if (Finger==-1)
			CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime * 4);
		else
			CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime * 10);

		Handle.localPosition = new Vector3(0,CurrentY + OffsetY,0);

		// Adding half a slot before truncating rounds to the nearest slot: with MinY 0 and Mod 60,
		// CurrentY 95 gives 125/60 = 2.08, index 2, while 85 gives 1.92, index 1.
		float f = CurrentY + Mod/2 - MinY;
		f /= Mod;

		OldSelectedIndex = SelectedIndex;
		SelectedIndex = (int)f;

		if (OldSelectedIndex != SelectedIndex)
		{
			ArrowUp.Hide(false);
			ArrowDown.Hide(false);
			
			if (SelectedIndex == 0)
				ArrowUp.Hide(true);
			if (SelectedIndex == Handles.Length-1)
				ArrowDown.Hide(true);

            if (SelectedIndex >= 0 && SelectedIndex < Handles.Length)
            {
                Handles[SelectedIndex].gameObject.SetActiveRecursively(true);
				if (!Exiting)
					Preferences.SetInt("StageNumber", SelectedIndex);

                iTween.MoveTo(Handles[SelectedIndex].gameObject, new Vector3(StageOnX, 0, 0), 0.55f);
            }
            if (OldSelectedIndex >= 0 && OldSelectedIndex < Handles.Length)
            {
                Handles[OldSelectedIndex].gameObject.SetActiveRecursively(false);
                Handles[OldSelectedIndex].gameObject.transform.position = new Vector3(500 * XRatio, 0, 0);
            }
		}


		foreach(TextMesh text in Stages)
		{
			float ff = Mathf.Abs(text.gameObject.transform.position.y - OffsetY);
		
			ff = Mathf.Clamp(ff,0,99 * YRatio);

            // Labels within 10*YRatio of the selection row are drawn 1.9 times larger, the rest
            // 1.1, both scaled by BestRatio.
            if(ff < 10*YRatio)
                text.transform.localScale = new Vector3(StageTextSizeX*(1.9f * BestRatio), StageTextSizeY * (1.9f * BestRatio), 1);
            else
                text.transform.localScale = new Vector3(StageTextSizeX*(1.1f * BestRatio), StageTextSizeY * (1.1f * BestRatio), 1);
			
			// Opacity falls linearly with distance: with YRatio 1, a label 50 units off gets
			// 0.5*Alpha, and one at the cap gets 0.01*Alpha.
			ff /= 100 * YRatio;
			
			text.renderer.material.color = new Color(1,1,1,(1-ff) * Alpha);
		}
	}

	public void TapBack()
	{

		gameObject.SendMessageUpwards("ChangeScreen",FrontendController.Screens.MainMenu,SendMessageOptions.DontRequireReceiver);
		FrontendController.instance.AudioExitMenu();

	}

	void TapFlag1_1()
	{
	}

	void TapFlag1_2()
	{
	}

	void TapFlag1_3()
	{
	}

	public void TapPlay()
	{
        // Interface.selectedLevel is set by the level slide. Locked levels do nothing.
        if (!Interface.selectedLevel.Islocked())
        {
            // Stops the arrow loop and freezes the slides' choice, so Interface.selectedLevel
            // stays what it was when Play was tapped.
            wiggleArrows = false;
            SelectLevelStageSlide.disableLevelSelect = true;

            for (int i = 0; i < Handles.Length; i++)
            {
                Handles[i].gameObject.SetActiveRecursively(false);
            }

            Interface.Location = (int)Interface.selectedLevel.GetScene();
            Interface.Mode = (int)Interface.selectedLevel.GetGameMode();
            Interface.Character = (int)Interface.selectedLevel.GetPlayer();
            Interface.SongTitle = Interface.selectedLevel.GetSong().GetTitle();

            gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.Loading, SendMessageOptions.DontRequireReceiver);
            FrontendController.instance.AudioEnterMenu();
        }
	}


    public void ChangeSelectedIndex(int index)
    {
        // Only the target moves; Update eases toward it and switches arrows and slides as CurrentY
        // crosses slot midpoints.
        WantY = MinY + index * Mod;
    }

}
