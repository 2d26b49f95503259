/// <summary>
/// A focusable whose children are focused one at a time, in index order.
/// </summary>
public interface IFocusList : IFocusable {
	
	int current		{get;}
	
	void ChangeToNextChild();
	void ChangeToPreviousChild();
}
