using UnityEngine;

/// <summary>
/// This class selects a random ball per level.
/// </summary>
public class BallManager : MonoBehaviour {

	GameManager gameManager;
	public Texture[] ballTextures = new Texture[7];
	GameObject AIBall, playerBall;

	// Use this for initialization
	void Start () {
	
		gameManager = GameObject.Find ("GameManager").GetComponent <GameManager> ();

		AIBall = GameObject.Find ("Football_AI");

		playerBall = GameObject.Find ("Football");

		if (gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE) {
			// The AI ball only exists to be textured in freestyle battle; other modes leave it
			// untouched, so a missing Football_AI object only matters there.
			AIBall.transform.renderer.material.mainTexture = ballTextures[Random.Range (0, ballTextures.Length)];
		}
		// The stored selection index must be below ballTextures.Length or this throws.
		playerBall.transform.renderer.material.mainTexture = ballTextures[Interface.SelectedFootballIndex];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
