/*
 * Runs a vertical language picker: Images are stacked cYMod*YRatio apart under Handle, and
 * dragging right of 140*XRatio moves WantY, toward which Update eases CurrentY. Each frame Update
 * turns CurrentY into SelectedIndex and, when it changes to a valid index, refreshes the arrows
 * and switches the language. On release the slider snaps back to the selected row. Taps are
 * raycast and forwarded as "Tap" plus the hit object's name; Close removes the listeners and fades
 * the panel out.
 */
using UnityEngine;
using System.Collections;

public class SelectLanguage : MonoBehaviour {
	public float		OffsetY = 200;
	const  float		cYMod	= 200;
	
	public float 		WantX;
	public float		CurrentX;
	
	public float        MinY;
	public float        MaxY;
	public float		ModY;
	public float	 	WantY;
	public float		CurrentY;
	
	public Transform	Handle;
	
	public int			SelectedIndex;
	public int			OldSelectedIndex;
	public int			NumLevels;

	public PackedSprite[]	Images;
	
	public float 		XRatio;
	public float 		YRatio;
	
	GuiController 		GC;
	FrontendController	FE;
	
	Vector2 			FirstTouch;
	int 				Finger;
	float 				Ratio;
		
	public GameObject 	play;

	public PackedSprite opacity;
	public PackedSprite arrowUp;
	public PackedSprite arrowDown;

	public GameObject	startGame;
	
	void Awake () {
		GameObject goGuiController = GameObject.FindWithTag("GuiController");
		GC = (GuiController) goGuiController.GetComponent (typeof(GuiController));
		FE = FrontendController.instance;
		
		Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
		Messenger<TouchInformation>.AddListener("TouchHeld", TouchHeld);
		Messenger<TouchInformation>.AddListener("TouchRelease", TouchRelease);
		
		//.....Multiply ratios
		XRatio = Screen.width/480.0f;
		YRatio = Screen.height/320.0f;
		Handle.transform.position = new Vector3(500f,0f, 0);
		transform.parent = FrontendController.instance.gameObject.transform;
		Finger = -1;
		WantX = 15 * XRatio;
		ModY = cYMod;
		
		MaxY *= YRatio;
		MinY *= YRatio;
		WantY = MinY;
		CurrentY = WantY;
		CurrentX = 1000f;
		
		ModY *= YRatio;
		OffsetY *= YRatio;
		// CurrentY and WantY set here are replaced at the end of Awake.
		CurrentY = WantY = MinY+SelectedIndex*cYMod;

		float pLocation = 0.0f;
		for(int i=0; i<Images.Length; ++i) {
			Images[i].transform.localPosition = new Vector3(0, pLocation, 0);
			pLocation -= cYMod * YRatio;
		}
		// MaxY is recomputed from the image count, discarding the scaled inspector value; e.g.
		// four images at YRatio 1 give 600.
		MaxY = cYMod * YRatio * (Images.Length - 1);
		if(MaxY < 0)
			MaxY = 0;

		Invoke("ShowArrows", 1.0f);

		SelectedIndex = (int)Interface.SelectedLanguage;
		// SelectedIndex comes from the stored language, and CurrentY starts at the negated world y
		// of that image.
		CurrentY = -Images[SelectedIndex].transform.position.y;
		WantY = CurrentY;
	}

	void ShowArrows() {
			arrowUp.Hide(false);
			arrowDown.Hide(false);

		// Arrows hide at the ends of the list: no up arrow on the first image, no down arrow on
		// the last.
		if (SelectedIndex == 0)
			arrowUp.Hide(true);
		if(SelectedIndex == Images.Length -1)
			arrowDown.Hide(true);
	}

	void HideArrows() {
		arrowUp.Hide(true);
		arrowDown.Hide(true);
	}
	
	public void Close() {
		Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
		Messenger<TouchInformation>.RemoveListener("TouchHeld", TouchHeld);
		Messenger<TouchInformation>.RemoveListener("TouchRelease", TouchRelease);
		Fade();
	}
	
