using UnityEngine;

public class ResolutionAdjust : MonoBehaviour {
	private Transform thisTransform;
	public Vector3 iPadOffset = Vector3.zero;
	//these bools control what attributes of the gameobject we'll modify;
	//we don't want to change everything if it's not needed
	public bool KeepAspect;
	public bool ScaleGuiTexture;
	public bool iPadScaleYSquish;
	public bool iPadMode;
	public bool AdjustPosition;
	public bool AdjustLocalPosition;
	public bool AdjustScale;
	public bool AdjustSpriteSize;
	public bool ignoreLocalX;
	public bool ignoreLocalY;
	
	public float ipadyratio = 1f;
		
	void Awake () {
		thisTransform = base.gameObject.transform;
		/*our default scale is designed to work @ 480 width supplied
	 	* it's better that the given value is 480 as this is our default
		*/
		
		float scale = Screen.width / 480.0f;
		
		float yscale = Screen.height / 320.0f;
		
		float max = scale;
		if (yscale < max) {
			max = yscale;
		}
		
		// Uses the smaller factor on both axes so the element fits in both dimensions. For
		// 1024x768 both become 2.133.
		if (KeepAspect) {
			scale = max;
			yscale = max;
		}
		
		if (ScaleGuiTexture) {
			GUITexture theGUITexture = (GUITexture)base.gameObject.GetComponent(typeof(GUITexture));
			Rect r = theGUITexture.pixelInset;
			r.x *= Interface.XRatio;
			r.y *= Interface.YRatio;
			r.width *= Interface.XRatio;
			r.height *= Interface.YRatio;
			theGUITexture.pixelInset = r;
		}
		if (AdjustPosition) {
			Vector3 pos = thisTransform.position;
			pos.x *= scale;
			pos.y *= yscale;
			thisTransform.position = pos;
		}
		if (AdjustLocalPosition) {
			Vector3 pos = thisTransform.localPosition;
			if (!ignoreLocalX) {
				pos.x *= scale;
			}
			if (!ignoreLocalY) {
				pos.y *= yscale;
			}
			thisTransform.localPosition = pos;
		}
		if (AdjustScale) {
			Vector3 newScale = thisTransform.localScale;
			newScale.x *= scale;
			newScale.y *= yscale;
			thisTransform.localScale = newScale;
		}
	}
	
	/// <summary>
	/// Each call multiplies the current position and scale again, so repeated calls compound the
	/// scaling.
	/// </summary>
	public void Refresh() {
		Awake();
	}
	
	void Update () {
	}
}
