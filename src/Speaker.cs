/*
 * Plays the "Speaker" animation each time the beat manager reaches the tracked beat, then asks for
 * the next one.
 */
using UnityEngine;

public class Speaker : MonoBehaviour {
	private BeatManager beatManager;
	private BeatObject nextBeat;
	// Use this for initialization
	void Start () {
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		nextBeat = beatManager.FindBeat(0.3f);
	}
	
	// Update is called once per frame
	void Update () {
		if (beatManager.isPlaying()) {
			if(nextBeat != null) {
				// A time of zero or less means the beat has arrived; FindBeat is called again with
				// the same 0.3f argument to move on.
				if(beatManager.timeToBeat(nextBeat)  <= 0)
				{
					animation.Play("Speaker");
					nextBeat = beatManager.FindBeat(0.3f);
				}
			}
		}
	}
}
