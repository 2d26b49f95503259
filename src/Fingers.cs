using System;
using UnityEngine;

public class STouch 
{
	Touch	e;
	public int fingerId;

	public Vector2 position;

	public Vector2 deltaPosition = Vector2.zero;
	public float 	deltaTime;
	public int tapCount = 1;
	public TouchPhase phase;

	/// <summary>
	/// Builds a touch from a position only, such as a mouse point, with tapCount 1 and zero delta.
	/// </summary>
	public STouch(Vector2 pos)
	{
		this.position = pos;
	}
	
	/// <summary>
	/// Copies the fields of a Unity Touch, so stored touch info keeps its values after the frame
	/// ends.
	/// </summary>
	public STouch(Touch toClone)
	{
		this.fingerId = toClone.fingerId;
		this.deltaPosition = toClone.deltaPosition; 
		this.deltaTime = toClone.deltaTime; 
		this.phase = toClone.phase; 
		this.position = toClone.position; 
		this.tapCount = toClone.tapCount; 
	}
}

// Responsible for holding the information
// about a swipe event  
public class SwipeInfo {
	private Vector2 startP;
	private Vector2 endP;
	private EDIRECTION direction;
	
	public SwipeInfo(Vector2 swipeStart, Vector2 swipeEnd, EDIRECTION direction) {
		this.startP = swipeStart;
		this.endP = swipeEnd;
		this.direction = direction;
	}
	
	public Vector2 getSwipeStart() {
		return startP;
	}
	
	public Vector2 getSwipeEnd() {
		return endP;
	}
	
	public EDIRECTION getSwipeDirection() {
		return direction;
	}
}

/*
 * Represents a Finger that is on the screen and is the touch pointer
 * This manages lifetimes and swipes
 */

public class Finger {
	private int id;
	private STouch touchInfo;
	private Vector2 startPosition;
	
	private Vector2 lastPosition;
	private SwipeInfo			_swipeInfo;
	private float MIN_SLIDE_HORIZONTAL_X;
	private float MAX_SLIDE_HORIZONTAL_Y;
	private float MIN_SLIDE_VERTICAL_Y;
	private float MAX_SLIDE_VERTICAL_X;
	private float MIN_HOLD_TIME;
	
	private bool hasSwiped;
	private float holdTime;
	private bool holding;
	
	//' Event method signatures
	public delegate void SwipeEventHandler(object sender);
	public delegate void HoldEventHandler(object sender);
	//' Events
	public event SwipeEventHandler Swiped;
	public event HoldEventHandler Holding;
	
	public Finger (int id, STouch touchInfo)
	{
		this.touchInfo = touchInfo;
		this.id = id;

		// Initialise startposition
		this.startPosition = touchInfo.position;
		
		// Thresholds scale with the screen; on 1024x768 a horizontal swipe needs 256 px in x and
		// may drift at most about 154 px in y.
		MIN_SLIDE_HORIZONTAL_X = Screen.width * 0.25f;
		MAX_SLIDE_HORIZONTAL_Y = Screen.height * 0.2f;
					   
		MIN_SLIDE_VERTICAL_Y = Screen.height * 0.3f;
		MAX_SLIDE_VERTICAL_X = Screen.width * 0.2f;
		
		MIN_HOLD_TIME = 0.5f;
		
		//'Subscribe to events
		Swiped += new SwipeEventHandler (OnSwipe);
		Holding += new HoldEventHandler (OnHold);
	}
	
    //' SwipeInfo property which holds the information
    //' about what direction this finger just swiped (if it did)
    public SwipeInfo swipeInfo {
		get {
			return _swipeInfo;
		}
		set {
			_swipeInfo = value;
		}
	}
	
    //' Returns the finger id
	public int GetId ()
	{
		return this.id;
	}

    //' Implement this to do custom OnSwipe behaviour
	public virtual void OnSwipe (System.Object sender)
	{
	}
	
    //' Implement what happens when the finger is held down
    public virtual void OnHold (System.Object sender)
	{
	}
	
	/**
	 * Returns: The start position of this finger
	 */
	public Vector2 GetStartPosition(){
		return this.startPosition;
	}
	
	/**
	 * Returns: The touch information of this finger
	 */
	public STouch GetTouchInfo(){
		return touchInfo;
	}
	
	/** 
	 * Returns: The swipe information of this finger
	 */
	public SwipeInfo GetSwipeInfo(){
		return swipeInfo;
	}
	
	/**
	 * Update the information of this finger
	 */
	
	public void UpdateInfo(STouch touchInfo)
	{
		this.touchInfo = touchInfo;
		this.lastPosition = touchInfo.position;
		// Hold time builds up with each call, so UpdateInfo must run once a frame while the finger
		// is down.
		this.holdTime += Time.deltaTime;
			
			//' Calculate horizontal swipe
		if (!this.hasSwiped && !this.holding) {
			float startX = Mathf.Abs(this.startPosition.x);
			float lastX = Mathf.Abs(this.lastPosition.x);
			float startY = Mathf.Abs(this.startPosition.y);
			float lastY = Mathf.Abs(this.lastPosition.y);
			
			if ((Mathf.Abs((startX - lastX))) >= MIN_SLIDE_HORIZONTAL_X)
			{
				//' Check if the middle y position hasn't changed too much and horizontal swipe has completed
				if ((Mathf.Abs((startY - lastY))) <= MAX_SLIDE_HORIZONTAL_Y)
				{
					//' Check if the left position is right of the right position
					//' and create swipeInfo accordingly
					if (this.startPosition.x < this.lastPosition.x)
					{
						this.swipeInfo = new SwipeInfo (this.startPosition, this.lastPosition, EDIRECTION.E_D_RIGHT);
					} else {
						this.swipeInfo = new SwipeInfo (this.startPosition, this.lastPosition, EDIRECTION.E_D_LEFT);
					}
					this.hasSwiped = true;
					this.Swiped (this);
				}
			}
			
			//' Calculate vertical swipe
			if ((Mathf.Abs((startY - lastY))) >= MIN_SLIDE_VERTICAL_Y)
			{
				//' Check if the middle x position hasn't changed too much and vertical swipe has completed
				if ((Mathf.Abs((startX - lastX))) <= MAX_SLIDE_VERTICAL_X)
				{
					//' Check if the upper position is higher than the lower position
					//' and create swipeInfo accordingly
					if (this.startPosition.y < this.lastPosition.y)
					{
						this.swipeInfo = new SwipeInfo (this.startPosition, this.lastPosition, EDIRECTION.E_D_UP);
					}
					else
					{
						this.swipeInfo = new SwipeInfo (this.startPosition, this.lastPosition, EDIRECTION.E_D_DOWN);
					}
                    this.hasSwiped = true;
                    this.Swiped (this);
				}
			}
			
			//' Calculate holding
			if (this.holdTime > MIN_HOLD_TIME * Time.timeScale)
			{
                this.holding = true;
                this.Holding (this);
			}
		}
	}

	public override string ToString ()
	{
		string str = "Finger ID: " + touchInfo.fingerId + "\n";
		str += "Position : " + touchInfo.position + "\n";
		str += "Delta position : " + touchInfo.deltaPosition + "\n";
		str += "Delta time : " + touchInfo.deltaTime + "\n";
		str += "Start position: " + startPosition + "\n";
		str += "Last position: " + lastPosition + "\n";
		str += "Tap count : " + touchInfo.tapCount + "\n";
		str += "Phase : " + touchInfo.phase + "\n \n";
		return str;
	}
}
