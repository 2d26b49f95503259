/*
 * Shows or hides a particle effect each frame by setting its renderer's maxParticleSize to 1 or 0.
 * It shows only at hype level 100 without an ego boost, with more than 15 seconds of song left, no
 * balance triggered and the human as current player. In freestyle showdown it hides, and hype
 * resets, once under two seconds of the turn remain. SetRotation and SetColor pass values straight
 * to the ParticleAnimator.
 */
using UnityEngine;

public class ParticleAnim : MonoBehaviour {
	private ParticleAnimator pA;
	private HypeManager hypeM;
	private GUIScript guiScript;
	private GameManager gameManager;
	private AnimManager animManager;
	private BeatManager beatManager;
	private ScoreManager scoreManager;
	
	
	/// <summary>
	/// Four five-step colour ramps in white, yellow, orange and red, whose alpha rises to the
	/// middle step and falls back, e.g. 0.18, 0.28, 0.38, 0.28, 0.18 for low.
	/// </summary>
	private Color[] low = new Color[5];
	private Color[] medium = new Color[5];
	private Color[] high = new Color[5];
	private Color[] highest = new Color[5];

	// Use this for initialization
	void Start () {
		pA = gameObject.GetComponent<ParticleAnimator>();
		hypeM = GameObject.Find("HypeManager").GetComponent<HypeManager>();
		guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		animManager = gameManager.currentPlayer.GetComponent<AnimManager>();
		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();

		
		low[0]= new Color(1f,1f,1f,0.18f);
		low[1]= new Color(1f,1f,1f,0.28f);
		low[2]= new Color(1f,1f,1f,0.38f);
		low[3]= new Color(1f,1f,1f,0.28f);
		low[4]= new Color(1f,1f,1f,0.18f);

		medium[0]= new Color(1f,1f,0f,0.20f);
		medium[1]= new Color(1f,1f,0f,0.30f);
		medium[2]= new Color(1f,1f,0f,0.40f);
		medium[3]= new Color(1f,1f,0f,0.30f);
		medium[4]= new Color(1f,1f,0f,0.20f);

		high[0]= new Color(1f,0.5f,0f,0.20f);
		high[1]= new Color(1f,0.5f,0f,0.30f);
		high[2]= new Color(1f,0.5f,0f,0.40f);
		high[3]= new Color(1f,0.5f,0f,0.30f);
		high[4]= new Color(1f,0.5f,0f,0.20f);
		
		highest[0]= new Color(1f,0f,0f,0.20f);
		highest[1]= new Color(1f,0f,0f,0.30f); 
		highest[2]= new Color(1f,0f,0f,0.40f);
		highest[3]= new Color(1f,0f,0f,0.30f);
		highest[4]= new Color(1f,0f,0f,0.20f);
	}
	
	public void SetRotation(float zAxis) {
		Vector3 rot = new Vector3(0, 0, zAxis);
		pA.worldRotationAxis = rot;
	}

	public void SetColor(Color[] c) {
		pA.colorAnimation = c;
	}

	void Update() {
		ParticleRenderer pR = gameObject.GetComponent<ParticleRenderer>();
		if(hypeM.getHypeLevel() != 100 || animManager.EgoBoosting()) {
			pR.maxParticleSize = 0;
		} else {
			if(beatManager.song.time + 15 < beatManager.song.clip.length && !animManager.TriggeredBalance()) {
				if(gameManager.currentPlayer.transform.parent.name == gameManager.humanPlayerName) {
					if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_SHOWDOWN) {
						// Example: maxTimePerTurn 30 and timePassed 28.5 leave 1.5 s, which is
						// under 2, so the effect hides and hype resets.
						float timeLeft = animManager.maxTimePerTurn - animManager.timePassed;
						if(timeLeft < 2f) {
							pR.maxParticleSize = 0;
							hypeM.ResetHype();
						} else if(!animManager.TriggeredWings()) {
							pR.maxParticleSize = 1;
						}
					} else {
					
						// While wings are triggered the size is left as it was rather than set
						// either way.
						if(!animManager.TriggeredWings()) {
							pR.maxParticleSize = 1;
						}
						
					}
				}
			} else {
				pR.maxParticleSize = 0;
			}
		}
	}
}