	public void Fade() {
		opacity.Hide(true);
		GetComponent<InputTypeListener>().Stop();
		play.SetActiveRecursively(false);
		HideArrows();
		iTween.MoveTo(Handle.gameObject,new Vector3(500*XRatio,Handle.gameObject.transform.position.y,0),1);
		StartCoroutine("WaitAndFade");
	}
	
	public void SetIndex() {
		SelectedIndex = Preferences.GetInt("StageIndex",0);
		CurrentY = WantY = MinY+(SelectedIndex*ModY);
	}
	
	void Stop() {
		Close();
	}
	void OnDisable()
	{
	}
	
	IEnumerator WaitAndFade() {
		HideArrows();
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}
	
	void TouchTap(TouchInformation TI)
	{
		// Only touches right of 140*XRatio start a drag, but every tap is still raycast.
		if (TI.Position.x >= 140*XRatio)
		{
			Finger = TI.TouchNumber;
			FirstTouch = TI.Position;
		}
		CheckHit(TI,FE.GuiCamera);
	}
	
	void CheckHit(TouchInformation TI,Camera cam) {
		Ray r = cam.ScreenPointToRay(TI.Position);
		Debug.DrawRay(r.origin, r.direction * (200), Color.yellow);
		RaycastHit hit;
		if (Physics.SphereCast(r,0.1f,out hit,cYMod))
		{
			gameObject.SendMessage("Tap"+hit.transform.gameObject.name,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void TouchHeld(TouchInformation TI)
	{
		// Has to follow the finger. FIRST
		if (Finger == TI.TouchNumber)
		{
			if (TI.Position.x >= 140*XRatio) 
			{
				// The drag is doubled; e.g. a 10 pixel upward move raises WantY by 20, then it is
				// clamped to MinY..MaxY.
				Vector2 ModifyTouch = (TI.Position-FirstTouch)*2f;
				WantY += ModifyTouch.y;
				WantY = Mathf.Clamp(WantY,MinY,MaxY);
			}
			// FirstTouch updates even outside the drag area, so the next move is measured from the
			// latest position.
			FirstTouch = TI.Position;
		}
	}
	
	void TouchRelease(TouchInformation TI)
	{
		if (Finger == TI.TouchNumber)
		{
			Finger = -1; // Let the slider settle down.
			// Snaps to the current row, e.g. index 2 gives MinY+2*ModY.
			WantY = MinY+(SelectedIndex*ModY);
		}
	}
	
	public void TapContinue() {
		gameObject.SendMessageUpwards("ChangeScreen",FrontendController.Screens.MainMenu,SendMessageOptions.DontRequireReceiver);
	}
	
	void Update()
	{
		CurrentX = Mathf.Lerp(CurrentX,WantX,Time.deltaTime*4f);
		// Easing is faster after release (15) than while dragging (10).
		if (Finger == -1) { // See if we're still holding onto the slider.
			CurrentY = Mathf.Lerp(CurrentY,WantY,Time.deltaTime*15f);
		} else {
			CurrentY = Mathf.Lerp(CurrentY,WantY,Time.deltaTime*10f);
		}
		Handle.localPosition = new Vector3(CurrentX,CurrentY,0f);
		Messenger<float>.Broadcast("SendPosition",160.0f);
		// Adding half a row before dividing rounds to the nearest row; e.g. ModY 200, MinY 0,
		// CurrentY 290 gives 390/200 = 1.95, index 1, while 310 gives index 2.
		float dist = CurrentY+(ModY/2)-MinY;
		dist = dist / ModY;
		OldSelectedIndex = SelectedIndex;
		SelectedIndex = (int)dist;
		if (SelectedIndex != OldSelectedIndex && SelectedIndex >= 0 && SelectedIndex <= (Images.Length-1))
		{
			ShowArrows();
			LanguageManager.instance.ChangeLanguage((ELANGUAGE)SelectedIndex);
		}

		foreach (PackedSprite PC in Images)
		{
			float CenterAugment = Mathf.Abs(PC.gameObject.transform.position.y-OffsetY);
			CenterAugment = Mathf.Clamp(CenterAugment,0,99);
		}

	}
	
	public void SetSelectedIndex(int index) {
		WantY = MinY+(index*ModY);
	}
}
