/*
 * After each frame's movement, places the object Position.z along the main camera's forward and
 * Position.x to its right, faces the camera, then adds the Rot and Offset turns.
 */
using UnityEngine;

public class OffsetFromCamera : MonoBehaviour
{
	public Vector3 Position;
	public Vector3 Rot;
	public Vector3 Offset;
	
	void Start ()
	{
	
	}

	void LateUpdate ()
	{
		gameObject.transform.localPosition = Camera.main.transform.position + (Camera.main.transform.forward * Position.z);
		gameObject.transform.LookAt(Camera.main.transform);
		gameObject.transform.Rotate(Rot);
		gameObject.transform.Rotate(Offset, Space.Self);
		gameObject.transform.localPosition += (Camera.main.transform.right * Position.x);
	}
	
}
