/*
 * Lets the player pick a language by moving focus over the children of "Handle" whose names appear
 * in menuorder. Every index change is passed to SelectLanguage, so the focused item is the chosen
 * language, and the starting index comes from SelectLanguage.SelectedIndex. What SELECT does
 * depends on this GameObject's name. The copy named "OptionsLanguage(Clone)" closes and refreshes
 * Options; any other instance continues through SelectLanguage.TapContinue.
 */
using UnityEngine;

//Language selection focus
public class SelectLanguageFocus : MonoFocusList
{	
	private SelectLanguage script;
	private Options optionsScript;
	
	/// <summary>
	/// Order sets the indices passed to SetSelectedIndex, from English at 0 to Flemish at 7.
	/// </summary>
	string[] menuorder = {
		"English",
		"Portuguese",
		"Dutch",
		"Italian",
		"Spanish",
		"French",
		"German",
		"Flemish"
	};
	
	void Start ()
	{
		script = gameObject.GetComponent<SelectLanguage>();
		// Needs an object named "FrontendController" that has an Options component on itself or a
		// child.
		optionsScript = GameObject.Find("FrontendController").GetComponentInChildren<Options>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		FocusController.instance.Push(this, true);
	}
	
	void InitMenu(IFocusable focusable)
	{
		id = "options.language";
		GameObject go = GetListParentObject("Handle");
		
		foreach( Transform t in go.transform) {
	        int index = GetIndexForName(t.gameObject.name);
	
	        if (index < 0)
	            continue;
	
	        MonoFocusable foc = t.gameObject.AddComponent<MonoFocusable>();
	        foc.id = "options.language" + t.gameObject.name;
	        foc.index = index;
	        AddChild(foc);
    	}
		
		OnIndexChanged += delegate(IFocusList list) {			
			script.SetSelectedIndex(list.current);
		};
		
		InitBindings();
       	RequestInitialIndex(script.SelectedIndex);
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
		// Unity appends "(Clone)" to the names of instantiated copies, and this exact name picks
		// the SelectNormal path.
		if(this.name == "OptionsLanguage(Clone)" )
			bindings.AddBinding(InputEventCode.SELECT, SelectNormal);
		else
			bindings.AddBinding(InputEventCode.SELECT, SelectInitial);
	}
	
	//LISTS
	void listItemFocusGained(IFocusable f)
	{
		MonoFocusable foc = f as MonoFocusable;
		foc.GetComponent<FontTextShadow>().Want = FocusController.OVERCOLOR;
		foc.GetComponent<FontTextShadow>().Current = FocusController.OVERCOLOR;
	}
	
	void listItemFocusLost(IFocusable f)
	{
		MonoFocusable foc = f as MonoFocusable;
		foc.GetComponent<FontTextShadow>().Want = FocusController.NORMALCOLOR;
		foc.GetComponent<FontTextShadow>().Current = FocusController.NORMALCOLOR;
	}
		
	//normal
	void SelectNormal()
	{
		FocusController.instance.Pop();
		script.Close();
		optionsScript.Refresh();
	}
	
	void SelectInitial()
	{
		FocusController.instance.Pop();
		script.TapContinue();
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
