using UnityEngine;

public class DisableByMachine : MonoBehaviour {
	
	
	/// <summary>
	/// Per-platform flags. Nothing in this class reads them.
	/// </summary>
	public bool AndroidEnabled = true;
	public bool IOSEnabled = true;
	
	// Use this for initialization
	void Start () {
	
	}
}
