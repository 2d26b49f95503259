/*
 * Drives focus for the pause menu and its two yes/no confirmations. InitMenu builds three lists:
 * this one from the "Menu" children, plus separate ObjectFocusList instances from the
 * "ConfirmStop" and "ConfirmRestart" children. Each item binds SELECT to the Select method named
 * after its GameObject. Choosing Restart or Stop pushes the matching confirmation onto
 * FocusController above this list. Yes then pops twice to leave both lists, while No or CANCEL
 * pops once, back to the pause menu. Each handler then calls the matching method on PauzeMenu, and
 * Resume does nothing while disableResume is true.
 */
using UnityEngine;

//Pause menu focus
public class PauseFocus : MonoFocusList
{	
	private PauzeMenu script;
	
	private ObjectFocusList stopMenu;
	private ObjectFocusList restartMenu;
	/// <summary>
	/// Array position gives each item's index and so its place in LEFT/RIGHT order: Resume 0,
	/// Restart 1, Stop 2; the confirmations use Yes 0, No 1.
	/// </summary>
	string[] pausemenuorder = {"MenuResume", "MenuRestart", "MenuStop"};
	string[] stopmenuorder = {"MenuStopYes","MenuStopNo"};
	string[] restartmenuorder = {"MenuRestartYes","MenuRestartNo"};
	
	void Start ()
	{
		// Unlike the other menus here, Start calls Init without pushing this list onto
		// FocusController.
		disableResume = false;	
		script = gameObject.GetComponent<PauzeMenu>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		Init();
	}
	
	/// <summary>
	/// While true, both SELECT on Resume and CANCEL on the pause list do nothing, since both go
	/// through SelectMenuResume.
	/// </summary>
	public bool disableResume
	{
		get; set;
	}
	
	void InitMenu(IFocusable focusable)
	{
		id = "pause";
				
		GameObject go = GetListParentObject("Menu");
		foreach( Transform t in go.transform) {
	        int index = GetIndexForName(t.gameObject.name,pausemenuorder);
	
	        if (index < 0)
	            continue;
	
	        MonoFocusable foc = t.gameObject.AddComponent<MonoFocusable>();
	        foc.id = "pause." + t.gameObject.name;
	        foc.index = index;
	        foc.OnFocusGained += listItemFocusGained;
	        foc.OnFocusLost += listItemFocusLost;
	        foc.bindings.AddBinding(InputEventCode.SELECT, System.Delegate.CreateDelegate(typeof(BindingDelegate), this, "Select" + t.gameObject.name) as BindingDelegate);
			AddChild(foc);
    	}
		
		//Stop
		GameObject gs = GetListParentObject("ConfirmStop");
		stopMenu = new ObjectFocusList("pause.stop", 0);
        stopMenu.OnInitBindings += CreateConfirmBindings;
		foreach( Transform t in gs.transform) 
		{
	        int index = GetIndexForName(t.gameObject.name,stopmenuorder);
	
	        if (index < 0)
	            continue;
	
	        MonoFocusable foc = t.gameObject.AddComponent<MonoFocusable>();
	        foc.id = "pause.stop." + t.gameObject.name;
	        foc.index = index;
	        foc.OnFocusGained += listItemFocusGained;
	        foc.OnFocusLost += listItemFocusLost;
	        foc.bindings.AddBinding(InputEventCode.SELECT, System.Delegate.CreateDelegate(typeof(BindingDelegate), this, "Select" + t.gameObject.name) as BindingDelegate);
			// CANCEL on a confirmation item acts like choosing No, popping only the confirmation
			// list.
			foc.bindings.AddBinding(InputEventCode.CANCEL, SelectMenuStopNo);
	        stopMenu.AddChild(foc);
    	}
		// Each confirmation starts on index 0, the Yes item.
		stopMenu.InitBindings();
		stopMenu.RequestInitialIndex(0);
		
		//Restart
		GameObject gr = GetListParentObject("ConfirmRestart");
		restartMenu = new ObjectFocusList("pause.restart", 0);
        restartMenu.OnInitBindings += CreateConfirmBindings;
		foreach( Transform t in gr.transform) {
	        int index = GetIndexForName(t.gameObject.name,restartmenuorder);
	
	        if (index < 0)
	            continue;
	
	        MonoFocusable foc = t.gameObject.AddComponent<MonoFocusable>();
	        foc.id = "pause.restart." + t.gameObject.name;
	        foc.index = index;
	        foc.OnFocusGained += listItemFocusGained;
	        foc.OnFocusLost += listItemFocusLost;
	        foc.bindings.AddBinding(InputEventCode.SELECT, System.Delegate.CreateDelegate(typeof(BindingDelegate), this, "Select" + t.gameObject.name) as BindingDelegate);
			foc.bindings.AddBinding(InputEventCode.CANCEL, SelectMenuRestartNo);
	        restartMenu.AddChild(foc);
    	}
		restartMenu.InitBindings();
		restartMenu.RequestInitialIndex(0);
		
		InitBindings();
       	RequestInitialIndex(0);
		
	}
	
