using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
	/// <summary>Points PlayerPrefs at a new empty file and starts the host at scene 0.</summary>
	public static void Start()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Host.Start();
	}

	public static void Run(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end - 1e-4f) Engine.Step();
	}
}
