/*
 * Checks that input reaches the game's listeners. A scripted touch that begins, moves and ends
 * must reach the TouchTap, TouchHeld and TouchRelease listeners, in that order, each at that
 * phase's position. Pad axes pushed past their threshold must give one direction code per push.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class InputTests
{
	static List<InputEventCode> Listen()
	{
		var codes = new List<InputEventCode>();
		// The list is subscribed to OnInput and never unsubscribed, so it gathers every code
		// InputCenter raises after this call.
		InputCenter.instance.OnInput += codes.Add;
		return codes;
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
		// The Messenger's listener table is static and shared across tests, so the finally removes
		// all three listeners even if the run throws.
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
		// Vertical axis held up, released, held down at -0.9, then released, each for half a
		// second. That is two pushes, so UP then DOWN, with no repeats while a push is held.
		foreach (float v in new[] { 1f, 0f, -0.9f, 0f })
		{
			Input.SetAxis("PadLeftVertical", v);
			Fresh.Run(0.5f);
		}
		Input.SetAxis("PadLeftHorizontal", 0.6f); // held just past the threshold: still once
		Fresh.Run(0.5f);
		Assert.Equal(new[] { InputEventCode.UP, InputEventCode.DOWN, InputEventCode.RIGHT }, codes);
		// The last input came from a pad axis, so the current input type must be PAD.
		Assert.Equal(InputType.PAD, InputCenter.instance.currentInputType);
	}
}
