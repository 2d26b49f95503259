/*
 * Every frame, copies the world position and rotation of the two Opp-suffixed anchors, found by
 * name at start, onto Blob and Cam so both follow them.
 */
using UnityEngine;

public class shadowControllerOpp : MonoBehaviour {

	public Transform Blob;
	public Transform Cam;
	
	
	GameObject CamTransform;
	GameObject BlobTransform;
	
	bool active = false;
	
	// Use this for initialization
	void Start () {
		
		CamTransform = GameObject.Find("ShadowCameraTransformOpp");  		
		BlobTransform = GameObject.Find("ShadowProjectorTransformOpp");
		
		// Both anchors must exist; if either is absent, active stays false so Update skips the
		// copying, and the object is destroyed.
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
