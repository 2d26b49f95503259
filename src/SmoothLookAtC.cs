/*
 * Turns the camera toward a target plus an offset each LateUpdate, after animation has posed the
 * bones, either smoothly with Slerp or at once with LookAt. Start picks the human player's upper
 * spine bone by a fixed path. In single-player modes it zeroes the sideways offset; in the others
 * the offset keeps its size, and its sign depends on the target's owning character and, at start,
 * on the score.
 */
using UnityEngine;


public class SmoothLookAtC : MonoBehaviour
{
	public Transform target;
	
	public float damping = 6f;
	
	public bool smooth = true;
	
	public Vector3 offset;
	
	private GameManager gameManager;

	private ScoreManager scoreManager;
	
	private void Start()
	{
		this.target = GameObject.Find("Player/Root/Hips/Spine/Spine1/Spine2").transform;

		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		this.scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();

		if (this.gameManager.gameMode == EGAMEMODES.E_G_JUGGLE_BATTLE || this.gameManager.gameMode == EGAMEMODES.E_G_TIME_ATTACK || this.gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL || this.gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL)
		{
			this.offset.x = 0f;
		} else {

			// Taking the absolute value first makes the sign flip give the same result each time
			// it runs, so recomputing it every frame does not make the sign alternate.
			this.offset.x = Mathf.Abs(this.offset.x);
			if (this.target.name == "Spine2")
			{
				// Five parents up from Spine2 is the character's root object, whose name shows
				// which character owns the bone.
				if (target.transform.parent.parent.parent.parent.parent.name == "PlayerAI") 
				{
					this.offset.x = -this.offset.x;
				}else if (this.scoreManager.GetScore() > this.scoreManager.GetOpponentScore())
				{
					this.offset.x = -this.offset.x;
				}
			}
		}
		if (base.rigidbody)
		{
			// Freezing rotation keeps physics from turning the camera against the aim.
			base.rigidbody.freezeRotation = true;
		}
	}
	
	private void Update()
	{
	}
	
	private void LateUpdate()
	{
		if (this.target)
		{
			if (this.smooth)
			{
				if (this.gameManager.gameMode == EGAMEMODES.E_G_JUGGLE_BATTLE || this.gameManager.gameMode == EGAMEMODES.E_G_TIME_ATTACK || this.gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL || this.gameManager.gameMode == EGAMEMODES.E_G_DONT_DROP_THE_BALL)
				{
					this.offset.x = 0f;
				} else {

					this.offset.x = Mathf.Abs(this.offset.x);
					if (this.target.name == "Spine2")
					{
						if (target.transform.parent.parent.parent.parent.parent.name == "Player") 
						{
							this.offset.x = -this.offset.x;
						}	
					} else if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
					{

						if (this.scoreManager.GetScore() > this.scoreManager.GetOpponentScore())
					 	{
						}
					}
				}
				// Each frame closes a fraction deltaTime×damping of the remaining turn: damping 1
				// at 0.02 s moves 2% of the way, and damping 6 about 12%.
				Quaternion rotation = Quaternion.LookRotation(this.target.position + offset - base.transform.position);
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, rotation, Time.deltaTime * this.damping);
			}
			else
			{
				base.transform.LookAt(this.target);
			}
		}
	}
}
