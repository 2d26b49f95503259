/*
 * Builds the focus list for the options menu. Start hooks the init callbacks and pushes this list
 * onto the shared FocusController. InitMenu then turns each child of the "Menu" object whose name
 * is in menuorder into a focusable item. Each item recolors itself when it gains or loses focus,
 * and on SELECT it calls the Select method named after it, which forwards to the Options
 * component. UP and DOWN move between items. CANCEL hides the three panels, pops focus and tells
 * Options to go back.
 */
using UnityEngine;

//Options menu focus
public class OptionsFocus : MonoFocusList
{	
	private Options script;
	
	public GameObject graphics;
	public GameObject credits;
	public GameObject languages;
	/// <summary>
	/// A name's position here becomes the item's index, so Credits is 0 and Graphics is 2; children
	/// with any other name are skipped.
	/// </summary>
	string[] menuorder = {"Credits", "Languages", "Graphics"};
	
	void Start ()
	{
		script = gameObject.GetComponent<Options>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		FocusController.instance.Push(this, true);
	}
	
	void InitMenu(IFocusable focusable)
	{
		id = "options";
		
		GameObject go = GetListParentObject("Menu");
		foreach( Transform t in go.transform) {
	        int index = GetIndexForName(t.gameObject.name);
	
	        if (index < 0)
	            continue;
	
	        MonoFocusable foc = t.gameObject.AddComponent<MonoFocusable>();
	        foc.id = "options." + t.gameObject.name;
	        foc.index = index;
	        foc.OnFocusGained += listItemFocusGained;
	        foc.OnFocusLost += listItemFocusLost;
	        // The handler is looked up by name, so a child named "Languages" binds
	        // SelectLanguages; each name in menuorder needs a matching Select method on this
	        // class.
	        foc.bindings.AddBinding(InputEventCode.SELECT, System.Delegate.CreateDelegate(typeof(BindingDelegate), this, "Select" + t.gameObject.name) as BindingDelegate);
	        AddChild(foc);
    	}
		
		// Bindings and the initial index come after every child is added, so index 0 (Credits)
		// exists when it is requested.
		InitBindings();
       	RequestInitialIndex(0);
	}
	
	int GetIndexForName(string name)
    {
        for(int i = 0; i < menuorder.Length; i++)
            if (menuorder[i] == name)
                return i;

        return -1;
    }
	
	public void CreateMenuBindings (IFocusable focusable)
	{
		bindings.AddBinding(InputEventCode.UP, ChangeToPreviousChild);
		bindings.AddBinding(InputEventCode.DOWN, ChangeToNextChild);
		bindings.AddBinding(InputEventCode.CANCEL, Back);
	}
	
	//LISTS
	void listItemFocusGained(IFocusable f)
	{
		MonoFocusable foc = f as MonoFocusable;
		foc.gameObject.renderer.material.color = FocusController.TEXTCOLOR;
	}
	
	void listItemFocusLost(IFocusable f)
	{
		MonoFocusable foc = f as MonoFocusable;
		foc.gameObject.renderer.material.color = FocusController.NORMALCOLOR;
	}
		
	
	void Back()
	{
		credits.active = false;
		languages.active = false;
		graphics.active = false;
		FocusController.instance.Pop();
		script.TapBack();
	}
	void SelectAudio()
	{
	}
	void SelectAchievements()
	{
	}
	void SelectCredits()
	{
		script.TapCredits();
	}
	void SelectLanguages()
	{
		script.TapLanguages();
	}
	void SelectGraphics()
	{
		script.TapGraphics();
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
