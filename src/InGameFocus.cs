/// <summary>
/// In game focus.
/// </summary>

public class InGameFocus : MonoFocusable
{
	#region Private
	
	private GameManager gameManager;
	private InputManager inputManager;
	private GUIScript gui; // needed for the cameras
	private UnityEngine.Vector3 tapLeftPosition;
	private UnityEngine.Vector3 tapRightPosition;
	private InputButton bLeft;
	private InputButton bRight;
	private InputButton bUp;
	private UnityEngine.Vector2 tapLeft;
	private UnityEngine.Vector2 tapRight;
	private UnityEngine.Vector2 tapPause;
	private float timeHoldedLeft;
	private float timeHoldedRight;
	
	/// <summary>
	/// Seconds both tap buttons must be held before stall mode fires.
	/// </summary>
	private float holdTime = 0.5f;
	private UnityEngine.GameObject pauseButton;
	
	private PauseFocus pauseMenuFocus;
	
	#endregion
	
	#region Custom Monobehaviour Methods
	
	private void Awake(){
		// Pause menu focus that PauseGame and RestartQuitMenu push.
		pauseMenuFocus = UnityEngine.GameObject.Find ("Interface/PauzeMenu").GetComponent<PauseFocus>();
		pauseButton = UnityEngine.GameObject.Find("Pauze");
		if (pauseButton == null) {
			UnityEngine.Debug.LogWarning("JOENGE JOENGE JOENGE JOENGE");
		}
	}

	private void Start(){
		gameManager = UnityEngine.GameObject.Find ("GameManager").GetComponent<GameManager> ();
		inputManager = UnityEngine.GameObject.Find("InputManager").GetComponent<InputManager>();
		gui = UnityEngine.GameObject.Find("GUI").GetComponent<GUIScript>();
		// GUIScript raises OnRestartQuit to open the pause menu in its restart or quit form.
		gui.OnRestartQuit += RestartQuitMenu;

		// The screen points of GUI objects "2" and "5" become the fixed positions that every
		// simulated tap, hold and swipe uses; projecting them needs gui from the lookup above.
		tapLeftPosition = UnityEngine.GameObject.Find("GUI/2").transform.position;
		tapRightPosition = UnityEngine.GameObject.Find("GUI/5").transform.position;
		tapLeft = ToScreenPoint(tapLeftPosition);
		tapRight = ToScreenPoint(tapRightPosition);
		// as yields null when the found input is not an InputButton; Update and ProcessInput read
		// hold on these buttons directly.
		bLeft = InputCenter.instance.Find("TapLeft") as InputButton;
		bRight = InputCenter.instance.Find("TapRight") as InputButton;
		bUp = InputCenter.instance.Find("KeyboardUp") as InputButton;
		
		FocusController.instance.Push(this, true);
	}

	public override void FocusGained ()
	{
		base.FocusGained ();
	}

	public override void FocusLost ()
	{
		base.FocusLost ();
	}

	private void RestartQuitMenu()
	{
		IFocusable temp;
		// Disables the resume entry if it exists, starts the menu on index 1 and sets
		// disableResume, so the menu offers no way back into play.
		if (pauseMenuFocus.FindChild ("pause.MenuResume", out temp)) {
			temp.disabled = true;
		}
		pauseMenuFocus.RequestInitialIndex (1);
		pauseMenuFocus.disableResume = true;

		FocusController.instance.Push (pauseMenuFocus, false);
	}
	
	private void Stop(){
	}
	
	private void Update(){
		if(bLeft.hold){
			// Under slow motion, below timeScale 0.5, the delta is scaled back up, so the hold
			// counts in near real seconds; at 0.25 a 0.01 delta adds 0.04. Paused (timeScale 0)
			// the delta is 0 and is added as it is.
			if(UnityEngine.Time.timeScale > 0 && UnityEngine.Time.timeScale < 0.5f)
				timeHoldedLeft += UnityEngine.Time.deltaTime/UnityEngine.Time.timeScale;
			else
				timeHoldedLeft += UnityEngine.Time.deltaTime;
		}else{
			// Releasing resets the timer, so the hold must be unbroken.
			timeHoldedLeft = 0;
		}
		
		if(bRight.hold){
			if(UnityEngine.Time.timeScale > 0 && UnityEngine.Time.timeScale < 0.5f)
				timeHoldedRight += UnityEngine.Time.deltaTime/UnityEngine.Time.timeScale;
			else
				timeHoldedRight += UnityEngine.Time.deltaTime;
		}else{
			timeHoldedRight = 0;
		}
		
		// Both held longer than 0.5 s; e.g. at 0.02 s per frame the 26th frame reaches 0.52. Both
		// timers then reset, so keeping the buttons down fires again after another 0.5 s.
		if(timeHoldedLeft > holdTime && timeHoldedRight > holdTime){
			timeHoldedLeft = 0;
			timeHoldedRight = 0;
			GoToStallMode();
		}
	}
	
