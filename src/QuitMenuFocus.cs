/*
 * Handles focus for the quit confirmation, which has two items. Yes quits the application; No or
 * CANCEL pops focus and hides the dialog through QuitMenu. Start initializes the list and then
 * marks it disabled, and nothing in this class pushes it onto FocusController.
 */
using UnityEngine;

//Quit confirmation menu focus
public class QuitMenuFocus : MonoFocusList
{	
	public GameObject yes;
	public GameObject no;
	public QuitMenu script;
	
	void Awake()
	{
		// Awake runs before Start, so script is set before any binding can call Cancel.
		script = gameObject.GetComponent<QuitMenu>();
	}
	
	void Start ()
	{
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		Init();
		disabled = true;
	}
	
	void InitMenu(IFocusable f)
	{
		MonoFocusable yesFoc = yes.AddComponent<MonoFocusable>();
		MonoFocusable noFoc = no.AddComponent<MonoFocusable>();
	
        yesFoc.index = 0;
        noFoc.index = 1;
        yesFoc.id = "quit." + yes.name;
        noFoc.id = "quit." + no.name;
		
        yesFoc.OnFocusGained += listItemFocusGained;
        yesFoc.OnFocusLost += listItemFocusLost;
        yesFoc.bindings.AddBinding(InputEventCode.SELECT, LeaveGame);

        noFoc.OnFocusGained += listItemFocusGained;
        noFoc.OnFocusLost += listItemFocusLost;
        noFoc.bindings.AddBinding(InputEventCode.SELECT, Cancel);
		
		//There can only be one focused child at a time!
		//This ensures that the active child is always there after coming off an animation
		OnFocusGained += delegate(IFocusable focusable){
			RequestInitialIndex(1);
		};

        AddChild(yesFoc);
        AddChild(noFoc);
		
		InitBindings();
        // The default selection is No (index 1), not Yes.
        RequestInitialIndex(1);
	}
	
	void LeaveGame()
	{
		Application.Quit();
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
	
	void Cancel()
	{
		FocusController.instance.Pop();
		script.HideConfirmQuit();
	}
	
	public void CreateMenuBindings (IFocusable focusable)
	{
		bindings.AddBinding(InputEventCode.LEFT, ChangeToPreviousChild);
		bindings.AddBinding(InputEventCode.RIGHT, ChangeToNextChild);
		bindings.AddBinding(InputEventCode.CANCEL, Cancel);
	}
}
