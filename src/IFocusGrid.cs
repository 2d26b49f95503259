/// <summary>
/// A focusable whose children sit in the cells of a grid; one cell has focus at a time.
/// </summary>
public interface IFocusGrid : IFocusable {
	
	event FocusGridEventDelegate OnIndexChanged;
	
	GridIndex current	{get;}
	bool loop			{get;set;}
	
	void FocusChildUp();
	void FocusChildDown();
	void FocusChildLeft();
	void FocusChildRight();
	void RequestInitialIndex(GridIndex index);
	
	bool GetNextRowChild(GridIndex current, SEARCH_DIRECTION direction, out GridIndex next);
	bool GetNextColumnChild(GridIndex current, SEARCH_DIRECTION direction, out GridIndex next);
}
