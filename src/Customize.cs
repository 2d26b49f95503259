/*
 * Awake loads each slide's index from Interface, subscribes to the touch messages and shows the
 * Shirts list. A tap is sphere-cast from the front end's GUI camera, and the name of the object
 * hit picks a Tap method by message: an object named "glasses" reaches Tapglasses and then
 * Show("Glasses"). The tap also goes on to the shown slide. Show and TapBack first write every
 * slide's index back to Interface and save it. Stop unsubscribes, tells the children to fade their
 * text and destroys the menu two seconds later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Customize menu: one clothing list (CustomizeSlide) per category, the one tapped is slid in.
/// The item chosen in each list goes to Interface's Selected*Index and is saved when another
/// category is picked and on the way back; a locked item keeps the last free one.
/// </summary>
public class Customize : MonoBehaviour
{
	/// <summary>
	/// Each slide's object name must be one of the category names that Show, GetSelected and
	/// SetSelected compare against, such as "Shirts" or "Balls".
	/// </summary>
	public CustomizeSlide[] Items;
	public float ShownX = 0;
	public float HiddenX = 1000;
	
	FrontendController FE;
	CustomizeSlide Current;
	/// <summary>
	/// Set by Stop; from then on Show, TapBack and slide taps do nothing, while held and release
	/// touches still reach the current slide.
	/// </summary>
	bool Exiting;
	
	void Awake ()
	{
		FE = FrontendController.instance;
		
		foreach(CustomizeSlide slide in Items)
			slide.SetIndex(GetSelected(slide.name));
		
		Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
		Messenger<TouchInformation>.AddListener("TouchHeld", TouchHeld);
		Messenger<TouchInformation>.AddListener("TouchRelease", TouchRelease);
		
		Show("Shirts");
	}
	
	void Stop ()
	{
		Exiting = true;
		Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
		Messenger<TouchInformation>.RemoveListener("TouchHeld", TouchHeld);
		Messenger<TouchInformation>.RemoveListener("TouchRelease", TouchRelease);
		gameObject.BroadcastMessage("FadeOffText", SendMessageOptions.DontRequireReceiver);
		StartCoroutine("WaitAndFade");
	}
	
	IEnumerator WaitAndFade ()
	{
		yield return new WaitForSeconds(2f);
		Destroy(gameObject);
	}
	
	void TouchTap (TouchInformation TI)
	{
		Ray ray = FE.GuiCamera.ScreenPointToRay(TI.Position);
		RaycastHit hit;
		if(Physics.SphereCast(ray, 0.1f, out hit, 200f))
			gameObject.SendMessage("Tap" + hit.transform.gameObject.name, SendMessageOptions.DontRequireReceiver);
		
		if(!Exiting)
			Current.TouchTap(TI);
	}
	
	void TouchHeld (TouchInformation TI)
	{
		Current.TouchHeld(TI);
	}
	
	void TouchRelease (TouchInformation TI)
	{
		Current.TouchRelease(TI);
	}
	
	public void Tapglasses () { Show("Glasses"); }
	public void Tapshoes () { Show("Shoes"); }
	public void Tapshirt () { Show("Shirts"); }
	public void Taphair () { Show("Hair"); }
	public void Tapearrings () { Show("Earings"); }
	public void Tapshorts () { Show("Shorts"); }
	public void Tapball () { Show("Balls"); }
	
	public void TapBack ()
	{
		if(Exiting)
			return;
		
		Apply();
		gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.MainMenu, SendMessageOptions.DontRequireReceiver);
		FrontendController.instance.AudioExitMenu();
	}
	
	void Show (string slideName)
	{
		if(Exiting)
			return;
		
		// Current is null only on the first Show from Awake, so nothing is saved before a slide
		// has been shown.
		if(Current != null)
			Apply();
		
		// A name that matches no slide hides every slide and leaves Current unchanged.
		foreach(CustomizeSlide slide in Items)
		{
			Vector3 pos = slide.transform.localPosition;
			pos.x = HiddenX;
			if(slide.name == slideName)
			{
				pos.x = ShownX;
				Current = slide;
			}
			slide.transform.localPosition = pos;
		}
	}
	
	void Apply ()
	{
		foreach(CustomizeSlide slide in Items)
			SetSelected(slide.name, slide.GetIndex());
		
		Interface.instance.SaveClothingData();
	}
	
	int GetSelected (string slideName)
	{
		switch(slideName)
		{
		case "Glasses": return Interface.SelectedGlassesIndex;
		case "Shoes": return Interface.SelectedBootIndex;
		case "Shirts": return Interface.SelectedShirtIndex;
		case "Hair": return Interface.SelectedHairIndex;
		case "Earings": return Interface.SelectedEaringsIndex;
		case "Shorts": return Interface.SelectedShortsIndex;
		}
		// Any other name, "Balls" included, reads the football index.
		return Interface.SelectedFootballIndex;
	}
	
	void SetSelected (string slideName, int index)
	{
		switch(slideName)
		{
		case "Glasses": Interface.SelectedGlassesIndex = index; break;
		case "Shoes": Interface.SelectedBootIndex = index; break;
		case "Shirts": Interface.SelectedShirtIndex = index; break;
		case "Hair": Interface.SelectedHairIndex = index; break;
		case "Earings": Interface.SelectedEaringsIndex = index; break;
		case "Shorts": Interface.SelectedShortsIndex = index; break;
		case "Balls": Interface.SelectedFootballIndex = index; break;
		}
	}
}
