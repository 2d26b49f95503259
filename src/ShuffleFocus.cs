/*
 * Uses a single focusable, not a list, for the random start screen. Every direction key and
 * SHUFFLE ask RandomStart for a new random pick. SELECT pops focus and starts play, and CANCEL
 * pops focus and goes back.
 */
using UnityEngine;

//start shuffle focus
public class ShuffleFocus : MonoFocusable
{	
	private RandomStart script;
	
	void Start ()
	{
		script = gameObject.GetComponent<RandomStart>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		FocusController.instance.Push(this, true);
	}
	
	void InitMenu(IFocusable focusable)
	{
		id = "shuffle";
		
		// There are no children, so no initial index is requested after the bindings.
		InitBindings();
	}
	
	public void CreateMenuBindings (IFocusable focusable)
	{
		bindings.AddBinding(InputEventCode.CANCEL, Back);
		bindings.AddBinding(InputEventCode.SHUFFLE, Shuffle);
		bindings.AddBinding(InputEventCode.UP, Shuffle);
		bindings.AddBinding(InputEventCode.DOWN, Shuffle);
		bindings.AddBinding(InputEventCode.LEFT, Shuffle);
		bindings.AddBinding(InputEventCode.RIGHT, Shuffle);
		bindings.AddBinding(InputEventCode.SELECT, Select);
	}
	
	void Back()
	{
		FocusController.instance.Pop();
		script.TapRBack();
	}
	
	void Shuffle()
	{
		script.TapRandom();
	}
	
	void Select()
	{
		FocusController.instance.Pop();
		script.TapRPlay();
	}
	
	GameObject GetListParentObject(string name)
	{
		foreach( Transform t in this.transform) {
        	if (t.gameObject.name.CompareTo(name) == 0)
            	return t.gameObject;
    	}
    	return null;
	}
	
}
