/*
 * Steers the freestyle camera by moving a shared "CameraTarget" object between the two characters;
 * other modes disable the component in Start. In battle it also points this camera's SmoothLookAtC
 * at that target. When no hype trick holds focus, Update places the target between the players
 * according to the score delta. ExecutingHypeTrick and StoppedHype set and clear a focus player,
 * and setting focus snaps the target to that character's bone.
 */
using UnityEngine;


public class CameraMove : MonoBehaviour
{
	public GameObject movePath;
	
	public GameObject lookTarget;
	
	private GameManager gameManager;

	private CharacterManager characterManager;

	private ScoreManager scoreManager;

	private GameObject cameraTarget;

	private GameObject playerA;

	private GameObject playerB;

	private string hypeFocus = string.Empty;
	
	private void Start()
	{
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		if (this.gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_BATTLE
		    && this.gameManager.gameMode != EGAMEMODES.E_G_FREESTYLE_SHOWDOWN)
		{
			base.enabled = false;
			return;
		}

		this.characterManager = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		this.scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();

		this.cameraTarget = GameObject.Find("CameraTarget");

		if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
		{
			SmoothLookAtC smoothLookAt = base.gameObject.GetComponent<SmoothLookAtC>();
			smoothLookAt.damping = 1f;
			smoothLookAt.target = this.cameraTarget.transform;
		}

		// Each player is the bone reached through a fixed child path under its prefab: the first
		// child, then "Root", its first child, "Spine", then two first children.
		this.playerA = characterManager.GetCharacterByName(this.gameManager.humanPlayerName).playerPrefab.transform.GetChild(0).FindChild("Root").GetChild(0).FindChild("Spine").GetChild(0).GetChild(0).gameObject;
		this.playerB = characterManager.GetCharacterByName(this.gameManager.opponentName).playerPrefab.transform.GetChild(0).FindChild("Root").GetChild(0).FindChild("Spine").GetChild(0).GetChild(0).gameObject;
	}

	public void Reset()
	{
		this.hypeFocus = string.Empty;
	}
	
	public void ExecutingHypeTrick(string player)
	{
		// When another hype trick already holds focus, the leader gets it: a trailing caller hands
		// focus to the other player, and a tie keeps the caller.
		if (this.hypeFocus != string.Empty)
		{
			if (player == this.gameManager.humanPlayerName)
			{
				if (this.scoreManager.GetScore() < this.scoreManager.GetOpponentScore())
				{
					player = this.gameManager.opponentName;
				}
			} else if (this.scoreManager.GetOpponentScore() < this.scoreManager.GetScore())
			{
				player = this.gameManager.humanPlayerName;
			}
		}

		this.hypeFocus = player;
		if (this.hypeFocus == this.gameManager.humanPlayerName) 
		{
			this.cameraTarget.transform.position = this.playerA.transform.position;
			return;
		}
		this.cameraTarget.transform.position = this.playerB.transform.position;
	}

	public void StoppedHype(string player)
	{
		// Focus is cleared only when the name matches the current focus, which may be the other
		// player after the handover above.
		if (this.hypeFocus == player)
		{
			this.hypeFocus = string.Empty;
		}
	}
	
	private void Update()
	{
		if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE && this.hypeFocus == string.Empty)
		{
			// Mathf.Lerp clamps its factor to 0..1, so 0 puts the target on player A and 0.5 puts
			// it midway; the height always stays at A's.
			this.cameraTarget.transform.position = new Vector3(Mathf.Lerp(this.playerA.transform.position.x, this.playerB.transform.position.x, this.scoreManager.GetDeltaScore()), this.playerA.transform.position.y, Mathf.Lerp(this.playerA.transform.position.z, this.playerB.transform.position.z, this.scoreManager.GetDeltaScore()));
		}
	}
	
	private void moveCompleted(int node)
	{
	}
}
