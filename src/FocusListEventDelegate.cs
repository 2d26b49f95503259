/// <summary>
/// Handler for focus-list events; ObjectFocusList passes itself after its index changes.
/// </summary>
public delegate void FocusListEventDelegate(IFocusList list);
