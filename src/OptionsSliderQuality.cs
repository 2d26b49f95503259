/*
 * Shows the quality options panel and, every frame, maps the slider's Percent to one of four
 * quality levels, setting the label, Interface.Quality and the saved "Quality" preference. The
 * Handle slides in on start; Close slides it out and destroys the object after two seconds.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class OptionsSliderQuality : MonoBehaviour {
	public GameObject 	Handle;
	public TextMesh		Label;
	public Slider		QSlider;
	
	GuiController GC;
	FrontendController FE;
	
	// Use this for initialization
	void Start () {
		FlurryBinding.logEvent("Entered Quality options", false);
		GameObject goGuiController = GameObject.FindWithTag("GuiController");
		GC = (GuiController) goGuiController.GetComponent (typeof(GuiController));
		FE = FrontendController.instance;
		iTween.MoveTo(Handle,Vector3.zero,1);
	}
	
	void Close() {
		iTween.MoveTo(Handle,new Vector3(500,0,0),1);
		StartCoroutine("WaitAndFade");
	}
	
	IEnumerator WaitAndFade() {
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		Label.text = "Quality: ";
		// The four ranges split Percent into quarters with inclusive lower bounds; e.g. 0.5 and
		// 0.74 give High, 0.75 gives VeryHigh.
		if (QSlider.Percent < 0.25f) {
			Interface.Quality = Interface._Quality.Low;
			Label.text += "low";
		}
		if (QSlider.Percent >= 0.25f && QSlider.Percent < 0.5f) {
			Interface.Quality = Interface._Quality.Medium;
			Label.text += "medium";
		}
		if (QSlider.Percent >= 0.5f && QSlider.Percent < 0.75f) {
			Interface.Quality = Interface._Quality.High;
			Label.text += "high";
		}
		if (QSlider.Percent >= 0.75f) {
			Interface.Quality = Interface._Quality.VeryHigh;
			Label.text += "extreme";
		}
		// The preference is written on every frame, not only when the level changes.
		Preferences.SetInt("Quality",((int) Interface.Quality));
	}
}
