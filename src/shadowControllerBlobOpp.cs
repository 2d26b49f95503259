/*
 * Keeps Blob on the scene object named ShadowBlobTransformOpp, copying its world position and
 * rotation each frame.
 */
using UnityEngine;

public class shadowControllerBlobOpp : MonoBehaviour {

	public Transform Blob;
	
	
	GameObject BlobTransform;
	
	bool active = false;
	
	// Use this for initialization
	void Start () {
		
		
		BlobTransform = GameObject.Find("ShadowBlobTransformOpp");

		// If the anchor is missing, active stays false so Update returns early, and the object is
		// destroyed.
		if(BlobTransform != null) 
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
		

	}
}
