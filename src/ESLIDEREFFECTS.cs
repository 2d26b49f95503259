/// <summary>
/// Slider effects; each value is also the slider sprite's animation index. GUIScript moves 0 to 2
/// to their counterparts three places later on a streak of 50 or more, so E_SFX_HYPE_STREAK is
/// the hype effect during such a streak.
/// </summary>
public enum ESLIDEREFFECTS {
	E_SFX_NORMAL = 0,
	E_SFX_BALLSAFE = 1,
	E_SFX_HYPE = 2,
	E_SFX_AFTER_HYPE = 3,
	E_SFX_AFTER_WINGS = 4,
	E_SFX_HYPE_STREAK = 5
}
