using UnityEngine;

public class ShadowCamera : MonoBehaviour {

	public Camera ShadowCam;
	public Shader replace;

	// Use this for initialization
	void Start () {
		// An empty replacement tag replaces the shader of every object this camera renders.
		ShadowCam.SetReplacementShader(replace, string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
