/// <summary>
/// One achievement of GameCenterInterface's list: its points, the clothing it rewards (empty for
/// none), its name and completed text in the current language, and whether it is gained (kept in
/// Preferences).
/// </summary>
public class _Achievement {

	public string _id;
	public int _points;
	public string _ClothingID;
	public string _name;
	public string _CompletedText;

	public _Achievement(string id, int points, string clothingID) {
		_id = id;
		_points = points;
		_ClothingID = clothingID;
	}

	public bool _completed {
		get { return Preferences.GetInt("Achievement" + _id, 0) == 1; }
		set { Preferences.SetInt("Achievement" + _id, Interface.BoolToInt(value)); }
	}

	/// <summary>
	/// The tables "Achievements" (names) and "AchievementTexts" are keyed by the id without its
	/// suffix, with spaces for the underscores the tables cannot hold.
	/// </summary>
	public void Translate() {
		string key = _id.Substring(0, _id.LastIndexOf('.')).Replace('_', ' ');
		_name = LanguageManager.instance.GetTranslatedString("Achievements", key);
		_CompletedText = LanguageManager.instance.GetTranslatedString("AchievementTexts", key);
	}
}
