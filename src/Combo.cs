using UnityEngine;

/// <summary>
/// A class which stores how a combo can be obtained and
/// its visual appearance.
/// </summary>
[System.Serializable]
public class Combo {
	
	public Color color;
	public int requiredTaps;
	public PackedSprite comboImage;
	/// <summary>
	/// Five hype bar colours per combo.
	/// </summary>
	public Color[] hypebarColors = new Color[5];
	public bool gainedCombo = false;
}
