/*
 * Makes a focus list with one ObjectFocusable per Trophy.Achievements entry; UP/DOWN move the
 * index, and each change is passed to Trophy.SetSelectedIndex. The list starts at
 * Trophy.SelectedIndex, and CANCEL pops focus and calls Trophy.TapBack.
 */
using UnityEngine;

//options trophys focus
public class TrophysFocus : MonoFocusList
{	
	private Trophy script;
	
	void Start ()
	{
		script = gameObject.GetComponent<Trophy>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		FocusController.instance.Push(this, true);
	}
	
	void InitMenu(IFocusable focusable)
	{
		id = "trophys";
		
		for (int i = 0; i < script.Achievements.Length; i++) {			
			// Item i stands for Achievements[i], so list positions and achievement positions
			// match.
			ObjectFocusable foc = new ObjectFocusable("trophys."+i, i);
			AddChild(foc);
		}
		
		OnIndexChanged += delegate(IFocusList list) {			
			script.SetSelectedIndex(list.current);
		};
	
		InitBindings();
       	RequestInitialIndex(script.SelectedIndex);
	}
	
	public void CreateMenuBindings (IFocusable focusable)
	{
		bindings.AddBinding(InputEventCode.UP, ChangeToPreviousChild);
		bindings.AddBinding(InputEventCode.DOWN, ChangeToNextChild);
		bindings.AddBinding(InputEventCode.CANCEL, Back);
	}
	
	void Back()
	{
		FocusController.instance.Pop();
		script.TapBack();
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
