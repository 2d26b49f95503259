/*
 * Builds a two-level focus tree for level selection: this list holds one ObjectFocusList per
 * stage, and each stage list holds one ObjectFocusable per level. UP/DOWN move between stages, and
 * S_UP/S_DOWN on each stage list move between its levels. A stage that gains focus tells
 * SelectLevel which stage to show, and a level change is forwarded to that stage's handle.
 */
using UnityEngine;

//select level stage focus
public class SelectLevelFocus : MonoFocusList
{	
	private SelectLevel script;
	
	void Start ()
	{
		script = gameObject.GetComponent<SelectLevel>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		FocusController.instance.Push(this, true);
	}
	
	void InitMenu(IFocusable f)
	{
		//The main list with the stages, it's the only child of this class
		this.OnIndexChanged += ThisListIndexChanged;
		
		for (int i = 0; i < script.Stages.Length; i++) {
			
			ObjectFocusList list = new ObjectFocusList("stage" + i, i);			
			list.OnInitBindings += CreateLevelListBindings;
			list.OnFocusGained += ListItemFocusGained;
			list.OnFocusLost += ListItemFocusLost;
			
			list.OnIndexChanged += ListItemIndexChanged;
			
			AddChild(list);
			// Handles[i] must exist for every index of Stages, since each stage's level count is
			// read from it.
			for (int j = 0; j < script.Handles[i].NumLevels; j++) {
				ObjectFocusable foc = new ObjectFocusable("stage"+i+"level"+j, j);
				
				list.AddChild(foc);
			}
			list.Init();
			list.RequestInitialIndex(0);
		}
		
		InitBindings();
		// Starts on the stage stored in Preferences under "StageNumber", or on 0 when none is
		// stored.
		RequestInitialIndex(Preferences.GetInt("StageNumber",0));
		
	}
	
	void CreateMenuBindings (IFocusable f)
	{
		bindings.AddBinding(InputEventCode.UP, ChangeToPreviousChild);
		bindings.AddBinding(InputEventCode.DOWN, ChangeToNextChild);
		bindings.AddBinding(InputEventCode.CANCEL, SelectBack);
		bindings.AddBinding(InputEventCode.SELECT, Select);
	}
	
	void ListItemFocusGained(IFocusable f)
	{
		script.ChangeSelectedIndex(f.index);
	}
	
	void ListItemFocusLost(IFocusable f)
	{
	}
	
	void ThisListIndexChanged(IFocusList list)
	{
	}
	
	void CreateLevelListBindings (IFocusable f)
	{
		ObjectFocusList list = (ObjectFocusList)f;
		list.bindings.AddBinding(InputEventCode.S_UP, list.ChangeToPreviousChild);
		list.bindings.AddBinding(InputEventCode.S_DOWN, list.ChangeToNextChild);
	}

	void Select()
	{
		if (Interface.selectedLevel.Islocked()){}
		else{
		FocusController.instance.Pop();
		script.TapPlay();
		SelectLevelStageSlide.disableLevelSelect = true;
		}

	}

	
	void SelectBack()
	{
		FocusController.instance.Pop();
		script.TapBack();
	}
	
	void ListItemIndexChanged(IFocusList list)
	{
		// current is this outer list's index, so the change goes to the focused stage's handle;
		// stage 2 moving to level 3 calls Handles[2].ChangeSelectedIndex(3).
		script.Handles[current].ChangeSelectedIndex(list.current);
	}
}