	int GetIndexForName(string name, string[] a)
    {
        for(int i = 0; i < a.Length; i++)
            if (a[i] == name)
                return i;

        return -1;
    }
	
	public void CreateMenuBindings (IFocusable focusable)
	{
		bindings.AddBinding(InputEventCode.LEFT, ChangeToPreviousChild);
		bindings.AddBinding(InputEventCode.RIGHT, ChangeToNextChild);
		// CANCEL here resumes, the same as choosing Resume.
		bindings.AddBinding(InputEventCode.CANCEL, SelectMenuResume);
	}
	
	private void CreateConfirmBindings(IFocusable focusable)
	{
		// Shared by both confirmation lists; the bindings go onto the list passed in, not onto
		// this pause list, so LEFT/RIGHT move within whichever confirmation is being initialized.
		var list = focusable as IFocusList;
		focusable.bindings.AddBinding(InputEventCode.LEFT, list.ChangeToPreviousChild);
		focusable.bindings.AddBinding(InputEventCode.RIGHT, list.ChangeToNextChild);
	}
	
	//LISTS
	void listItemFocusGained(IFocusable f)
	{
		MonoFocusable foc = f as MonoFocusable;
		foc.gameObject.renderer.material.color = FocusController.OVERCOLOR;
	}
	
	void listItemFocusLost(IFocusable f)
	{
		MonoFocusable foc = f as MonoFocusable;
		foc.gameObject.renderer.material.color = FocusController.NORMALCOLOR;
	}
		
	//MAIN MENU
	void SelectMenuResume()
	{
		if (disableResume)
			return;
		FocusController.instance.Pop();
		script.HitResume();
	}
	void SelectMenuRestart()
	{
		FocusController.instance.Push(restartMenu, true);
		script.HitRestart();
	}
	
	void SelectMenuStop()
	{
		FocusController.instance.Push(stopMenu, true);
		script.HitStop();
	}
		
	//STOP
	void SelectMenuStopYes()
	{
		// The first pop removes the confirmation list, the second removes the pause list itself.
		FocusController.instance.Pop();
		FocusController.instance.Pop();
		script.HitStopYes();
	}
	void SelectMenuStopNo()
	{
		FocusController.instance.Pop();
		script.HitStopNo();
	}
		
	//RESTART
	void SelectMenuRestartYes()
	{
		FocusController.instance.Pop();
		FocusController.instance.Pop();
		
		script.HitRestartYes();
		IFocusable game;
		// Finds Resume by the id set in InitMenu and re-enables it; with the reset to index 0 and
		// disableResume cleared, the pause menu is back in its starting state.
		if (FindChild("pause.MenuResume",out game))
			game.disabled = false;
		
		RequestInitialIndex(0);
		disableResume = false;
	}
	void SelectMenuRestartNo()
	{
		FocusController.instance.Pop();
		script.HitRestartNo();
	}
	
	
	public override void ProcessInput (InputEventCode inputEventCode)
	{
		// Adds nothing; input goes straight to the base list.
		base.ProcessInput(inputEventCode);
	}
	
	GameObject GetListParentObject(string name)
	{
		foreach( Transform t in this.transform) {
        	// Returns the first direct child with exactly this name, or null when none matches.
        	if (t.gameObject.name.CompareTo(name) == 0)
            	return t.gameObject;
    	}
    	return null;
	}
}
