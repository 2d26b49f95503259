using System.Collections.Generic;

/// <summary>
/// A node of the focus tree: it holds child focusables and a binding table, and receives input
/// while it has focus.
/// </summary>
public interface IFocusable {
	
	List<IFocusable> children		{get;}
	InputBindingTable bindings		{get;}
	string id						{get;}
	int index						{get;}
	bool disabled					{get;set;}
	
	bool FindChild(string id, out IFocusable focusable);
	bool AddChild(IFocusable focusable);
	bool RemoveChild(IFocusable focusable);
	
	void Init();
	void InitBindings();
	
	void FocusGained();
	void FocusLost();
	
	void ProcessInput(InputEventCode inputEventCode);
	
	void Popped();
	void Pushed();
}
