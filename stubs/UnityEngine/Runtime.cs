// Stand-in for UnityEngine's Time, Application, Debug, Screen and SystemInfo: clocks driven by the host's fixed step, level loading through the host, a readable log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Time
	{
		static float scale = 1f;
		/// <summary>The clocks are kept in double, as the engine keeps them, so a near-frozen step still adds up.</summary>
		internal static double now, realNow;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)realNow; } }
		public static float timeScale { get { return scale; } set { scale = Mathf.Max(0f, value); } }

		internal static void Advance(float step)
		{
			realNow += step;
			deltaTime = step * scale;
			now += deltaTime;
		}

		internal static void Reset() { scale = 1f; now = realNow = 0; deltaTime = 0f; }
	}

	public sealed class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		public static void LoadLevel(int index) { Engine.QueueLoad(index); }
		public static void LoadLevel(string name) { Engine.QueueLoad(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { Engine.QueueLoad(levelName); return new AsyncOperation(); }
		public static AsyncOperation LoadLevelAsync(int index) { Engine.QueueLoad(index); return new AsyncOperation(); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quitRequested = true;
		}
	}

	public sealed class Debug
	{
		/// <summary>Every line logged since the start; the host prints them.</summary>
		public static readonly List<string> lines = new List<string>();
		/// <summary>Called with each line as it is logged.</summary>
		public static Action<string> onLog;

		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			lines.Add(line);
			if (onLog != null) onLog(line);
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		/// <summary>
		/// Only logs a line in this stub; Unity pauses the editor here and does nothing in a built
		/// player.
		/// </summary>
		public static void Break() { Write("", "Debug.Break"); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public enum ScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }

	public enum DeviceOrientation { Unknown = 0, LandscapeLeft = 3, LandscapeRight = 4 }

	public sealed class Screen
	{
		public static int width = 480;
		public static int height = 320;
		public static bool fullScreen;
		public static bool showCursor = true;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

		/// <summary>
		/// Always the same two sizes in this stub; Unity lists the sizes the display supports.
		/// </summary>
		public static Resolution[] resolutions
		{
			get
			{
				return new Resolution[] {
					new Resolution { width = 480, height = 320 },
					new Resolution { width = 1024, height = 768 },
				};
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// Takes effect at once in this stub; in Unity the new size applies at the end of the
			// current frame.
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public sealed class SystemInfo
	{
		/// <summary>
		/// Fixed values in this stub, not read from any graphics device.
		/// </summary>
		public static int graphicsMemorySize { get { return 256; } }
		public static string graphicsDeviceName { get { return "Host stand-in"; } }
	}
}
