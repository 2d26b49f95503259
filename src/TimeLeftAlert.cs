/*
 * Shows "twenty" or "ten" time-left sprites while the game is playing. FixedUpdate checks the beat
 * manager's remaining time against 21 and 11 seconds and triggers each alert once. It calls them
 * on the TimeLeftAlert found on "TimeLeftNotify". An alert fades its sprite in and spins it. After
 * the given delay (2 seconds by default) it fades out over half a second, and then both sprites
 * are hidden.
 */
using UnityEngine;

public class TimeLeftAlert : MonoBehaviour {
	public PackedSprite twenty;
	public PackedSprite ten;
	
	private BeatManager beatManager ;
	
	bool shownTen;
	bool shownTwenty;
	private GameManager gameManager;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		HideImgs();
		shownTen = false;
		shownTwenty = false;
	}
	
	public void ShowAlert(bool twentySeconds) {
		ShowAlert(twentySeconds, 2);
	}
	
	public void ShowAlert(bool twentySeconds, int seconds) {
		PackedSprite sprite;
		if (twentySeconds) {
			sprite = twenty;	
		}
		else {
			sprite = ten;	
		}
		// The alpha is zeroed on the material before the fade so the sprite starts invisible
		// instead of briefly showing at full opacity.
		Color c = sprite.gameObject.renderer.sharedMaterial.GetColor("_Color");
		c.a = 0;
		sprite.Hide(false);
		sprite.gameObject.renderer.material.SetColor("_Color", c);
		iTween.FadeTo(sprite.gameObject, 1f, 0.5f);
		sprite.PlayAnim("Spin");
		Invoke("HideAlert", seconds);
	}
	
	void HideAlert() {
		PackedSprite sprite;
		// Fades "ten" when it is visible and "twenty" otherwise; HideImgs then hides both sprites
		// regardless.
		if (ten.IsHidden()) {
			sprite = twenty;
		}
		else {
			sprite = ten;	
		}
		Color c = sprite.gameObject.renderer.sharedMaterial.GetColor("_Color");
		c.a = 1;
		sprite.gameObject.renderer.material.SetColor("_Color", c);
		iTween.FadeTo(sprite.gameObject, 0f, 0.5f);
		Invoke("HideImgs", 0.5f);
	}
	
	void HideImgs() {
		twenty.Hide(true);	
		ten.Hide(true);
	}
	
	
	void FixedUpdate() {
		if (gameManager.currentState == ESTATE.E_S_PLAYING) {
			// The thresholds are one second above 10 and 20, and the shown flags keep each alert
			// from repeating on later fixed updates.
			if (beatManager.GetTimeLeft() <= 11f && !shownTen) {
				shownTen = true;
				GameObject.Find ("TimeLeftNotify").GetComponent<TimeLeftAlert>().ShowAlert(false);	
			}
			if (beatManager.GetTimeLeft() <= 21f && !shownTwenty) {
				shownTwenty = true;
				GameObject.Find ("TimeLeftNotify").GetComponent<TimeLeftAlert>().ShowAlert(true);	
			}
		}
	}
}
