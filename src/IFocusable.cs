/// <summary>
/// A node of the focus tree: it holds child focusables and a binding table, and receives input
/// while it has focus.
/// </summary>
public interface IFocusable {
	
	InputBindingTable bindings		{get;}
	string id						{get;}
	int index						{get;}
	bool disabled					{get;set;}
	
	bool FindChild(string id, out IFocusable focusable);
	
	void Init();
	void InitBindings();
	
	void FocusGained();
	void FocusLost();
	
	void ProcessInput(InputEventCode inputEventCode);
	
	void Popped();
}
