/*
 * Runs the interactive tutorial. The player taps one of two buttons, watches a scripted timing
 * demo, then taps that same button again. Start places this object, builds the translated prefab
 * and hides its four caption groups. A coroutine then shows the first caption and enables tapping.
 * Tap tells the two taps apart with numTap and awaitingTap. The demo is chained through Invoke and
 * an iTween callback until TutorialReachedTap enables tapping again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WalkThroughTutorial : WalkThrough 
{
	private GameObject TapHere;
	private GameObject NotYet;
	private GameObject TooEarly;
	private GameObject TapNow;
	private GameObject pkWalkthrough;
	private GameObject pkLeft;
	private GameObject pkRight;
	
	public Transform PKWalkthroughTutorial;
	
    public WalkThroughTutorial()
	{
	}
	
	IEnumerator DoWalkThroughTutorial()
	{
		// Shows TapHere after 2 s, then opens tapping. The pkWalkthrough activated here is
		// deactivated in EndWalkThrough.
		yield return new WaitForSeconds( 2 );
		
		HidePackedChildren(TapHere, false);
		
		guiScript.ShowButtons();
		awaitingTap = true;
		
		TutorialFocus.pkWalkthrough.SetActiveRecursively(true);
	}
	
	private void Awake()
	{
		// Tap deactivates the highlight on the unselected side. TutorialReachedTap reads which one
		// is still active.
		pkLeft = TutorialFocus.pkLeft;
		pkRight = TutorialFocus.pkRight;
	}	

	private void Start()
	{
		Init(); 
		
		GameObject tutorial = (GameObject)Instantiate( LanguageManager.instance.GetTranslatedResource("Tutorial") );
		tutorial.name = "Tutorial";
		// Position and a 0.007 scale are set here before parenting, so the prefab, kept at local
		// scale 1, ends up 0.007 in world size.
		transform.position = new Vector3( 0.58f, 2.73f, 12.65747f );
		transform.localScale = new Vector3( 0.007f, 0.007f, 0.007f );
		tutorial.transform.parent = transform;
		tutorial.transform.localPosition = Vector3.zero;
		tutorial.transform.localRotation = new Quaternion(0,0,0,0);
		tutorial.transform.localScale = new Vector3(1,1,1);
		
		
		// These paths rely on the prefab instance being named Tutorial above.
		TapHere = transform.FindChild("Tutorial/TapHere").gameObject;
		NotYet = transform.FindChild("Tutorial/NotYet").gameObject;
		TooEarly = transform.FindChild("Tutorial/TooEarly").gameObject;
		TapNow = transform.FindChild("Tutorial/TapNow").gameObject;
		
		
		HidePackedChildren(TapNow, true);
		HidePackedChildren(TapHere, true);
		HidePackedChildren(NotYet, true);
		HidePackedChildren(TooEarly, true);
		
		StartCoroutine( "DoWalkThroughTutorial" );
	}
	
	public override void Tap(Finger f)
	{
		// if we are tapping for the tutorial
		if (awaitingTap)
		{			
			// we are briefly awaiting for our finger to elect a button to press
			Ray ray = guiScript.GUICam.ScreenPointToRay(f.GetTouchInfo().position);
			RaycastHit hit; 
			
			// we have found the tappable area we are looking for
			if (Physics.Raycast(ray, out hit)) 
			{	
				// we tap the last button because that's much easier for tutorial
				if (hit.collider.gameObject.name == "2" || hit.collider.gameObject.name == "5") 
				{
					// numTap rises after either branch, so it is 1 once the demo starts. A later
					// hit on 2 or 5 only ends the walk-through if it is selectedButton.
					if (numTap == 0)
					{                            
						awaitingTap = false;  // we stop awaiting a tap, because now we do a thing
						selectedButton = hit.collider.gameObject;  // store the button we want to exclusively select
						HidePackedChildren(TapHere, true);
						HidePackedChildren(NotYet, false);
						
						// relocate and hide unused buttons according to selection
						GameObject indicator = NotYet.transform.FindChild("Indicator").gameObject;
						// For button 2 each indicator child's local x is negated and the arrow
						// turned to yaw 180. Button 5 keeps the prefab layout.
						if (hit.collider.gameObject.name == "2")
						{
							foreach(Transform child in indicator.transform)
							{
								Vector3 v = child.transform.localPosition; 
								v.x =-v.x;
								child.transform.localPosition = v;
							}
							
                            Vector3 q = indicator.transform.FindChild("Arrow").transform.eulerAngles; 
                            q.y = 180;
                            indicator.transform.FindChild("Arrow").transform.eulerAngles = q; 
							guiScript.transform.FindChild("5").GetComponent<PackedSprite>().Hide(true);
							pkRight.active = false;
						}
						else
						{
							guiScript.transform.FindChild("2").GetComponent<PackedSprite>().Hide(true);      
							pkLeft.active = false;						
						}

						// The indicator and the cross both move to the tapped button's x, keeping
						// their y and z. The tween then drops the indicator straight onto the
						// cross.
						float x = hit.collider.transform.position.x;
						Vector3 pos = indicator.transform.position;
						pos.x = x;
						indicator.transform.position = pos;
						pos = NotYet.transform.FindChild("Cross").transform.position;
						pos.x = x;
						NotYet.transform.FindChild("Cross").transform.position = pos;
						Hashtable Args = new Hashtable();
						Args.Add("position", NotYet.transform.FindChild("Cross").transform.position);
						Args.Add("time", 2.5f);
						Args.Add("easetype", iTween.EaseType.easeOutBounce);
						Args.Add("delay", 1);
						iTween.MoveTo( indicator, Args);
						
						
						// Fires at 3 s, while that tween (1 s delay plus 2.5 s) runs until 3.5 s.
						Invoke("TutorialReachedTooEarly", 3);     // tutorial timing magic!
					}
					else if (numTap >= 1 && hit.collider.gameObject == selectedButton)
					{ 
						EndWalkThrough();
					}
					numTap++;
				}
			}
		}
	}
	
	/// <summary>
	/// Swaps the indicator text for the TooEarly caption, parented under the indicator so it rides
	/// the next tween. That tween lifts the indicator to 0.04 above the cross over 2 s.
	/// </summary>
	private void TutorialReachedTooEarly()
	{
		NotYet.transform.FindChild("Cross").GetComponent<PackedSprite>().Hide(true);
		NotYet.transform.FindChild("Indicator").FindChild("Text").GetComponent<PackedSprite>().Hide(true);
		HidePackedChildren(TooEarly, false);	
		TooEarly.transform.position = NotYet.transform.FindChild("Indicator").FindChild("Text").transform.position;	
		TooEarly.transform.parent = NotYet.transform.FindChild("Indicator");
		
		Hashtable Args = new Hashtable();
		Vector3	pos = NotYet.transform.FindChild("Cross").transform.position;
		pos.y += 0.04f;
		Args.Add("position", pos);
		Args.Add("time", 2f);
			// The tween runs on the indicator, so the callback is aimed at this object, where
			// TutorialReachedTap lives.
			Args.Add("oncomplete", "TutorialReachedTap");
			Args.Add("oncompletetarget", gameObject);
		Args.Add("easetype", iTween.EaseType.easeOutBounce);
		iTween.MoveTo( NotYet.transform.FindChild("Indicator").gameObject, Args);
		
		// Hides the caption at 1.5 s, before the 2 s tween completes.
		Invoke( "TutorialHideTooEarly", 1.5f );
	}
	
	private void TutorialHideTooEarly()
	{
		HidePackedChildren(TooEarly, true);
		NotYet.transform.FindChild("Indicator").FindChild("Arrow").gameObject.SetActiveRecursively(false);
		
	}
	
	private void TutorialReachedTap()
	{
		foreach( Transform child in NotYet.transform.FindChild("Indicator"))
		{
			child.gameObject.SetActiveRecursively(false);
		}
		
		if (pkLeft.active)
		{
			pkLeft.renderer.material.color = Color.red;
		}
		else
		{
			pkRight.renderer.material.color = Color.red;
		}

		selectedButton.GetComponent<TapButton>().GlowColor(Color.red);
		selectedButton.GetComponent<TapButton>().ShowGlow(true);
		
		HidePackedChildren(TapNow, false);	
		Vector3	tapNowPos = selectedButton.transform.position;
		tapNowPos.y += 0.2030239f;
		// TapNow goes 0.2030239 above the button, shifted by 0.6. For a button at x = 1.0, x
		// becomes 0.4 for button 2 and 1.6 for button 5, with text and arrow mirrored for button
		// 2.
		if (selectedButton.name == "2")
		{
			tapNowPos.x += -0.6f;
			
			Vector3 v = TapNow.transform.FindChild("Text").localPosition; 
			v.x =-v.x;
			TapNow.transform.FindChild("Text").localPosition = v;
			
			TapNow.transform.FindChild("Arrow").Rotate(Vector3.up, 180);
		}
		else
		{
			tapNowPos.x -= -0.6f;
		}
		TapNow.transform.position = tapNowPos;	
		
		// Re-opens tapping, so the next hit on selectedButton reaches EndWalkThrough.
		awaitingTap = true;
	}
	
	protected override void EndWalkThrough()
	{
		base.EndWalkThrough();
		
		// Undoes the coroutine's activation. The base call has already destroyed this object, so
		// only outside state is touched here.
		TutorialFocus.pkWalkthrough.SetActiveRecursively(false);
		
		Destroy(pkWalkthrough);
	}
}
