using UnityEngine;

/// <summary>
/// The quit confirmation: hidden until asked, then Yes quits and No hides it again, by focus
/// (QuitMenuFocus) or by a tap on the answer.
/// </summary>
public class QuitMenu : MonoBehaviour
{
	bool Showing;
	
	void Start ()
	{
		Show(false);
	}
	
	public void ShowConfirmQuit ()
	{
		Show(true);
		Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
	}
	
	public void HideConfirmQuit ()
	{
		if(Showing)
			Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
		Show(false);
	}
	
	void Show (bool show)
	{
		Showing = show;
		foreach(Transform child in transform)
			child.gameObject.SetActiveRecursively(show);
	}
	
	void TouchTap (TouchInformation TI)
	{
		Ray ray = FrontendController.instance.GuiCamera.ScreenPointToRay(TI.Position);
		RaycastHit hit;
		if(Physics.SphereCast(ray, 0.1f, out hit, 200f) && hit.transform.IsChildOf(transform))
			gameObject.SendMessage("Tap" + hit.transform.gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
	
	void TapYes ()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// The menu was shown with its focus pushed (MainMenuFocus), so a tap on No takes it off too.
	/// </summary>
	void TapNo ()
	{
		FocusController.instance.Pop();
		HideConfirmQuit();
	}
}
