/*
 * Keeps a fixed table of named sound effects and plays them by name or by reference, loading each
 * clip from Resources the first time it is needed. Start fills the table and the two name lists,
 * so the other methods rely on it having run. Every effect targets this component's GameObject,
 * and each one adds its own AudioSource there on first play. Kick picks a random kick sound with a
 * random volume, SuccessfulHype plays the male hype sounds registered for a player, and Mute
 * forwards the flag to every effect.
 */
using System;
using UnityEngine;
using System.Collections;

public class SoundEffectManager : MonoBehaviour {
	public SoundEffect[] soundEffects;
	// Use this for initialization
	
	string[] kickSounds = new string[3];
	
	string[] maleHypeSounds = new string[3];
	
	void Start () {
			
		// The clips are all null here; Play(SoundEffect) fills each one from "sfx/<name>" on first
		// use.
		soundEffects = new SoundEffect[19];	
			
		soundEffects[0] = new SoundEffect("hype_on", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.5f);
		soundEffects[1] = new SoundEffect("hypeswipe_fail", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.5f);
		soundEffects[2] = new SoundEffect("hypeswipe_good", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.5f);
		soundEffects[3] = new SoundEffect("kick_1", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.25f);
		soundEffects[4] = new SoundEffect("kick_2", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.25f);
		soundEffects[5] = new SoundEffect("kick_3", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.25f);
		soundEffects[6] = new SoundEffect("streetnoise_loop", null, ESOUNDEFFECTTYPE.E_D_LOOP, this.gameObject, 0.5f);
		soundEffects[7] = new SoundEffect("tutorial_pause", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.5f);
		soundEffects[8] = new SoundEffect("wings_pop", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[9] = new SoundEffect("female_fail", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[10] = new SoundEffect("female_hype", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[11] = new SoundEffect("male_hype", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[12] = new SoundEffect("male_hype2", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[13] = new SoundEffect("male_hype3", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[14] = new SoundEffect("male_fail", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[15] = new SoundEffect("jalrania_hype", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[16] = new SoundEffect("jalrania_fail", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.3f);
		soundEffects[17] = new SoundEffect("menu_tap", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.7f);
		soundEffects[18] = new SoundEffect("menu_exit", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, this.gameObject, 0.5f);
			
		kickSounds[0] = "kick_1";
		kickSounds[1] = "kick_2";
		kickSounds[2] = "kick_3";
			
		maleHypeSounds[0] = "male_hype";
		maleHypeSounds[1] = "male_hype2";
		maleHypeSounds[2] = "male_hype3";
			
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SuccessfulHype(EPLAYER player) {
		// Plays every male hype sound whose player list contains this player, so zero, one or
		// several may sound at once.
		foreach (string sound in maleHypeSounds) {
			if (GetSoundEffect(sound).HasPlayer(player)) {
				Play(GetSoundEffect(sound));
			}
		}
	}
	
	public void Mute(bool val) {
		foreach (SoundEffect e in soundEffects) {
			e.Mute(val);	
		}
	}
	
	public void Kick() {
		// The int Range excludes its upper bound, so idx is 0, 1 or 2 for the three kick names.
		int idx = UnityEngine.Random.Range(0,kickSounds.Length);
		SoundEffect e = GetSoundEffect(kickSounds[idx]);
		// Float Range includes both ends: the volume is between 0.25 and 0.55, overriding the 0.25
		// set in Start, and it stays in place until the next Kick.
		e.volume = UnityEngine.Random.Range(0.25f, 0.55f);
		Play(kickSounds[idx]);
		
	}
	
	/// <summary>
	/// Returns the first effect with a matching name, or null when none matches.
	/// </summary>
	private SoundEffect GetSoundEffect(string name) {
		foreach (SoundEffect e in soundEffects) {
			if (e.name == name) {
				return e;
			}
		}
		return null;
	}
	
	public void Play(SoundEffect effect) {
		// A cleared clip (see UnloadClip) is loaded again here, so an effect can be played after
		// its clip is released.
		if (effect.soundClip == null) {
			effect.soundClip = (AudioClip)Resources.Load("sfx/"+effect.name);
		}
		effect.Play();
	}
	
	public void Play(string name) {
		SoundEffect e = null;
		// Unlike GetSoundEffect, this keeps the last match; a name with no match plays nothing.
		foreach (SoundEffect s in soundEffects) {
			if (s.name == name) {
				e = s;
			}
		}
		if (e != null) {
			Play(e);
		}
	}
	
	/// <summary>
	/// Waits the clip's length plus half a second, then drops the reference and frees unused
	/// assets, so the next Play of this effect reloads it.
	/// </summary>
	IEnumerator UnloadClip(SoundEffect e) {
		yield return new WaitForSeconds(e.soundClip.length+0.5f);
		e.soundClip = null;
		Resources.UnloadUnusedAssets();
	}
}
