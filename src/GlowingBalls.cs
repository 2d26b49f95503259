using UnityEngine;

public class GlowingBalls : MonoBehaviour 
{
	private Quaternion fixedR;
	
	void Awake()
    {
        // Captures the starting rotation so FixedUpdate can undo any physics spin each step.
        fixedR = transform.rotation;
    }
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		transform.rotation = fixedR;
	}
}
