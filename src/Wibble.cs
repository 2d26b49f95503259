using UnityEngine;

/// <summary>
/// Moves every mesh vertex on a sine wave, with phases staggered per vertex index, so the surface
/// ripples.
/// </summary>
public class Wibble : MonoBehaviour {
	public float LeftMult = 0.05f, ForMult = 0.02f, TimeInc = 0.05f,TimeIncB = 0.1f;


	void Start () 
	{
		
	}
	
	void Update () 
	{

		// The mesh is read from the same vertex array every frame, so the offsets build up from
		// frame to frame and never reset.
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		int i = 0;

		float TimeI = Time.time, TimeB = Time.time;

		
		while (i < vertices.Length) 
		{
			vertices [i] += Vector3.left * Mathf.Sin (TimeI) * LeftMult;
			vertices [i] += Vector3.up * Mathf.Sin (TimeB) * ForMult;
			TimeI += TimeInc;
			TimeB += TimeIncB;

			i++;
		}
		mesh.vertices = vertices;
	}
}
