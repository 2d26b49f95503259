/*
 * Describes one named sound and plays it through an AudioSource that is created lazily on a target
 * object and then reused. Play copies the clip, starts it as a one-shot or a loop depending on the
 * effect type, and then applies either the stored volume or silence. The mute flag is kept on the
 * effect, so it still applies to sources created after Mute is called.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SoundEffect {
		public AudioClip soundClip;
		public string name;
		public ESOUNDEFFECTTYPE soundEffectType;
		public GameObject targetSource;
		/// <summary>
		/// Null until the first Play, so Mute and Play check it before touching it.
		/// </summary>
		private AudioSource audioSource;
		public float volume;
		private bool mute;
		private ArrayList players = new ArrayList();
			
		public SoundEffect(string name, AudioClip soundClip, ESOUNDEFFECTTYPE effectType, GameObject targetSource, float volume) {
				this.soundClip = soundClip;
				this.name = name;
				this.soundEffectType = effectType;
				this.targetSource = targetSource;
				this.volume = volume;
		}

		public void AddPlayer(EPLAYER player) {
				players.Add(player);
		}

		/// <summary>
		/// Linear scan of the players list; true on the first equal entry.
		/// </summary>
		public bool HasPlayer(EPLAYER player) {
			foreach (EPLAYER p in players) {
					if (player == p) {
							return true;
					}
			}
			return false;
		}
		
		public void Mute(bool val) {
			// If the source already exists, its volume follows the flag right away; otherwise Play
			// applies the flag when it creates the source.
			mute = val;
			if (mute) {
				if (audioSource != null) {
					audioSource.volume = 0;
				}
			}
			else {
				if (audioSource != null) {
					audioSource.volume = volume;	
				}
			}
		}

		
		public void Play() {
			// Only the first call adds a component to targetSource, so later calls reuse one
			// source per effect.
			if (audioSource == null) {
				audioSource = targetSource.AddComponent<AudioSource>();
			}
			audioSource.clip = soundClip;
			if (soundEffectType == ESOUNDEFFECTTYPE.E_D_ONESHOT) {
				audioSource.loop = false;
				audioSource.PlayOneShot(soundClip);
			}
			if (soundEffectType == ESOUNDEFFECTTYPE.E_D_LOOP) {
				audioSource.loop = true;
				audioSource.Play();
			}
			// Volume is applied after playback starts, so a volume changed between plays (as Kick
			// does) takes effect on the next Play.
			if (mute) {
				audioSource.volume = 0;
			}
			else {
				audioSource.volume = volume;
			}
		}
		
		public void Stop() {
			audioSource.Stop();	
		}
}
