/*
 * Gives the graphics options screen a vertical focus list whose entries are the "Menu" child
 * objects named in menuorder. Start hooks InitMenu and CreateMenuBindings, then pushes the list on
 * the FocusController. Up and down move between entries, which tint themselves while focused. Left
 * and right step the focused setting by -1 or +1 through OptionsGraphics. Select applies the
 * changes, and cancel pops the list and closes the screen.
 */
using UnityEngine;

/// <summary>
/// Graphics focus.
/// </summary>

public class GraphicsFocus : MonoFocusList
{
	#region Private
	
	private OptionsGraphics script; // The real menu
	public GameObject credits;
	public GameObject languages;

	private int selected_item;
	
	/// <summary>
	/// Order here fixes each entry's index: Resolution is 0 and Fullscreen 1, the numbers
	/// SelectNext and SelectPrev test.
	/// </summary>
	private string[] menuorder = {
		"Resolution",
		"Fullscreen",
	};
	
	#endregion
	
	#region Custom Monobehaviour Methods
	
	private void Start(){
		script = gameObject.GetComponent<OptionsGraphics>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		
		FocusController.instance.Push(this, true);
	}
	
	#endregion
	
	#region Init
	


	private void InitMenu( IFocusable focusable ){
		id = "options_graphics";

		// Init all the children
		GameObject parent = GetListParentObject("Menu");
		foreach(Transform parentChild in parent.transform){
			int index = GetIndexForName(parentChild.name);
			// Objects not named in menuorder get no focusable.
			if(index < 0)
				continue;
			MonoFocusable al = parentChild.gameObject.AddComponent<MonoFocusable>();
			al.id = "options_graphics."+parentChild.name;
			al.index = index;
			al.OnFocusGained += listItemFocusGained;
			al.OnFocusLost += listItemFocusLost;
			AddChild(al);
		}
		
		InitBindings();
		
		// Starts on Resolution.
		RequestInitialIndex(0);
	}
	

	private int GetIndexForName(string name){
		for(int i = 0; i < menuorder.Length; i++){
			if(menuorder[i] == name)
				return i;
		}
		return -1;
	}
	
	public void CreateMenuBindings( IFocusable focusable ){
		bindings.AddBinding(InputEventCode.UP, ChangeToPreviousChild);
		bindings.AddBinding(InputEventCode.DOWN, ChangeToNextChild);
		bindings.AddBinding(InputEventCode.RIGHT, SelectNext);
		bindings.AddBinding(InputEventCode.LEFT, SelectPrev);
		
		bindings.AddBinding(InputEventCode.CANCEL, Back);
		bindings.AddBinding(InputEventCode.SELECT, ApplyChanges);
	}
	
	private void listItemFocusGained( IFocusable f ){
		selected_item = f.index;
		MonoFocusable focusable = f as MonoFocusable;
		focusable.gameObject.renderer.material.color = FocusController.TEXTCOLOR;
	}
	
	private void listItemFocusLost( IFocusable f ){
		MonoFocusable focusable = f as MonoFocusable;
		focusable.gameObject.renderer.material.color = FocusController.NORMALCOLOR;
	}
	#endregion
	
	#region Handlers
	
	private void SelectResolution(){
	}
	
	private void SelectFullscreen(){
	}
	
	private void SelectNext(){
		// current 0 steps the resolution forward by one and 1 toggles fullscreen; any other index
		// does nothing.
		if(current == 0){
			script.ChangeResolution(1);
		}
		else if(current == 1){
			script.ChangeFullscreen(1);
		}
	}
	
	private void SelectPrev(){
		if(current == 0){
			script.ChangeResolution(-1);
		}
		else if(current == 1){
			script.ChangeFullscreen(-1);
		}
	}
	
	private void ApplyChanges(){
		script.Apply();
	}
	
	private void Back(){
		// Pops this list off the focus stack before OptionsGraphics closes the screen.
		FocusController.instance.Pop();
		script.Close();
	}
	
	private GameObject GetListParentObject(string name){
		foreach(Transform kid in transform){
			if(kid.gameObject.name.CompareTo(name) == 0){
				return kid.gameObject;
			}
		}
		return null;
	}
}
	
	#endregion
