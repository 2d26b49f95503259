using UnityEngine;

public class FPS : MonoBehaviour {
	
	public float updateInterval = 0.5f;
	
	private float accum	= 0.0f;	// FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft= 0.0f; // Left time for current interval
	
	void Start()
	{
		// Without a GUIText this component disables itself, so Update never runs.
		if(guiText == false)
		{
			enabled = false;
			return;
		}		
		
		timeleft = updateInterval;  	

	}
	
	void Update()
	{
		gameObject.guiText.pixelOffset = new Vector2(-Screen.width/2 , Screen.height/2);
		timeleft -= Time.deltaTime;
		// timeScale/deltaTime is summed per frame and divided by frames at the end of the
		// interval. At 60 frames over 0.5 s with timeScale 1, the result is 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			guiText.text = format;
			// Red below 10, yellow from 10 up to 30, green from 30.
			if(fps < 10)
				guiText.material.color = Color.red;
			else 
				if(fps < 30)
					guiText.material.color = Color.yellow;
			else
				guiText.material.color = Color.green;
					
			// A new interval restarts the counters. Any overshoot past zero is dropped, not
			// carried over.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}		
		
		
	}
}
