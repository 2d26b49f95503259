/*
 * Animates a swipe hint: a hand moves from a start point to an offset end point, a
 * half-transparent hand waits at the end, and a circle marks the touch. PlayAnim sets the
 * orientation, circle shape and both hand positions, then starts the DoAnim coroutine. Each DoAnim
 * pass waits, resets the hand and tweens it with iTween. When looping, iTween then calls DoAnim
 * again; otherwise it calls EndAnim, which destroys the object.
 */
using System.Collections;
using UnityEngine;

public class GestureTutorial : MonoBehaviour
{
	public PackedSprite circle;
	public PackedSprite normalHand;
	public PackedSprite transparentHand;
	public PackedSprite device;
	public PackedSprite grayBG;
	
	private Vector3 startPos;
	private string orientation = "horizontal";
	
	private bool loop = true;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void PlayAnim(Vector3 startPos, EDIRECTION direction, float distance, bool loop)
	{
		PlayAnim(startPos, direction, distance, loop, false);
	}
	
	/// <summary>
	/// showDevice controls both the device sprite and the gray background.
	/// </summary>
	public void PlayAnim(Vector3 startPos, EDIRECTION direction, float distance, bool loop, bool showDevice)
	{
		this.startPos = startPos;
		
		this.loop = loop;
		
		grayBG.Hide(!showDevice);
		device.Hide(!showDevice);
		
		// LEFT and RIGHT get a flat circle (y scale 0.7) and UP and DOWN a tall one (1.4), each
		// with fixed local offsets; the orientation string also picks the sprite animation names.
		if(direction == EDIRECTION.E_D_LEFT || direction == EDIRECTION.E_D_RIGHT)
		{
			this.orientation = "horizontal";	
			Vector3 circleDims = circle.transform.localScale;
			circleDims.y = 0.7f;
			circle.transform.localScale = circleDims;
			
			Vector3 circlePos = circle.transform.localPosition;
			circlePos.x = -0.1400736f;
			circlePos.y = -0.3417942f;
			circle.transform.localPosition = circlePos;
		}
		else
		{
			this.orientation = "vertical";	
			Vector3 circleDims = circle.transform.localScale;
			circleDims.y = 1.4f;
			circle.transform.localScale = circleDims;
			
			Vector3 circlePos = circle.transform.localPosition;
			circlePos.x = -0.5219711f;
			circlePos.y = 0.05122117f;
			circle.transform.localPosition = circlePos;
			
		}
		
		normalHand.PlayAnim("normal_" + orientation);
		transparentHand.PlayAnim("down_" + orientation);
		// Only the alpha changes, to 0.5; the colour's RGB stays as read from the material.
		Color col = transparentHand.transform.renderer.material.GetColor("_Color");
		col.a = 0.5f;
		transparentHand.transform.renderer.material.SetColor("_Color", col);
		
		Vector3 endPos = startPos;
		// LEFT adds the distance to x and RIGHT subtracts it. Example: a start x of 2 and a
		// distance of 1 give an end x of 3 for LEFT.
		switch(direction)
		{
			case EDIRECTION.E_D_LEFT:
				endPos.x += distance;
				break;
			case EDIRECTION.E_D_RIGHT:
				endPos.x -= distance;
				break;
			case EDIRECTION.E_D_UP:
				endPos.y += distance;
				break;
			case EDIRECTION.E_D_DOWN:
				endPos.y -= distance;
				break;
		}
		
		normalHand.transform.position = startPos;
		transparentHand.transform.position = endPos;
		StartCoroutine("DoAnim");
	}
	
	private IEnumerator DoAnim()
	{
		// WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the pause near
		// one real second; at timeScale 0.5 it waits 0.5 scaled seconds.
		yield return new WaitForSeconds(1.0f * Time.timeScale);
		circle.Hide(true);		
		normalHand.Hide(false);
		transparentHand.Hide(false);
		normalHand.PlayAnim("down_" + orientation);
		// The hand snaps back to the start on each pass, so a looping tween always restarts from
		// the same place.
		normalHand.transform.position = startPos;
		
		yield return new WaitForSeconds(.1f * Time.timeScale);
		normalHand.PlayAnim("down_" + orientation);
		circle.Hide(false);
		circle.PlayAnim(0);
		
		Hashtable hash = new Hashtable();
		hash.Add("time", 1.0f);
		hash.Add("easetype", iTween.EaseType.linear);
		// Moves toward the ghost hand's current position; ignoretimescale keeps the move
		// unaffected by timeScale, like the adjusted waits above.
		hash.Add("position", transparentHand.transform.position);
		hash.Add("ignoretimescale", true);
		if(loop)
		{
			// When looping, the tween ends by re-entering DoAnim; otherwise EndAnim destroys the
			// whole tutorial object.
			hash.Add("oncomplete", "DoAnim");
			hash.Add("oncompletetarget", gameObject);
		}
		else
		{
			hash.Add("oncomplete", "EndAnim");
			hash.Add("oncompletetarget", gameObject);	
		}
		iTween.MoveTo(normalHand.gameObject, hash);
	}
	
	public void EndAnim()
	{
		Destroy(gameObject);	
	}
}
