/*
 * Slides the audio options Handle to the origin on start; Close slides it 500 units right and
 * destroys the object two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OptionsSlider : MonoBehaviour {
	public GameObject Handle;
	
	GuiController GC;
	FrontendController FE;
	// Use this for initialization
	void Start () {
		GameObject goGuiController = GameObject.FindWithTag("GuiController");
		GC = (GuiController) goGuiController.GetComponent (typeof(GuiController));
		FE = FrontendController.instance;
		FlurryBinding.logEvent("Entered Audio options", false);
		iTween.MoveTo(Handle,Vector3.zero,1);
	}
	
	void Close() {
		iTween.MoveTo(Handle,new Vector3(500,0,0),1);
		StartCoroutine("WaitAndFade");
	}
	
	IEnumerator WaitAndFade() {
		// Waiting two seconds lets the one-second slide finish before destruction.
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
	
	void OnDisable() {
	}
}
