/// <summary>
/// Swipe directions; exactly four, as GestureTrick draws 0 to 3.
/// </summary>
public enum EDIRECTION {
	E_D_UP,
	E_D_DOWN,
	E_D_LEFT,
	E_D_RIGHT
}
