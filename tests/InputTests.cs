using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class InputTests
{
	/// <summary>The handlers a menu's SELECT bindings are made for, by name, as MainMenuFocus makes them.</summary>
	class Menu
	{
		public string picked;
		public void SelectShuffle() { picked = "Shuffle"; }
		public void SelectTour() { picked = "Tour"; }
		public void SelectCustomize() { picked = "Customize"; }
	}

	/// <summary>One frame with the button down, one with it up, as the host's `down`/`up` lines do.</summary>
	static void Press(string button)
	{
		Input.SetButton(button, true);
		Fresh.Run(Engine.step);
		Input.SetButton(button, false);
		Fresh.Run(Engine.step);
	}

	static List<InputEventCode> Listen()
	{
		var codes = new List<InputEventCode>();
		InputCenter.instance.OnInput += codes.Add;
		return codes;
	}

	[Fact]
	public void FocusListMovesSkipsADisabledItemSelectsAndCancelPops()
	{
		Fresh.Start();
		Fresh.Run(Engine.step);
		var menu = new Menu();
		var list = new ObjectFocusList("main.menu.left", 0);
		list.OnInitBindings += f =>
		{
			f.bindings.AddBinding(InputEventCode.UP, list.ChangeToPreviousChild);
			f.bindings.AddBinding(InputEventCode.DOWN, list.ChangeToNextChild);
			f.bindings.AddBinding(InputEventCode.CANCEL, FocusController.instance.Pop);
		};
		string[] names = { "Shuffle", "Tour", "Customize" };
		for (int i = 0; i < names.Length; i++)
		{
			MonoFocusable item = new GameObject(names[i]).AddComponent<MonoFocusable>();
			item.id = "main.menu." + names[i];
			item.index = i;
			item.disabled = names[i] == "Tour";
			item.bindings.AddBinding(InputEventCode.SELECT, Delegate.CreateDelegate(typeof(BindingDelegate), menu, "Select" + names[i]) as BindingDelegate);
			list.AddChild(item);
		}
		list.InitBindings();
		list.RequestInitialIndex(0);
		FocusController.instance.Push(list, true);

		Press("KeyboardDown");
		Assert.Equal(2, list.current);
		Press("KeyboardUp");
		Assert.Equal(0, list.current);
		Press("KeyboardDown");
		Press("KeyboardSelect");
		Assert.Equal("Customize", menu.picked);
		Press("KeyboardCancel");
		IFocusable found;
		Assert.False(FocusController.instance.Find("main.menu.left", out found));
	}

	[Fact]
	public void TouchBeganMovedEndedReachTheTouchListenersAtTheirPositions()
	{
		var got = new List<string>();
		Callback<TouchInformation> tap = t => got.Add("tap " + t.Position.x + "," + t.Position.y);
		Callback<TouchInformation> held = t => got.Add("held " + t.Position.x + "," + t.Position.y);
		Callback<TouchInformation> release = t => got.Add("release " + t.Position.x + "," + t.Position.y);
		Messenger<TouchInformation>.AddListener("TouchTap", tap);
		Messenger<TouchInformation>.AddListener("TouchHeld", held);
		Messenger<TouchInformation>.AddListener("TouchRelease", release);
		try
		{
			PlayerPrefs.path = Path.GetTempFileName();
			string script = "1 touch 0 Began 100 200\n1.2 touch 0 Moved 150 210\n1.4 touch 0 Ended 150 210\n";
			Host.Run(Host.ReadScript(new StringReader(script)), 2f, s => { });
		}
		finally
		{
			Messenger<TouchInformation>.RemoveListener("TouchTap", tap);
			Messenger<TouchInformation>.RemoveListener("TouchHeld", held);
			Messenger<TouchInformation>.RemoveListener("TouchRelease", release);
		}
		Assert.Equal(new[] { "tap 100,200", "held 150,210", "release 150,210" }, got);
	}

	[Fact]
	public void AnAxisHeldPastItsThresholdFiresOncePerPush()
	{
		Fresh.Start();
		var codes = Listen();
		foreach (float v in new[] { 1f, 0f, -0.9f, 0f })
		{
			Input.SetAxis("PadLeftVertical", v);
			Fresh.Run(0.5f);
		}
		Assert.Equal(new[] { InputEventCode.UP, InputEventCode.DOWN }, codes);
		Assert.Equal(InputType.PAD, InputCenter.instance.currentInputType);
	}

	[Fact]
	public void AnAxisHeldJustPastItsThresholdStillFiresOnce()
	{
		Fresh.Start();
		var codes = Listen();
		Input.SetAxis("PadLeftHorizontal", 0.6f);
		Fresh.Run(0.5f);
		Assert.Equal(new[] { InputEventCode.RIGHT }, codes);
	}
}
