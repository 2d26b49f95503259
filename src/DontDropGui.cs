/*
 * Shows the three remaining balls in the don't-drop-the-ball mode, and deactivates itself in every
 * other mode. Start clones hidden "on" and "off" child sprites into three full and three empty
 * ball sprites at the same slots. UpdateGui swaps full for empty from the right as drops grow. At
 * two drops it starts an endless fade loop in which FlashOut and FlashIn call each other through
 * iTween oncomplete callbacks. Reset restores all three balls and ends that loop.
 */
using UnityEngine;
using System.Collections;

public class DontDropGui : MonoBehaviour {

	public PackedSprite[] balls = new PackedSprite[3];
	public PackedSprite[] emptyBalls = new PackedSprite[3];
	PackedSprite on,off;
	
	GameManager gameManager;
	ScoreManager scoreManager;
	
	bool flashing = false;
	
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		if(gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL){
			scoreManager = GameObject.Find ("ScoreManager").GetComponent<ScoreManager>();
			on = transform.FindChild("on").GetComponent<PackedSprite>();
			off = transform.FindChild("off").GetComponent<PackedSprite>();
			on.Hide(true);
			off.Hide(true);
			// The x offset grows by 0.5 per slot, giving local x positions 0, 0.5 and 1.0.
			float i = 0;
			
			for(int j = 0; j < 3; j++){
				balls[j] = (PackedSprite)Instantiate(on);
				balls[j].transform.parent = transform;
				balls[j].transform.localPosition = new Vector3(i,0,0);
				balls[j].Hide(false);
				
				emptyBalls[j] = (PackedSprite)Instantiate(off);
				emptyBalls[j].transform.parent = transform;
				emptyBalls[j].transform.localPosition = new Vector3(i,0,0);
				i += 0.5f;
				emptyBalls[j].Hide(true);
			}
		}else{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateGui(int numDrops){
		// Empties slots from the right end. With numDrops 1 only slot 2 changes; with 2, slots 2
		// and 1 change; with 3, all three change.
		for(int i = 2; i > 2-numDrops; i--){
			balls[i].Hide (true);
			emptyBalls[i].Hide(false);
		}
		// The flashing flag keeps a second call at two drops from starting a second fade loop.
		if(numDrops == 2 && !flashing){
			flashing = true;
			FlashOut();
		}
	}
	
	public void Reset(){
		float i = 0;
		for(int j = 0; j < 3; j++){
			balls[j].transform.parent = transform;
			balls[j].transform.localPosition = new Vector3(i,0,0);
			balls[j].Hide(false);
				
			emptyBalls[j].transform.parent = transform;
			emptyBalls[j].transform.localPosition = new Vector3(i,0,0);
			i += 0.5f;
			emptyBalls[j].Hide(true);
		}
		// FlashIn runs while flashing is still true, so visible balls fade back to full alpha.
		// Clearing the flag afterwards makes the next FlashOut callback do nothing, which ends the
		// loop.
		FlashIn();
		flashing = false;
	}
	
	void FlashOut(){
		if(flashing)
			foreach(var ball in balls){
				if(!ball.IsHidden()){
					Hashtable ht = new Hashtable();
					// Alpha is set on the renderer's own material before the fade starts, so every
					// fade begins from a known value.
					Color c = ball.gameObject.renderer.sharedMaterial.GetColor("_Color");
					c.a = 1;
					ball.gameObject.renderer.material.SetColor("_Color",c);
					ht.Add ("alpha", 0);
					ht.Add ("time", 0.35f);
					ht.Add("oncomplete", "FlashIn");
					ht.Add ("oncompletetarget", gameObject);
					iTween.FadeTo(ball.gameObject, ht);
				}
			}
	}
	
	public void FlashIn(){
		foreach(var ball in balls){
			if(!ball.IsHidden()){
				Hashtable ht = new Hashtable();
				Color c = ball.gameObject.renderer.sharedMaterial.GetColor("_Color");
				c.a = 0;
				ball.gameObject.renderer.material.SetColor("_Color",c);
				ht.Add ("alpha", 1);
				ht.Add ("time", 0.35f);
				ht.Add("oncomplete", "FlashOut");
				ht.Add ("oncompletetarget", gameObject);
				iTween.FadeTo(ball.gameObject, ht);
			}
		}
	}
}
