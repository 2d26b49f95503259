/*
 * Shows a scrollable column of leaderboard names beside a panel of scores for the selected board.
 * Start builds one text row per board and requests scores for the first one. Drags move the WantY
 * target, and Update eases CurrentY toward it and turns CurrentY into SelectedIndex. Each index
 * change hides the panel and requests that board's scores; DisplayDataOk then fills the rank texts
 * and slides the panel back in. Stop sets Exiting, which the handlers check, fades and slides
 * everything away, and destroys the object two seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

public class Leaderboard : MonoBehaviour
{
	public TextMesh[] Ranks;
	public float MinY;
	public float MaxY;
	public float Mod;
	public float WantY;
	public float CurrentY;
	public Transform Handle;
	public int SelectedIndex;
	public int OldSelectedIndex;
	public GameObject LeftGrid;
	public float OffsetY;
	TextMesh[] Stages;
	public float StageTextSizeX = 4f;
	public float StageTextSizeY = 4f;
	public float SlideXLimit;
	public float Alpha;
	public float AlphaWant = 1f;
	public Transform CameraTarget;
	public Transform CameraPosition;
	public GameObject TextPrefab;
	public Transform PanelHandle;
	public TextMesh PanelPoints;
	public TextMesh PanelText;
	public ClothingItem PanelReward;
	GuiController GC;
	FrontendController FE;
	Vector2 FirstTouch;
	int Finger;
	public float StageOnX = 962f;
	public float StageOffX = 2000f;
	float XRatio;
	float YRatio;
	float BestRatio;
	public bool Exiting;

	void Start ()
	{
		GameObject go = GameObject.FindWithTag("GuiController");
		GC = (GuiController)go.GetComponent(typeof(GuiController));
		FE = FrontendController.instance;
		
		Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
		Messenger<TouchInformation>.AddListener("TouchHeld", TouchHeld);
		Messenger<TouchInformation>.AddListener("TouchRelease", TouchRelease);
		Messenger.AddListener("DisplayDataOk", DisplayDataOk);
		Messenger.AddListener("DisplayDataFailed", DisplayDataFailed);
		
		// Scale factors are measured against a 480x320 layout, and BestRatio is the smaller of the
		// two. For example, a 1024x768 screen gives XRatio 2.13, YRatio 2.4 and BestRatio 2.13.
		YRatio = Screen.height/320f;
		XRatio =  Screen.width/480f;
		BestRatio = XRatio;
		if(YRatio < XRatio)
			BestRatio = YRatio;
		
		Stages = new TextMesh[GameCenterInterface.instance.GetNumLeaderboards(false)];
		
		Finger = -1;
		
		WantY = MinY;
		CurrentY = MinY;
		SelectedIndex = 0;
		
		Mod *= YRatio;
		
		MaxY = Mod * (Stages.Length-1);
		
		for(int i=0; i<Stages.Length; i++)
		{
			GameObject txt = (GameObject)Instantiate (TextPrefab);
			txt.transform.parent = this.Handle;
			
			_LeaderBoards lbs = GameCenterInterface.instance.GetLeaderBoard(false, i);
			
			PackedSprite ball = txt.GetComponentInChildren<PackedSprite>();
			ball.Hide(true);
			
			Stages[i] = (TextMesh)txt.GetComponent(typeof(TextMesh));
			Stages[i].text = lbs._name;
			
			Vector3 p = Stages[i].transform.localPosition;
			p.x = -158 * BestRatio;
			p.y = -(Mod * i);
			
			Stages[i].transform.localPosition = p;
		}
		// Scores for board 0 are requested here. Update's first frame computes (MinY + Mod/2 -
		// MinY)/Mod = 0.5, which truncates to 0 and matches the preset index, so no second request
		// follows.
		GameCenterInterface.instance.GetScores(this.SelectedIndex, false, GameCenterLeaderboardTimeScope.AllTime);
		FrontendController.instance.SpinnerOn();
		FE.SetCameraPos(CameraPosition.position);
		FE.SetCameraTarget(CameraTarget.position);
	}
	
	void Stop ()
	{
		Exiting = true;
		iTween.MoveTo(PanelHandle.gameObject, new Vector3(500f*BestRatio, 0, 0), 0.5f);
		FrontendController.instance.SpinnerReset();
		AlphaWant = 0;
		iTween.MoveTo(LeftGrid, new Vector3(LeftGrid.transform.position.x - 1000, LeftGrid.transform.position.y,LeftGrid.transform.position.z), 1f);

		Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
		Messenger<TouchInformation>.RemoveListener("TouchHeld", TouchHeld);
		Messenger<TouchInformation>.RemoveListener("TouchRelease", TouchRelease);
		Messenger.RemoveListener("DisplayDataOk", DisplayDataOk);
		Messenger.RemoveListener("DisplayDataFailed", DisplayDataFailed);
		FE.SetCameraPos();
		FE.SetCameraTarget();
		
		// Scrolls the list below the first row, which makes the derived index negative. With
		// BestRatio 1, Mod 40 and MinY 0 it is (int)(-280/40) = -7, which is why Update checks
		// Exiting before it requests scores.
		WantY = -300f*BestRatio;
		
		gameObject.BroadcastMessage("FadeOffText");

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
		if(Exiting)
			return;
		
		CheckHit(TI, FE.GuiCamera);		
		
		Finger = TI.TouchNumber;
		FirstTouch = TI.Position;
	}
	
	private void TouchHeld(TouchInformation TI)
	{
		if(Exiting)
			return;
		
		if(Finger == TI.TouchNumber)
		{
			// FirstTouch is reset after each event, so delta is the movement since the last held
			// event, not since the tap.
			Vector2 delta = (TI.Position - FirstTouch) * 1.0f;
			if(TI.Position.x < SlideXLimit*XRatio)
				WantY += delta.y;
			
			WantY = Mathf.Clamp(WantY, MinY, MaxY);

			FirstTouch = TI.Position;
		}
	}
	
	private void TouchRelease(TouchInformation TI)
	{
		if(Exiting)
			return;
		
		if(Finger == TI.TouchNumber)
		{
			Finger = -1;
			// Snaps to the selected row. For example, MinY 0, Mod 40 and SelectedIndex 3 give
			// WantY 120.
			WantY = MinY + (SelectedIndex * Mod);
		}
	}
	
	void CheckHit (TouchInformation TI, Camera cam)
	{
		if(Exiting)
			return;
		
		Ray ray = cam.ScreenPointToRay(TI.Position);
		Debug.DrawRay(ray.origin, ray.direction * 200, Color.yellow);
		RaycastHit info;
		// The hit object's name becomes a message, so an object named Back calls TapBack. Names
		// with no receiver are ignored.
		if( Physics.SphereCast(ray, 0.1f, out info, 200f)) 
		{
			gameObject.SendMessage("Tap" + info.transform.gameObject.name, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	private void DisplayDataOk()
	{
		if(Exiting)
			return;
		
		FrontendController.instance.SpinnerOff();
		
		int j=0;
		foreach(TextMesh tm in this.Ranks)
		{
			// Ranks are filled by position from DisplayScores, so that list needs at least as many
			// entries as there are Ranks.
			tm.text = GameCenterInterface.instance.DisplayScores[j].alias + " " +  GameCenterInterface.instance.DisplayScores[j].value;
			j++;
		}
		
		iTween.MoveTo(PanelHandle.gameObject, new Vector3(0, 0, -100f), 0.25f);
	}
	
	private void DisplayDataFailed()
	{
		if(Exiting)
			return;

		FrontendController.instance.SpinnerOff();
	}
	
	void Update ()
	{
		Alpha = Mathf.Lerp(Alpha, AlphaWant, Time.deltaTime * 2);
		
		// Easing is faster while a finger is down, so the list tracks the drag. It is slower when
		// settling onto a snap target.
		if(Finger == -1)
			CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime * 4);
		else
			CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime * 10);
		
		Handle.localPosition = new Vector3(0, CurrentY + OffsetY, 0);
		
		// Adding Mod/2 before truncating picks the nearest row. With Mod 40 and MinY 0, a CurrentY
		// of 25 gives 45/40 = 1.125, which is index 1.
		float dist = CurrentY+(Mod/2) - MinY;
		dist /= Mod;
		OldSelectedIndex = SelectedIndex;
		SelectedIndex = (int)dist;
		
		if(OldSelectedIndex != SelectedIndex && !Exiting)
		{
			iTween.MoveTo(PanelHandle.gameObject, new Vector3(500f*BestRatio, 0, 0), 0.5f);
			
			GameCenterInterface.instance.GetScores(this.SelectedIndex, false, GameCenterLeaderboardTimeScope.AllTime);
			FrontendController.instance.SpinnerOn();
		}
		
		foreach(TextMesh stage in this.Stages)
		{
			// The distance is clamped to 99*YRatio, so a row's alpha factor never drops below
			// 0.01. With YRatio 1, a row 50 units away is drawn at 0.5*Alpha.
			float theY = Mathf.Abs(stage.gameObject.transform.position.y-OffsetY);
			theY = Mathf.Clamp(theY, 0, 99*YRatio);
			if(theY < 10*YRatio)
				stage.transform.localScale = new Vector3(StageTextSizeX * (2.1f * BestRatio), StageTextSizeY * (2.1f * BestRatio), 1);
			else
				stage.transform.localScale = new Vector3(StageTextSizeX * (2.0f * BestRatio), StageTextSizeY * (2.0f * BestRatio), 1);
			theY /= (100 * YRatio);
			stage.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, (1-theY) * Alpha);
		}
	}

	void TapBack()
	{
		if(Exiting)
			return;
		
		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.MainMenu, SendMessageOptions.DontRequireReceiver );
	}
}
