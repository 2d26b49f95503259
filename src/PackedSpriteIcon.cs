/*
 * Fades a PackedSprite in from transparent black to its starting color; FadeOffText fades it back
 * to transparent.
 */
using UnityEngine;

public class PackedSpriteIcon : MonoBehaviour {
	
	string 	OrigionalText;
	Color 	Want = Color.white;
	float 	ChangeTime;
	Color	Current;
	
	public PackedSprite ps;
	
	// Use this for initialization
	void Start () {
		ChangeTime = 0;
		Current = new Color(0,0,0,0);
		ps = gameObject.GetComponent<PackedSprite>();
		Want = ps.color;
		ps.SetColor(Current);
	}
	
	void OnDisable() {
	}
	
	// Update is called once per frame
	void Update () {
		Current = Color.Lerp(Current,Want,ChangeTime);
		// ChangeTime grows 0.5 per second and Lerp clamps it, so Current reaches Want within two
		// seconds.
		ChangeTime += Time.deltaTime * 0.5f;
		ps.SetColor(Current);
	}
	
	public void FadeOffText() {
		Want = new Color(0,0,0,0);
		ChangeTime = 0;
	}
}
