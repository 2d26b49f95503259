using System;
using System.Collections.Generic;

public delegate void BindingDelegate(); // Bindings have no instance, they will never need instance data
public delegate void FocusableEventDelegate(IFocusable focusable);
public delegate void FocusableInputEventDelegate(IFocusable focusable, InputEventCode inputEvent);

/// <summary>
/// Base focus node: holds child focusables, a binding table and focus events, and passes input to
/// its bindings.
/// </summary>
public class ObjectFocusable : IFocusable{
	
	#region events
	
	public event FocusableEventDelegate OnInitBindings;
	public event FocusableEventDelegate OnFocusGained;
	public event FocusableEventDelegate OnFocusLost;
	public event FocusableEventDelegate OnInit;
	public event FocusableInputEventDelegate OnInput;
	
	#endregion
	
	#region Focusable Methods
	
	#region FindChild
	
	/// <summary>
	/// Linear search by exact id; the first match wins, and focusable is null when nothing matches.
	/// </summary>
	public virtual bool FindChild(string id, out IFocusable focusable){
		focusable = null;
		foreach(IFocusable child in children){
			if(child.id.CompareTo(id) == 0){
				focusable = child;
				return true;
			}
		}
		return false;
	}
	
	#endregion
	
	#region AddChild
	
	/// <summary>
	/// Ids must be unique among siblings; a duplicate is logged and refused, leaving children
	/// unchanged.
	/// </summary>
	public virtual bool AddChild( IFocusable focusable ){
		IFocusable temp;
		if(FindChild(focusable.id, out temp)){ // If the child is already found
			UnityEngine.Debug.LogError(String.Format("[ObjectFocusable - '{0}'] Unable to add child. Already has a child with id '{1}'.", id,focusable.id));
			return false;
		}
		children.Add(focusable);
		return true;
	}
	
	#endregion
	
	#region Init
	
	public virtual void Init(){ // Init can be called any time, its not the same as bindings, no binds wont be added to the bindings table
		if(OnInit != null)
			OnInit(this);
		foreach(IFocusable focusable in children){
			focusable.Init();
		}
	}
	
	#endregion
	
	#region RemoveChild
	
	/// <summary>
	/// Lookup is by id, but the removal itself goes through the list's own Remove on the given
	/// instance.
	/// </summary>
	public virtual bool RemoveChild ( IFocusable focusable ){
		IFocusable temp;
		if(!FindChild(focusable.id, out temp)){ // If the child is not found
			UnityEngine.Debug.LogError(String.Format("[ObjectFocusable - '{0}'] Unable to remove child. No child was found with id '{1}'.", id,focusable.id));
			return false;
		}
		children.Remove(focusable);
		return true;
	}
	
	#endregion
	
	#region Move Methods
	
	public virtual void FocusGained(){ // So the object can animate itself to being focused and to being unfocused
		if(OnFocusGained != null)
			OnFocusGained(this);
	}
	
	public virtual void FocusLost(){
		if(OnFocusLost != null)
			OnFocusLost(this);
	}
	
	#endregion
	
	#region Input Handling
	
	public virtual void ProcessInput( InputEventCode inputEvent ){
		CheckBindings( inputEvent );
	}
	
	#endregion

	#region Custom Methods

	/// <summary>
	/// A bound input runs its binding and stops there; only unbound input is raised through
	/// OnInput. Returns whether a binding handled it.
	/// </summary>
	protected bool CheckBindings( InputEventCode inputEvent ){
		InputBinding binding;
		if(bindings.GetBinding(inputEvent, out binding)){
			binding.execute();
			return true;
		}
		
		if(OnInput != null)
			OnInput(this, inputEvent);
			
		return false;
	}
	
	#endregion
	
	#endregion
	
	#region IFocusable Members

	public virtual void Popped ()
	{
		// Can be overriden
	}

	public virtual void Pushed ()
	{
		// Can be overriden
	}

	#endregion
	
	#region Private
	
	List<IFocusable> _children = new List<IFocusable>();
	InputBindingTable _bindings = new InputBindingTable();
	public string fid;
	public int findex;
	
	public ObjectFocusable( string id, int index ){
		this.id = id;
		this.index = index;
	}
	
	#endregion
	
	#region InitBindings
	
	public virtual void InitBindings (){ // Init bindings must be called after all children are added to the object.
		// Children are re-sorted with Comparers.Focusable here, so their order is fixed only after
		// this call.
		children.Sort(new Comparison<IFocusable>(Comparers.Focusable));
		if(OnInitBindings != null)
			OnInitBindings(this);
	}
	
	#endregion
	
	#region PropertyMethods
	
	public List<IFocusable> children			{get{return _children;}}
	public InputBindingTable bindings			{get{return _bindings;}}
	public string id							{get;set;}
	public int index							{get;set;}
	public bool disabled						{get;set;}
	
	#endregion
	
	#region Object Overrides/Operators
	
	public override string ToString (){
		return string.Format ("[{0} '{1}']", GetType().Name, id);
	}
	
	#endregion
}
