/// <summary>
/// List of focusables focused one at a time in index order; the ObjectFocusable counterpart of
/// MonoFocusList.
/// </summary>
public class ObjectFocusList : ObjectFocusable, IFocusList{
	
	#region events
	
	public event FocusListEventDelegate OnIndexChanged;
	private void FireIndexChanged()			{ if(OnIndexChanged != null) OnIndexChanged(this); }
	
	#endregion
	
	#region Focusable Methods
	
	public void ChangeToNextChild(){
		current = FindNextEnabledChild( current, SEARCH_DIRECTION.UP );
	}
	
	public void ChangeToPreviousChild(){
		current = FindNextEnabledChild( current, SEARCH_DIRECTION.DOWN );
	}
	
	/// <summary>
	/// Sets the index without moving the focus; a disabled child passes it on to the next enabled
	/// one.
	/// </summary>
	public void RequestInitialIndex( int index ){
		_current = index;
		if(children[_current].disabled){
			UnityEngine.Debug.LogWarning(string.Format("[ObjectFocusList '{0}'] Unable to set index to {1}, child is disabled. Will try and find the next enabled child.", id, _current));
			int next = FindNextEnabledChild( _current, SEARCH_DIRECTION.UP );
			if(next == _current)
				return;
			_current = next;
		}
		FireIndexChanged();
	}
	
	/// <summary>
	/// Bindings take priority; anything else goes to the current child.
	/// </summary>
	public override void ProcessInput( InputEventCode inputEvent ){
		if(CheckBindings( inputEvent ))
			return;
		children[current].ProcessInput( inputEvent );
	}
	
	#endregion
	
	/// <summary>
	/// Steps by the direction's value past disabled children; an end keeps current.
	/// </summary>
	private int FindNextEnabledChild( int current, SEARCH_DIRECTION direction ){
		int next = current;
		int loopCount = 0;
		do{
			loopCount++;
			next += (int)direction;
			if(next == -1 || next == children.Count)
				next = current;
		}while( next >= 0 && children[next].disabled && loopCount <= children.Count );
		return next;
	}
	
	#region Private
	
	private int _current;
	
	public ObjectFocusList( string id, int index ) : base( id, index ){
	}
	
	#endregion
	
	#region Implementation
	
	/// <summary>
	/// Setting another index moves the focus from the old child to the new one and fires
	/// OnIndexChanged.
	/// </summary>
	public int current{
		get{ return _current; }
		private set{
			if(value == _current)
				return;
			children[_current].FocusLost();
			_current = value;
			children[_current].FocusGained();
			FireIndexChanged();
		}
	}
	
	public override void FocusGained (){
		base.FocusGained ();
		children[current].FocusGained();
	}
	
	public override void FocusLost (){
		base.FocusLost ();
		children[current].FocusLost();
	}
	
	public override void InitBindings (){
		base.InitBindings ();
		foreach(IFocusable child in children)
			child.InitBindings();
	}
	
	#endregion
}
