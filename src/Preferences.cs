using UnityEngine;

/// <summary>
/// The game's saved settings and progress; hands every call on to PlayerPrefs.
/// </summary>
public static class Preferences {
	
	public static int GetInt(string key, int defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue);
	}
	
	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
	
	public static float GetFloat(string key, float defaultValue) {
		return PlayerPrefs.GetFloat(key, defaultValue);
	}
	
	public static void DeleteAll() {
		PlayerPrefs.DeleteAll();
	}
}
