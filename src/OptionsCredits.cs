/*
 * Scrolling credits sub-screen. Start loads the translated credits text and places the handle at
 * StartY. Update moves the handle from StartY toward EndY as T grows by 0.01 per second, so a full
 * scroll takes 100 seconds. Close slides it to x 1000 and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

public class OptionsCredits : MonoBehaviour
{
	public float StartY;
	public float EndY;
	public float CurrentY;
	public float T;
	public GameObject Handle;
	public TextAsset Credits;
	public TextMesh Text;
	
	GuiController GC;
	FrontendController FE;

	void Start ()
	{
		FlurryBinding.logEvent("Entered Credits view", false);
		
		GameObject go = GameObject.FindWithTag("GuiController");
		GC = (GuiController)go.GetComponent(typeof(GuiController));
		FE = FrontendController.instance;
		
		this.Handle.transform.position = new Vector3(0, this.StartY, 0);
		Credits = LanguageManager.instance.GetTranslatedText("Credits");
		
		this.Text.text = Credits.text;
		
		T = 0;
		CurrentY = StartY;
	}
	
	void Update ()
	{
		// Lerp clamps T at 1, so the handle rests at EndY. The achievement is granted every frame
		// once CurrentY reaches 4800.
		if(CurrentY >= 4800)
			GameCenterInterface.instance.GainAchievement("credits.peldavex", 100);
		
		CurrentY = Mathf.Lerp(StartY, EndY, T);
		T += Time.deltaTime * 0.01f;
		
		this.Handle.transform.position = new Vector3(0, CurrentY, 0);
	}
	
	void Close()
	{
		// Update would put the handle back every frame and undo the slide.
		enabled = false;
		iTween.MoveTo(Handle,new Vector3(1000,CurrentY,0),2.1f);
		
		StartCoroutine("WaitAndFade");
	}
	
	IEnumerator WaitAndFade()
	{
		yield return new WaitForSeconds(2f);

		Destroy(this.gameObject);
	}
	
	void OnDisable ()
	{
		
	}
}
