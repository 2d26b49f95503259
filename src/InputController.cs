using UnityEngine;

public class TouchInformation 
{
	public Vector2 Position;
	public int TouchNumber;
	public bool used;
	
	public TouchInformation( int number, int x, int y)
	{
		Position.x = x;
		Position.y = y;
		TouchNumber = number;
		used = false;
	}
	
}

public class InputController : MonoBehaviour
{
	public bool UseIphoneInput = false;
	
	private bool TouchDown;
	private Vector3 LastTouchPosition;
	private bool PinchLatch;
	private bool TapLatch = false;
	
	private float PinchFirstDistance = 0;
	private float PinchDistance = 0;
	
	private float PinchFirstAngle = 0;
	private float PinchAngle = 0;

	Vector3 MousePinchFirst;

	void Awake()
	{
		TouchDown = false;
		PinchLatch = false;
		UseIphoneInput = false;
		
	#if UNITY_IPHONE	
		UseIphoneInput = true;
	#endif
	}
	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		#if UNITY_IPHONE
		if(UseIphoneInput == true)
			CheckTouch();
		#endif		
	}
	
	void CheckTouch()
	{
		int count = Input.touchCount;
		if(count > 0)
		{
			if ( count == 1)
			{
			
				if(PinchLatch == true)
				{
					PinchLast();
				}
				
				
				for(int i = 0; i < count; i++)
				{
					Touch touch = Input.GetTouch(i);
					if(touch.fingerId == 0)
					{		
						Vector3 pos = Vector3.zero;
						pos.x = touch.position.x;
						pos.y = touch.position.y;
						
						if(touch.tapCount == 2)
						{
							DoubleTouch(pos);
						}
							
						if(touch.phase == TouchPhase.Began && TapLatch == false)
						{
							TouchTap(touch.fingerId, pos);	
							TapLatch = true;
						}
						
						if(touch.phase == TouchPhase.Moved && TapLatch == true)
						{
							TouchHeld(touch.fingerId, pos);
						}
						
						if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
							if(TapLatch == true)
							{
								TouchRelease(touch.fingerId, pos);
								TapLatch = false;
							}
						}	
					}
				}		
			}
		
			if (count == 2)
			{
				TapLatch = false;
				Touch touch0 = Input.GetTouch(0);
				Touch touch1 = Input.GetTouch(1);
				
				Vector3 pos0;
				pos0.x = touch0.position.x;
				pos0.y = touch0.position.y;
				pos0.z = 0; //make sure its a vector2, ignore z
				
				Vector3 pos1;
				pos1.x = touch1.position.x;
				pos1.y = touch1.position.y;
				pos1.z = 0; //make sure its a vector2, ignore z
				
				if(PinchLatch == false)
				{
					PinchLatch = true;
					PinchFirst(pos0, touch0.fingerId, pos1, touch1.fingerId);
				}
				else
				{
					PinchUpdate(pos0, touch0.fingerId, pos1, touch1.fingerId);
				}
			}
		}
		else
		{
			TapLatch = false;
			
			if(PinchLatch == true)
			{
				PinchLast();
			}
		}
	}
	
	void CheckMouse()
	{
		Vector3 mousePos = Input.mousePosition;

		mousePos.x = Mathf.Clamp(mousePos.x, 0, Screen.width);
		mousePos.y = Mathf.Clamp(mousePos.y, 0, Screen.height);
		mousePos.z = 0;

		if(Input.GetMouseButtonUp(1))
		{
			DoubleTouch(mousePos);
		}

		if(Input.GetMouseButton(0))
		{
		}
		else
		{
			if(PinchLatch == true)
			{
				PinchLast();
			}
			
			if(TouchDown == true)
			{
				TouchDown = false;
				TouchRelease(0, mousePos);
			}
		}
		LastTouchPosition = mousePos;
	}
	
	void PinchFirst(Vector3 v0, int id0, Vector3 v1, int id1)
	{
		PinchFirstDistance = Vector3.Distance(v0, v1);
		PinchFirstAngle = GetAngle(v0, v1);
		Messenger<float>.Broadcast("PinchFirstDistance", 0);
		Messenger<float>.Broadcast("PinchFirstAngle", PinchFirstAngle);
	}
	void PinchUpdate(Vector3 v0, int id0, Vector3 v1, int id1)
	{
		float newDistance = Vector3.Distance(v0, v1);
		PinchDistance = newDistance - PinchFirstDistance;
		PinchFirstDistance = newDistance;
		
		float nextAngle = GetAngle(v0, v1);
		PinchAngle = CalculateDifferenceBetweenAngles(PinchFirstAngle, nextAngle);
		PinchFirstAngle = nextAngle;

		Messenger<float>.Broadcast("PinchDistance", PinchDistance);
		Messenger<float>.Broadcast("PinchAngle", PinchAngle);
	}
	void PinchLast()
	{
		PinchLatch = false;
		
		Messenger<float>.Broadcast("PinchLastDistance", 0);
		Messenger<float>.Broadcast("PinchLastAngle", 0);
	}
	
	float GetAngle(Vector3 P1, Vector3 P2)
	{
		
		float angle;
		Vector3 A = new Vector3(-1 , 0, 0);
		Vector3 B = P2 - P1;
		
		angle = Vector3.Angle(B, A);
		
		if (P1.y <= P2.y)
		{
			angle = 360 - angle;
		}
		return angle;
	}
	
	float CalculateDifferenceBetweenAngles (float a0, float a1)
	{
		
		float difference = a1 - a0;
		while(difference < -180)
		{
			difference += 360;
		}
		
		while(difference > 180)
		{
			difference -= 360;
		}
		
		return difference;
	}
	
	void TouchTap(int num, Vector3 pos)
	{
		TouchInformation ti = new TouchInformation(num, (int)pos.x, (int)pos.y);
		Messenger<TouchInformation>.Broadcast("TouchTap", ti);
	}
	
	void DoubleTouch(Vector3 pos)
	{
		TouchInformation ti = new TouchInformation(-1, (int)pos.x, (int)pos.y);
		Messenger<TouchInformation>.Broadcast("DoubleTouch", ti);
	}
	
	void TouchRelease(int num, Vector3 pos)
	{
		TouchInformation ti = new TouchInformation(num, (int)pos.x, (int)pos.y);
		Messenger<TouchInformation>.Broadcast("TouchRelease", ti);
	}
	
	void TouchHeld(int num, Vector3 pos)
	{
		TouchInformation ti = new TouchInformation(num, (int)pos.x, (int)pos.y);
		Messenger<TouchInformation>.Broadcast("TouchHeld", ti);
	}
}
