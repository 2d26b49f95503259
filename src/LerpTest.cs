using UnityEngine;

public class LerpTest : MonoBehaviour 
{
	public GameObject a;
	public GameObject b;

	// Use this for initialization
	void Start () 
	{
		// Places this object 20% of the way from a to b in x and z and keeps its own y; e.g.
		// a.x=0, b.x=10 gives x=2.
		transform.position = new Vector3(Mathf.Lerp(a.transform.position.x, b.transform.position.x, .2f), transform.position.y, Mathf.Lerp(a.transform.position.z, b.transform.position.z, .2f));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
