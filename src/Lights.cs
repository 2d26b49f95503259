/*
 * Plays the parent's animation named after this object each time the beat manager reaches the next
 * beat for key 2 (left side) or key 5 (any other side), then fetches the following beat.
 */
using UnityEngine;

public class Lights : MonoBehaviour {
	
	private BeatManager beatManager;
	private BeatObject nextBeat;
	public EDIRECTION side;
	private int key;
	
	// Use this for initialization
	void Start () {
		if (side == EDIRECTION.E_D_LEFT){
			key = 2;
		}else{
			key = 5; //right
		}
		
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		nextBeat = beatManager.NextBeatForKey(key);
	}
	
	// Update is called once per frame
	void Update () {
		if (beatManager.isPlaying()){
            if (nextBeat != null && beatManager.timeToBeat(nextBeat) <= 0)
            {
				transform.parent.gameObject.animation.Play(gameObject.name);
				nextBeat = beatManager.NextBeatForKey(key);
			}
		}
	}
}