	private UnityEngine.Vector2 ToScreenPoint(UnityEngine.Vector3 input){
		// Projects through the GUI camera and drops the depth.
		UnityEngine.Vector3 temp = gui.GUICam.WorldToScreenPoint(input);
		return new UnityEngine.Vector2(temp.x, temp.y);
	}
	
	public void GoToStallMode(){
		// Fakes holds with finger 0 at the left point and finger 1 at the right, the same finger
		// numbers the taps use.
		inputManager.HandleHold(new Finger(0, new STouch(tapLeft)));
		inputManager.HandleHold(new Finger(1, new STouch(tapRight)));
	}
	
	private void PauseGame(){
		// Pauses only while the button is active and its sprite is shown, so pause input does
		// nothing while the button is hidden.
		if(pauseButton.active && !pauseButton.GetComponent<PackedSprite>().IsHidden())
		{
			gameManager.PauzeGame();
			FocusController.instance.Push(pauseMenuFocus, false);
		}
	}

	/// <summary>
	/// Does not call base.ProcessInput; every input code is handled here.
	/// </summary>
	public override void ProcessInput(InputEventCode code){

		// On the result and begin screens, select or cancel becomes a finger-0 tap at the right
		// point, and all other codes are dropped.
		if(gameManager.endResultsMode){
			if( code == InputEventCode.SELECT || code == InputEventCode.CANCEL )
				SimulateTap (0, tapRight);
			return;
		}else if(gameManager.beginScreenMode){
			if( code == InputEventCode.SELECT || code == InputEventCode.CANCEL )
				SimulateTap (0, tapRight);
			return;
		}
		
		// No return follows, so in gesture mode the switch below still runs, and CANCEL and PAUSE
		// fall to its default.
		if(code == InputEventCode.CANCEL || code == InputEventCode.PAUSE){
			PauseGame();
		}
		
		// Gesture mode turns directions into finger-0 swipes at the left point and returns, so the
		// taps and held-button combinations below do not run.
		if(gameManager.gestureMode){
			switch(code){
				case InputEventCode.UP: 		SimulateGesture(0, tapLeft, EDIRECTION.E_D_UP); break;
				case InputEventCode.DOWN: 		SimulateGesture(0, tapLeft, EDIRECTION.E_D_DOWN); break;
				case InputEventCode.LEFT: 		SimulateGesture(0, tapLeft, EDIRECTION.E_D_LEFT); break;
				case InputEventCode.RIGHT: 		SimulateGesture(0, tapLeft, EDIRECTION.E_D_RIGHT); break;
				default: break;
			}
			
			return;
		}
		
		if(code == InputEventCode.LEFT_TAP){
			SimulateTap(0, tapLeft);
		}
		
		if(code == InputEventCode.RIGHT_TAP){
			SimulateTap(1, tapRight);
		}
		
		if(bLeft.hold && code == InputEventCode.UP){
			SimulateGesture(0, tapLeft, EDIRECTION.E_D_UP);
		}
		
		// BUTTONS ONLY RIGHT HAND
		if(bRight.hold && code == InputEventCode.S_UP){
			SimulateGesture(1, tapRight, EDIRECTION.E_D_UP);
		}
		
		// Sends both swipes, left first.
		if(bUp.hold && code == InputEventCode.K_GO_HYPE){
			SimulateGesture(0, tapLeft, EDIRECTION.E_D_UP);
			SimulateGesture(1, tapRight, EDIRECTION.E_D_UP);
		}
	}
	
	private void SimulateGesture(int finger, UnityEngine.Vector2 position, EDIRECTION direction){
		Finger f = new Finger(finger, new STouch(position));
		// The swipe always runs from the point to 100 pixels above it, whatever the direction
		// argument.
		f.swipeInfo = new SwipeInfo(position, new UnityEngine.Vector2(position.x,position.y+100), direction);
		inputManager.HandleSwipe(f);
	}
	
	private void SimulateTap(int finger, UnityEngine.Vector2 position){
		inputManager.Tap(new Finger(finger, new STouch(position)));
	}
}
	
	#endregion
