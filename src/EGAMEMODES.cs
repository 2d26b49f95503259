/// <summary>
/// Game modes. 0 to 5 are stored as Interface.Mode and mapped back by Interface.GetMode, and
/// they are also DoAnim indices, so their values must stay.
/// </summary>
public enum EGAMEMODES {
	E_G_HYPE_ENDURANCE = 0,
	E_G_TIME_ATTACK = 1,
	E_G_FREESTYLE_BATTLE = 2,
	E_G_DONT_DROP_THE_BALL = 3,
	E_G_TUTORIAL = 4,
	E_G_FREESTYLE_SHOWDOWN = 5,
	E_GM_NORMAL = 6,
	// The attention meter's mode under its older names: the hype endurance walkthrough shows the
	// meter, taps feed it, and the song's end wins it.
	E_G_CAREER = E_G_HYPE_ENDURANCE,
	E_G_CLASSIC_MODE = E_G_HYPE_ENDURANCE,
	E_G_JUGGLE_BATTLE = E_G_HYPE_ENDURANCE
}
