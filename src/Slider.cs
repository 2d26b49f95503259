using UnityEngine;

/// <summary>
/// A knob dragged along a track by touch; Percent is where it stands, 0 at MinX and 1 at MaxX
/// (the knob's local x).
/// </summary>
public class Slider : MonoBehaviour
{
	public Transform Knob;
	public float MinX = -100;
	public float MaxX = 100;
	
	int Finger = -1;
	
	public float Percent
	{
		get { return Mathf.Clamp01((Knob.localPosition.x - MinX) / (MaxX - MinX)); }
	}
	
	void Start ()
	{
		// Opens on the saved quality, in the middle of its quarter of the track (OptionsSliderQuality reads the knob every frame).
		Knob.localPosition = new Vector3(MinX + (MaxX - MinX) * ((int)Interface.Quality + 0.5f) / 4f, Knob.localPosition.y, Knob.localPosition.z);
		Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
		Messenger<TouchInformation>.AddListener("TouchHeld", TouchHeld);
		Messenger<TouchInformation>.AddListener("TouchRelease", TouchRelease);
	}
	
	void OnDisable ()
	{
		Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
		Messenger<TouchInformation>.RemoveListener("TouchHeld", TouchHeld);
		Messenger<TouchInformation>.RemoveListener("TouchRelease", TouchRelease);
	}
	
	void TouchTap (TouchInformation TI)
	{
		Ray ray = FrontendController.instance.GuiCamera.ScreenPointToRay(TI.Position);
		RaycastHit hit;
		if(Physics.SphereCast(ray, 0.1f, out hit, 200f) && hit.transform.IsChildOf(transform))
		{
			Finger = TI.TouchNumber;
			Move(ray);
		}
	}
	
	void TouchHeld (TouchInformation TI)
	{
		if(Finger == TI.TouchNumber)
			Move(FrontendController.instance.GuiCamera.ScreenPointToRay(TI.Position));
	}
	
	void TouchRelease (TouchInformation TI)
	{
		if(Finger == TI.TouchNumber)
			Finger = -1;
	}
	
	void Move (Ray ray)
	{
		Vector3 p = Knob.localPosition;
		p.x = Mathf.Clamp(transform.InverseTransformPoint(ray.origin).x, MinX, MaxX);
		Knob.localPosition = p;
	}
}
