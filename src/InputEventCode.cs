/// <summary>
/// Commands raised through InputCenter.OnInput by keyboard, pad and tap providers.
/// </summary>
public enum InputEventCode {
	UP,
	DOWN,
	LEFT,
	RIGHT,
	SELECT,
	CANCEL,
	PAUSE,
	SHUFFLE,
	LEFT_TAP,
	RIGHT_TAP,
	S_UP,
	S_DOWN,
	K_GO_HYPE
}
