/*
 * Keeps a hype level between 0 and 100 and fires the hype effects when the level first reaches the
 * top.
 */
using UnityEngine;

public class HypeManager : MonoBehaviour {
	public float hypeLevel = 100;
	private PackedSprite sprite1;
	private PackedSprite sprite2;
	
	
	private SoundEffectManager soundEffectManager;
	private GUIScript guiScript;
	// Use this for initialization
	void Start () {
		soundEffectManager = GameObject.Find("SoundEffectManager").GetComponent<SoundEffectManager>();
		guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public float getHypeLevel() {
		return hypeLevel;
	}
	
	private void updateSprite() {
	}
	
	/// <summary>
	/// Ignored unless the result stays above 0. Going from below 100 to 100 or more switches the
	/// slider, plays a sound and makes visible buttons glow. Example: 90 plus 15 triggers this and
	/// is clamped to 100, while 90 minus 95 leaves 90 unchanged.
	/// </summary>
	public void adjustHypeLevel(float adjust) {
		if ((hypeLevel + adjust) > 0) {
			if (hypeLevel < 100 && (hypeLevel + adjust) >= 100) {
				
				guiScript.SwitchSliderImage(ESLIDEREFFECTS.E_SFX_HYPE, false);
				
				soundEffectManager.Play("hype_on");
		
				if (!guiScript.IsHidden()) {
					guiScript.GlowButtons(true);
				}
			}
			
			hypeLevel += adjust;
			if (hypeLevel > 100) {
				hypeLevel = 100;
			}
			
			updateSprite();
		}
	}
	
	public void decreaseHype(float amount) {
		hypeLevel -= amount;
		
		if (hypeLevel < 0) {
			hypeLevel = 0;
		}
		
		updateSprite();
	}
	
	public void ResetHype() {
		hypeLevel = 0;
		
		guiScript.GlowButtons(false);
		
		updateSprite();
	}
}
