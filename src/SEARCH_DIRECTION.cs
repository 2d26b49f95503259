/// <summary>
/// Step added to a list or grid index while searching; the focus classes rely on these values.
/// </summary>
public enum SEARCH_DIRECTION {
	UP = 1,
	DOWN = -1
}
