// The input objects every scene holds: the game's input centre (keyboard and pad), the focus stack it feeds, and the touch controller that turns touches into Messenger events.
using UnityEngine;

public static class InputSetup
{
	public static void Add()
	{
		Scenes.Make("InputCenter", typeof(InputCenter));
		Scenes.Make("FocusController", typeof(FocusController));
		Scenes.Make("InputController", typeof(InputController));
	}
}
