/*
 * Drives the main menu from keys or a pad as a focus list of two columns. mainList holds Shuffle,
 * Tour, Customize and Trophys, and optionList holds Options. Start hooks InitMenu and
 * CreateMenuBindings, wires the quit dialog and pushes the menu on the FocusController. Left and
 * right switch columns, while up and down move inside mainList. Select runs the entry's Select
 * method, which pops this menu and calls the matching Tap on MainMenu, and cancel opens the quit
 * confirmation. The chosen column and entry are kept in MenuMemory across visits.
 */
using UnityEngine;

/// <summary>
/// Main menu focus.
/// </summary>

public class MainMenuFocus : MonoFocusList
{
	#region Private
	
	private MainMenu script; // The real menu
	private ObjectFocusList mainList;
	private ObjectFocusList optionList;
	
	private QuitMenu quitMenu;
	private QuitMenuFocus quitFocus;
	
	private PackedSprite customizeText;
	private PackedSprite shuffleText;
	private PackedSprite tourText;
	private PackedSprite trophiesText;
	
	#endregion
	
	#region Custom Monobehaviour Methods
	
	private void Start(){
		script = gameObject.GetComponent<MainMenu>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		
		quitMenu = UnityEngine.GameObject.Find("QuitGameMenu").GetComponent<QuitMenu>();
		quitFocus = quitMenu.GetComponent<QuitMenuFocus>();
		// These handlers keep quitFocus disabled except while this menu holds focus.
		OnFocusGained += ThisOnFocusGained;
		OnFocusLost += ThisOnFocusLost;
		
		FocusController.instance.Push(this, true);

		UnityEngine.Screen.showCursor = false;
	}
	
	#endregion
	
	#region Init
	
	private void InitMenu( IFocusable focusable ){
		id = "main.menu";
		
		// Init all the children
		GameObject parent = GetListParentObject("Menu");
		mainList = new ObjectFocusList("main.menu.left",0);
		mainList.OnInitBindings += InitMainBindings;
		AddChild(mainList);
		
		optionList = new ObjectFocusList("main.menu.right",1);
		AddChild(optionList);
		
		foreach(Transform parentChild in parent.transform){
			// Inactive objects and Store get no focusable.
			if(!parentChild.gameObject.active)
				continue;
			if(parentChild.gameObject.name == "Store")
				continue; // is disabled
			MonoFocusable invisible = parentChild.gameObject.AddComponent<MonoFocusable>();
			invisible.id = id+"."+parentChild.name;
			
			// HIDE THE TEXTS
			foreach(Transform text in invisible.transform){
				// Hides the PackedSprite on each child of the entry.
				text.gameObject.GetComponent<PackedSprite>().Hide(true);
			}
			
			invisible.OnFocusGained += listItemFocusGained;
			invisible.OnFocusLost += listItemFocusLost;
			// Binds select by name, e.g. "Tour" to SelectTour; every entry name reaching here
			// needs a parameterless Select method, or CreateDelegate throws.
			invisible.bindings.AddBinding(InputEventCode.SELECT,System.Delegate.CreateDelegate(typeof(BindingDelegate), this,"Select"+parentChild.name) as BindingDelegate);
			if(parentChild.gameObject.name == "Options"){
				optionList.AddChild(invisible);
			}else{
				if(parentChild.gameObject.name == "Shuffle"){
					// e.g. 1 unlocked level disables Shuffle and 2 enables it; the entry stays in
					// the list either way.
					invisible.disabled = LevelManager.instance.GetNumberUnlockedLevels() == 1; // all levels minus practice level
				}
				// Shuffle gets 0, Tour 1, Customize 2 and Trophys 3.
				invisible.index = GetIndexForName(parentChild.name);
				mainList.AddChild(invisible);
			}
		}
		
		InitBindings();
		
		// Every column or entry change is saved to MenuMemory; the two requests below restore the
		// saved values.
		OnIndexChanged += delegate(IFocusList list) { MenuMemory.instance.i_mainmenu = list.current; };
		mainList.OnIndexChanged += delegate(IFocusList list) { MenuMemory.instance.i_mainlist = list.current; };
		RequestInitialIndex(MenuMemory.instance.i_mainmenu);
		mainList.RequestInitialIndex(MenuMemory.instance.i_mainlist);
	}
	
	public void CreateMenuBindings( IFocusable focusable ){
		bindings.AddBinding(InputEventCode.CANCEL, ConfirmQuitGame);	
		// RIGHT goes to the previous child and LEFT to the next, e.g. from optionList (1) RIGHT
		// goes to mainList (0).
		bindings.AddBinding(InputEventCode.RIGHT, ChangeToPreviousChild);
		bindings.AddBinding(InputEventCode.LEFT, ChangeToNextChild);
	}
	
	private void ConfirmQuitGame(){
		quitMenu.ShowConfirmQuit();
		// Shows the dialog first, then gives it focus.
		FocusController.instance.Push(quitFocus, false);
	}
	
	public void InitMainBindings( IFocusable f ){
		ObjectFocusList list = (ObjectFocusList)f;
		f.bindings.AddBinding(InputEventCode.UP, list.ChangeToPreviousChild);
		f.bindings.AddBinding(InputEventCode.DOWN, list.ChangeToNextChild);
	}
	
	private void listItemFocusGained( IFocusable f ){
		MonoFocusable focusable = (MonoFocusable)f;
		foreach(UnityEngine.MeshRenderer comp in focusable.gameObject.GetComponentsInChildren<UnityEngine.MeshRenderer>()){
			comp.material.color = FocusController.OVERCOLOR;
		}
	}
	
	private void listItemFocusLost( IFocusable f ){
		MonoFocusable focusable = (MonoFocusable)f;
		foreach(UnityEngine.MeshRenderer comp in focusable.gameObject.GetComponentsInChildren<UnityEngine.MeshRenderer>()){
			comp.material.color = FocusController.NORMALCOLOR;
		}
	}
	
	#endregion
	
	#region Handlers
	
	public void SelectOptions(){
		// Each Select pops this menu before MainMenu changes screens.
		FocusController.instance.Pop();
		script.TapOptions();
	}
	
	public void SelectTrophys(){
		FocusController.instance.Pop();
		script.TapTrophys();
	}
	
	public void SelectTour(){
		FocusController.instance.Pop();
		script.TapTour();
	}
	
	public void SelectCustomize(){
		FocusController.instance.Pop();
		script.TapCustomize();
	}
	
	public void SelectShuffle(){
		FocusController.instance.Pop();
		script.TapShuffle();
	}
	
	#endregion
	
	#region Private Methods
	
	/// <summary>
	/// Orders focusables by ascending index.
	/// </summary>
	public int CompareFocusables( IFocusable a, IFocusable b ){
		return a.index.CompareTo(b.index);
	}
	
	private int GetIndexForName(string name){
		if(name == "Shuffle")
			return 0;
		if(name == "Tour")
			return 1;
		if(name == "Customize")
			return 2;
		if(name == "Trophys")
			return 3;
		// Gives -1 for Options and any other name.
		return -1;
	}
	
	private void ThisOnFocusGained( IFocusable f ){
		quitFocus.disabled = false;
	}
	
	private void ThisOnFocusLost( IFocusable f ){
		quitFocus.disabled = true;
	}
	
	private GameObject GetListParentObject(string name){
		foreach(Transform kid in transform){
			if(kid.gameObject.name.CompareTo(name) == 0){
				return kid.gameObject;
			}
		}
		return null;
	}
	
	#endregion
}
