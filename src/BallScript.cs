/*
 * Moves a ball with its own simple physics in local space: gravity scaled by the ball's Y scale, a
 * bounce off the floor at its radius, and a rolling spin from its horizontal speed. SetTarget
 * launches the ball so that it reaches the target's position in a given time, and Reset stops and
 * detaches it. Motion runs in FixedUpdate only while the game state is playing or ended.
 */
using UnityEngine;


public class BallScript : MonoBehaviour
{
	public Vector3 velocity = Vector3.zero;
	private Transform thisTransform;
	private TrailRenderer trail;
	private Vector3 startPos;
	private float radius = 0.1f;
	private bool changedTarget;
	public GameObject target;
	private GameManager gameManager;

	private PackedSprite glow;
	
	private void Awake()
	{
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		this.trail = base.gameObject.GetComponent<TrailRenderer>();
		this.trail.enabled = false;
		this.thisTransform = base.transform;

		glow = base.transform.GetChild(0).gameObject.GetComponent<PackedSprite>();
	}
	
	private void Start()
	{
	}
	
	public void EnableTrail(bool val)
	{
	}
	
	public void Reset()
	{
		this.target = null;
		this.velocity = Vector3.zero;
		// Once unparented, localPosition is the world position, which the integration in
		// FixedUpdate then moves.
		base.transform.parent = null;
		this.EnableTrail(false);
	}
	
	public void SetTarget(GameObject target, float time)
	{
		this.target = target;
		this.velocity = this.CalculateInitialVelocity(target.transform.position, time);
	}
	
	private void FixedUpdate()
	{
		if (this.gameManager.currentState == ESTATE.E_S_PLAYING
			|| this.gameManager.currentState == ESTATE.E_S_ENDED)
		{
			// Gravity is 9.8 per second squared times the Y scale; a scale of 0.5 gives 4.9.
			this.velocity.y = this.velocity.y - 9.8f * Time.deltaTime * base.transform.localScale.y;
			this.thisTransform.localPosition = this.thisTransform.localPosition + this.velocity * Time.deltaTime;
			// On hitting the floor, the center snaps back to radius height and the vertical speed
			// reverses with 80% kept: falling at -5 leaves at 4.
			if (this.thisTransform.localPosition.y < this.radius)
			{
				Vector3 position = this.thisTransform.localPosition;
				position.y = this.radius;
				this.thisTransform.localPosition = position;
				this.velocity.y = -0.8f * this.velocity.y;
			}
			this.UpdateRotation();
		}
	}
	
	private void UpdateRotation()
	{
		// Rolling without slip turns the ball by horizontal distance divided by radius, in radians
		// converted to degrees. For example, speed 1 over 0.02 s gives 0.02/0.1 = 0.2 rad, about
		// 11.5°. The axis is the horizontal velocity turned 90° in the xz plane.
		float speed = Mathf.Sqrt(this.velocity.x * this.velocity.x + this.velocity.z * this.velocity.z);
		float distance = speed * Time.deltaTime;
		float angle = distance / this.radius * Mathf.Rad2Deg;
		Vector3 axis = new Vector3(this.velocity.z, 0f, -this.velocity.x);
		this.thisTransform.Rotate(axis, angle);
	}
	
	private Vector3 CalculateInitialVelocity(Vector3 target, float time)
	{
		// Raising the time to at least 0.1 s keeps very short or zero times from blowing up the
		// d/t term.
		if (time < 0.1f)
			time = 0.1f;

		Vector3 displacement = target - this.thisTransform.localPosition;
		// Ballistic launch: v = d/t + (g/2)·t upward, with g/2 = 4.9 scaled by the Y scale as in
		// the integration, e.g. d=(0,0,0), t=1 and scale 1 give v.y = 4.9.
		return displacement / time + new Vector3(0f, 4.9f * base.transform.localScale.y, 0f) * time;
	}
}
