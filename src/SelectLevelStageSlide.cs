/*
 * Shows one stage's levels as a vertical column of images created at start, scrolled by dragging
 * right of 140*XRatio. Touches set WantY, and Update eases Handle there and rounds CurrentY to
 * SelectedIndex. Unless disableLevelSelect is set, Update also writes the matching level to
 * Interface.selectedLevel and saves the index, which SelectLevel's TapPlay reads. SelectLevel
 * calls SetIndex while this object is still inactive, and Start later uses the index it restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectLevelStageSlide : MonoBehaviour
{

	public float WantX;
	public float CurrentX;
	public float MinY;
	public float MaxY;
	public float ModY;
	public float WantY;
	public float CurrentY;
	public Transform Handle;
	public int SelectedIndex;
	public int OldSelectedIndex;
	public int NumLevels;
    public int LevelStartNum = 1;

	const float cYMod = 260;
	
	
	public SelectLevelFader[] Images;

	GuiController GC;
	FrontendController FE;

	Vector2 FirstTouch;
	int Finger;

	public float XRatio;
	public float YRatio;
	float Ratio;
	public float OffsetY;

	public static bool disableLevelSelect = false;


	// Use this for initialization
	void Start () 
	{
		GameObject GuiControllerObject = GameObject.FindWithTag("GuiController");
		GC = (GuiController)GuiControllerObject.GetComponent(typeof(GuiController));
		FE = FrontendController.instance;

        Messenger<TouchInformation>.AddListener( "TouchTap", new Callback<TouchInformation>( TouchTap ) );
		Messenger<TouchInformation>.AddListener( "TouchHeld", new Callback<TouchInformation>( TouchHeld ) );
        Messenger<TouchInformation>.AddListener( "TouchRelease", new Callback<TouchInformation>( TouchRelease ) );

		XRatio = Screen.width / 480f;
		YRatio = Screen.height / 320f;
		
		Finger = -1;

		// Slides in from x 1000 to 37 reference pixels.
		WantX = 37 * XRatio;

        ModY = cYMod;
        
        MaxY *= XRatio;
		MinY *= XRatio;
		
		WantY = MinY;
		CurrentY = WantY;
		CurrentX = 1000;

        ModY *= YRatio;
		
		// Uses SelectedIndex as SetIndex left it, now with the screen-scaled spacing.
		CurrentY = WantY = MinY + (SelectedIndex * ModY);



        InitLevels();
		
		
	}

	public void SetIndex()
	{
		// One "StageIndex" key serves every slide; the clamp uses NumLevels before InitLevels
		// drops hidden levels.
		SelectedIndex = Mathf.Clamp(Preferences.GetInt("StageIndex", 0), 0, NumLevels-1);
		CurrentY = WantY = MinY + (SelectedIndex * ModY);
	}
	
	public Level GetLevelSelected()
	{
		return null;
	}



	void Stop()
	{
        Messenger<TouchInformation>.RemoveListener("TouchTap", new Callback<TouchInformation>(TouchTap));
		Messenger<TouchInformation>.RemoveListener( "TouchHeld", new Callback<TouchInformation>( TouchHeld ) );
        Messenger<TouchInformation>.RemoveListener( "TouchRelease", new Callback<TouchInformation>( TouchRelease ) );
		
		WantX = 300;
		
		BroadcastMessage("FadeOffText");
		StartCoroutine("WaitAndFade");
	}
	
    void OnDisable()
    {
    }

	void InitLevels()
	{
		// count non hidden levels
		if (NumLevels <= 0)
			return;

		// NumLevels is read as the size of the level range starting at LevelStartNum, and hidden
		// levels in it are counted out.
		int newNumLevels = 0;
		for (int i=0; i<NumLevels; i++)
		{
			Level l = FrontendController.instance.LevelMgr.GetLevelByNumber(LevelStartNum+i);
			if (l.IsHidden() == false)
				newNumLevels++;
		}
		
		Images = new SelectLevelFader[newNumLevels];
		NumLevels = newNumLevels;
		
		float pos = 0;
		int number = LevelStartNum;
		
		for (int i=0; i<NumLevels; i++)
		{
			Images[i] = new SelectLevelFader();
			Images[i] = (SelectLevelFader)Instantiate(FrontendController.instance.LoactionPrefab);
			Images[i].transform.parent = Handle;
			Images[i].transform.localPosition = new Vector3(0,pos,0);
			// Hidden levels were skipped in the count, so each image takes the next visible level.
			while (FrontendController.instance.LevelMgr.GetLevelByNumber(number).IsHidden())
				number++;
			Images[i].LevelNumber = number++;
			// Images stack downward 260*YRatio apart, e.g. 520 on a 640-pixel-high screen.
			pos -= cYMod * YRatio;
		}
		
		// MaxY is spacing times the last index, floored at 0, so a single level gives 0.
		MaxY = (cYMod * YRatio) * (NumLevels-1);
		if (MaxY<0)
			MaxY = 0;
    }

	
	IEnumerator WaitAndFade()
	{
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
		
    void TouchTap( TouchInformation TI )
    {
		// Only touches right of 140*XRatio start a drag on this column.
		if (TI.Position.x >= 140 * XRatio)
		{
			Finger = TI.TouchNumber;
			FirstTouch = TI.Position;
		}
    }


	void TouchHeld( TouchInformation TI )
	{
		if (Finger == TI.TouchNumber)
		{
			if (TI.Position.x >= 140 * XRatio)
			{
				// Movement counts double here, so a 10-pixel drag moves the target 20.
				Vector2 deltaPos = (TI.Position - FirstTouch) * 2;
				WantY += deltaPos.y;
				
				WantY = Mathf.Clamp(WantY,MinY,MaxY);
				
			}
			FirstTouch = TI.Position;
		}
	}


	void TouchRelease( TouchInformation TI )
	{
		if (Finger == TI.TouchNumber)
		{
			Finger = -1;
			WantY = MinY + (SelectedIndex * ModY);
		}
	}
	
	void Update()
	{

		CurrentX = Mathf.Lerp(CurrentX, WantX, Time.deltaTime * 4);
		
		if (Finger==-1)
			CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime * 15);
		else
			CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime * 10);

		Handle.localPosition = new Vector3(CurrentX,CurrentY,0);
		
		Messenger<float>.Broadcast("SendPosition",160);
		
		// Half a slot is added before truncating so CurrentY rounds to the nearest image.
		float f = CurrentY + ModY/2 - MinY;
		f /= ModY;
		
		OldSelectedIndex = SelectedIndex;
		SelectedIndex = (int)f;
		
		foreach(SelectLevelFader image in Images)
		{
			float ff = Mathf.Abs(image.gameObject.transform.position.y - OffsetY);

			// The cap is 99 unscaled, while the near test uses 10*YRatio.
			ff = Mathf.Clamp(ff,0,99);
			
			if(ff < 10*YRatio)
			{
				image.transform.localScale = new Vector3(1,1,1);
				if (disableLevelSelect == false)
				{
					// Whichever image is near the row, the level stored is the one at
					// SelectedIndex; the save happens only on a frame where the index changed.
					Interface.selectedLevel = FE.LevelMgr.GetLevelByNumber(Images[SelectedIndex].LevelNumber);
					if (OldSelectedIndex != SelectedIndex)
					{
						Preferences.SetInt("StageIndex", SelectedIndex);	
					}
				}
			}
			else
				image.transform.localScale = new Vector3(0.9f,0.9f,1);
		}
	}

    public void ChangeSelectedIndex(int index)
    {
        // Only moves the target; Update eases toward it.
        WantY = MinY + (index * ModY);
    }
}
