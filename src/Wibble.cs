using UnityEngine;

/// <summary>
/// Moves every mesh vertex on a sine wave, with phases staggered per vertex index, so the surface
/// ripples.
/// </summary>
public class Wibble : MonoBehaviour {
	public float LeftMult = 0.05f, ForMult = 0.02f, TimeInc = 0.05f,TimeIncB = 0.1f;

	private Vector3[] baseVertices;

	void Start () 
	{
		baseVertices = GetComponent<MeshFilter>().mesh.vertices;
	}
	
	void Update () 
	{

		// Each frame starts again from the shape the mesh had at Start, so the offsets stay a
		// ripple around it.
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = (Vector3[])baseVertices.Clone();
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
