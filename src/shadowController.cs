/*
 * Every frame, copies the world position and rotation of two scene anchors, found once by name,
 * onto the Blob and Cam transforms so both follow their anchors.
 */
using UnityEngine;

public class shadowController : MonoBehaviour {

	public Transform Blob;
	public Transform Cam;
	
	
	GameObject CamTransform;
	GameObject BlobTransform;
	
	bool active = false;
	
	// Use this for initialization
	void Start () {
		
		CamTransform = GameObject.Find("ShadowCameraTransform");  		
		BlobTransform = GameObject.Find("ShadowProjectorTransform");
		
		// Both anchors are required; if either is missing, active stays false so Update does
		// nothing, and the object is destroyed.
		if(CamTransform != null && BlobTransform != null) 
			active = true;
		else
			Destroy(gameObject);
				
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!active)
			return;
	
		Blob.transform.position = BlobTransform.transform.position;
		Blob.transform.rotation = BlobTransform.transform.rotation;
		
		Cam.transform.position = CamTransform.transform.position;
		Cam.transform.rotation = CamTransform.transform.rotation;
	}
}
