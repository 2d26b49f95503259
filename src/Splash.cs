/*
 * Runs a splash overlay. Start hides its four sprites and, one second later, starts the GUI
 * countdown and sets the game to idle. Show slides the text in and unhides the sprites. Tap slides
 * the text back out, and when iTween finishes it calls CompletedSlide, which hides everything and
 * also starts the countdown. While the game is playing, Update spins the ball circle and
 * TapContinueBlink keeps fading the prompt in and out.
 */
using UnityEngine;
using System.Collections;


public class Splash : MonoBehaviour {
	GameManager gameManager;
	public PackedSprite background;
	public PackedSprite text;
	public PackedSprite ballCircle;
	public PackedSprite tapContinue;
	GUIScript guiScript;
	Vector3 topPos;
	Vector3 visiblePos;
	
	void Show() {
		visiblePos = text.transform.position;
		// The off-screen position is 5 units left of the resting place; it is stored so Tap can
		// slide back to it, and it stays at the zero vector until Show runs.
		topPos = new Vector3(text.transform.position.x-5,text.transform.position.y,text.transform.position.z);
		text.transform.position = topPos;
		
		Hashtable ht = new Hashtable();
		ht.Add("position",visiblePos);
		ht.Add("time",0.7f);
		ht.Add("easeType",iTween.EaseType.spring);
		iTween.MoveTo(text.gameObject,ht);
		text.Hide(false);
		background.Hide(false);
		ballCircle.Hide(false);
		tapContinue.Hide(false);
		TapContinueBlink(false);
		
	}
	
	
	// Use this for initialization
	void Start () {
			gameManager = GameObject.Find("GameManager").GetComponent<GameManager>(); 
			guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();
		  background.Hide(true);
			text.Hide(true);
			ballCircle.Hide(true);
			tapContinue.Hide(true);
			StartCoroutine("DelayedStart");
		
	}
	
	IEnumerator DelayedStart() {
		yield return new WaitForSeconds(1);
		guiScript.StartCountdown();
		gameManager.currentState = ESTATE.E_S_IDLE;
	}
	
	
	
	public void Tap() {

		Hashtable ht = new Hashtable();
		ht.Add("position",topPos);
		ht.Add("time",0.7f);
		ht.Add("easeType",iTween.EaseType.easeInBack);
		// iTween calls CompletedSlide on this object by name when the move ends, so that method
		// must stay public with the same name.
		ht.Add("oncomplete","CompletedSlide");
		ht.Add("oncompletetarget", this.gameObject);	
		iTween.MoveTo(text.gameObject,ht);
	}
	
	public void CompletedSlide() {
		background.Hide(true);
		text.Hide(true);
		ballCircle.Hide(true);
		tapContinue.Hide(true);
		guiScript.StartCountdown();
		gameManager.currentState = ESTATE.E_S_IDLE;
		
	}
	
	public void Update() {
	
		if (gameManager.currentState == ESTATE.E_S_PLAYING) {
			const float rotationSpeed = 90f;
       	Vector3 circleAngles = ballCircle.transform.rotation.eulerAngles;
       	// At 90 degrees per second, a 0.02 s frame turns the circle by 1.8 degrees, clockwise as z
       	// decreases.
       	circleAngles.z -= rotationSpeed * Time.deltaTime;
		if(circleAngles.z > 360){
       		circleAngles.x -= 360;
		}else if(circleAngles.z < 360){
       		circleAngles.z += 360;
		}
        ballCircle.transform.eulerAngles = circleAngles;
       }
	}
	
	/// <summary>
	/// Each call sets the start alpha, fades to the other value over one second, then calls itself
	/// with the flag flipped. For example, false starts at 1.0 and fades to 0.2, then true starts
	/// at 0.2 and fades to 1.0. The loop stops on the first call made outside the playing state.
	/// </summary>
	public void TapContinueBlink(bool appear) {
		if (gameManager.currentState == ESTATE.E_S_PLAYING) {
	        Color c = tapContinue.gameObject.renderer.sharedMaterial.GetColor("_Color");
			if (appear) {
				c.a = 0.2f;
			}
			else {
				c.a = 1.0f;	
			}
			tapContinue.gameObject.renderer.material.SetColor("_Color", c);
			float alpha;
			if (appear) {
		       alpha = 1.0f;
			}
			else {
			    alpha = 0.2f;	
			}
	        Hashtable ht = new Hashtable();  
	        ht.Add("alpha", alpha);
	        ht.Add("time", 1);
	        ht.Add("oncomplete", "TapContinueBlink");
	        ht.Add("oncompletetarget", this.gameObject);
	        ht.Add("oncompleteparams", !appear);
	        iTween.FadeTo(tapContinue.gameObject, ht);
		}
	}
}
