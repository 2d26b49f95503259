/*
 * Builds key and pad navigation for the customize screen as a 3 by 3 focus grid. Each cell is a
 * vertical list for one clothing category found under the "Menu" child. Start attaches InitMenu
 * and CreateMenuBindings before calling Init(3,3), then pushes the grid on the FocusController.
 * Each list holds one ObjectFocusable per option of the matching CustomizeSlide, so moving up or
 * down a list writes the new index back to that slide. Entering a list calls the matching Tap
 * method on Customize. Arrows move between cells, and cancel pops the grid and leaves through
 * Customize.
 */
using UnityEngine;

/// <summary>
/// Customize focus.
/// </summary>

public class CustomizeFocus : MonoFocusGrid
{
	#region Private
	
	/// <summary>
	/// Set in Start from the same GameObject; the Select handlers, Back and GetCustomSlideForName
	/// all go through it.
	/// </summary>
	private Customize script; // The real menu
	private ObjectFocusList mainList;
	private ObjectFocusList optionList;
	
	#endregion
	
	#region Custom Monobehaviour Methods
	
	private void Start(){
		script = gameObject.GetComponent<Customize>();
		OnInit += InitMenu;
		OnInitBindings += CreateMenuBindings;
		
		this.Init(3,3);
		
		FocusController.instance.Push(this, true);
	}
	
	#endregion
	
	#region Init
	
	private void InitMenu( IFocusable focusable ){
		id = "custom";

		// Init all the children
		GameObject parent = GetListParentObject("Menu");
		foreach(Transform parentChild in parent.transform){
			GridIndex grid = GetGridIndex(parentChild.name);
			// Children with no cell in GetGridIndex get no list.
			if(grid == null)
				continue;
			MonoFocusList list = parentChild.gameObject.AddComponent<MonoFocusList>();
			list.id = "custom." + parentChild.name;
			list.index = 0;
			list.bindings.AddBinding(InputEventCode.S_UP, list.ChangeToPreviousChild);
			list.bindings.AddBinding(InputEventCode.S_DOWN, list.ChangeToNextChild);
			list.OnFocusGained += listItemFocusGained;
			// Binds by name: child "hair" hooks Selecthair. Only the seven names GetGridIndex
			// accepts reach here, and each of them has a Select method; any other name would make
			// CreateDelegate throw.
			list.OnFocusGained += (FocusableEventDelegate)System.Delegate.CreateDelegate(typeof(FocusableEventDelegate), this, "Select"+parentChild.name);
			list.OnFocusLost += listItemFocusLost;
			list.OnIndexChanged += listIndexChanged;
			CustomizeSlide slide = GetCustomSlideForName(parentChild.name);
			// One ObjectFocusable per clothing option, indexed by its position, so list.current
			// lines up with the slide's index. Every accepted name needs a matching slide in
			// script.Items, since a null slide cannot be read here.
			for(int i = 0; i < slide.ClothingList.Length; i++){
				ObjectFocusable child = new ObjectFocusable("custom."+parentChild.name+".item"+i, i);
				list.AddChild(child);
			}
			list.Init();
			// Opens on the option already chosen on the slide.
			list.RequestInitialIndex( slide.SelectedIndex );
			
			AddChild(list, grid);
		}
		
		// Runs after all lists are added, so the bindings are built over the full set of cells.
		InitBindings();
		
		// Cell (0,2) is the shirt list.
		RequestInitialIndex(new GridIndex(0,2));
	}
	
	// Add homes for all seven possible clothing items
	
	private CustomizeSlide GetCustomSlideForName(string name){
		string slidename = GetCustomSlideNameForName(name);
		foreach(CustomizeSlide slide in script.Items){
			if(slide.name == slidename)
				return slide;
		}
		return null;
	}
	
	/// <summary>
	/// Maps a child name to the GameObject name of its slide; used both to search script.Items and,
	/// in listIndexChanged, with GameObject.Find. An unknown name gives an empty string, which
	/// matches no slide.
	/// </summary>
	private string GetCustomSlideNameForName(string name){
		if(name == "glasses")
			return "Glasses";
		if(name == "shoes")
			return "Shoes";
		if(name == "shirt")
			return "Shirts";
		if(name == "hair")
			return "Hair";
		if(name == "earrings")
			return "Earings";
		if(name == "shorts")
			return "Shorts";
		if(name == "ball")
			return "Balls";
		return string.Empty;
	}
	
	/// <summary>
	/// Row and column for each category, e.g. hair is (1,0) and ball (2,0); null marks a child to
	/// skip.
	/// </summary>
	private GridIndex GetGridIndex(string name){
		if(name == "glasses")
			return new GridIndex(0,0);
		if(name == "shoes")
			return new GridIndex(0,1);
		if(name == "shirt")
			return new GridIndex(0,2);
		if(name == "hair")
			return new GridIndex(1,0);
		if(name == "earrings")
			return new GridIndex(1,1);
		if(name == "shorts")
			return new GridIndex(1,2);
		if(name == "ball")
			return new GridIndex(2,0);
		return null;
	}
	
	public void CreateMenuBindings( IFocusable focusable ){
		bindings.AddBinding(InputEventCode.LEFT, FocusChildLeft);
		bindings.AddBinding(InputEventCode.RIGHT, FocusChildRight);
		bindings.AddBinding(InputEventCode.UP, FocusChildUp);
		bindings.AddBinding(InputEventCode.DOWN, FocusChildDown);
		
		bindings.AddBinding(InputEventCode.CANCEL, Back);
	}
	
	#endregion
	
	#region On Shuffle Works
	
	private void listItemFocusGained( IFocusable f ){
		MonoFocusable focusable = (MonoFocusable)f;
		focusable.gameObject.renderer.material.color = FocusController.OVERCOLOR;
	}
	
	private void listItemFocusLost( IFocusable f ){
		MonoFocusable focusable = (MonoFocusable)f;
		focusable.gameObject.renderer.material.color = FocusController.NORMALCOLOR;
	}
	
	private void listIndexChanged( IFocusList l ){
		MonoFocusList list = l as MonoFocusList;
		// list.name is the GameObject name, e.g. "shorts" finds "Shorts" and stores the new index
		// on its slide.
		GameObject.Find( GetCustomSlideNameForName(list.name) ).GetComponent<CustomizeSlide>().SetSelectedIndex(list.current);
	}
	
	#endregion
	
	#region Handlers
	
	private void Selectball( IFocusable f ){
		script.Tapball();
	}
	private void Selectearrings( IFocusable f ){
		script.Tapearrings();
	}
	private void Selectshirt( IFocusable f ){
		script.Tapshirt();
	}
	private void Selectshorts( IFocusable f ){
		script.Tapshorts();
	}
	private void Selectshoes( IFocusable f ){
		script.Tapshoes();
	}
	private void Selecthair( IFocusable f ){
		script.Taphair();
	}
	private void Selectglasses( IFocusable f ){
		script.Tapglasses();
	}
	
	private void Back(){
		// Pops this grid off the focus stack before handing control back to Customize.
		FocusController.instance.Pop();
		script.TapBack();
	}
	
	/// <summary>
	/// Searches direct children only and returns the first one whose name compares equal, or null;
	/// InitMenu needs a "Menu" child to exist.
	/// </summary>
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
