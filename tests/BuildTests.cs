/*
 * Two checks of the running game. A host script prints the screen at 1, 4, 7 and 10 s of a 12.5 s
 * run, and the output must show all four intro splash textures, with level 2, the front end,
 * loaded at the end. Messenger listeners must be called until they are removed. A broadcast that
 * requires a listener but has none must throw, as must one whose argument type differs from the
 * registered listener's.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void IntroShowsFourSplashesThenLoadsTheFrontEnd()
	{
		// Points the saves at a new, empty temp file, so preferences left by an earlier test
		// cannot change the intro.
		PlayerPrefs.path = Path.GetTempFileName();
		var seen = "";
		Host.Run(Host.ReadScript(new StringReader("1 screen\n4 screen\n7 screen\n10 screen\n")), 12.5f, s => seen += s);
		for (int i = 0; i < 4; i++) Assert.Contains("texture Intro: Splash" + i, seen);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("0Frontend_old", Application.loadedLevelName);
	}

	[Fact]
	public void MessengerCallsListenersUntilRemovedAndRejectsAnotherSignature()
	{
		int got = 0;
		Callback<int> add = v => got += v;
		Messenger<int>.AddListener("test.add", add);
		Messenger<int>.Broadcast("test.add", 3);
		Messenger<int>.RemoveListener("test.add", add);
		Messenger<int>.Broadcast("test.add", 4);
		Assert.Equal(3, got);

		// With no listener and the default mode this broadcast must pass silently; only
		// REQUIRE_LISTENER turns the same case into an exception.
		Messenger.Broadcast("test.nobody");
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("test.nobody", MessengerMode.REQUIRE_LISTENER));

		Messenger<int>.AddListener("test.typed", add);
		Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger<string>.Broadcast("test.typed", "x"));
		Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.AddListener("test.typed", () => { }));
	}
}
