using UnityEngine;

/// <summary>
/// The front end's controller. Only what Interface reads is here (the instance and the level
/// manager): the front-end part brings the rest.
/// </summary>
public class FrontendController : MonoBehaviour {

	private static FrontendController _instance = null;

	public static FrontendController instance {
		get { return _instance; }
	}

	public LevelManager LevelMgr {
		get { return LevelManager.instance; }
	}

	void Awake() {
		_instance = this;
	}
}
