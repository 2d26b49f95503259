// Stand-in for UnityEngine's Input: buttons, axes, keys, touches and the mouse, as the host sets them each step.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds what the host sets through the Set methods and Type, and EndFrame copies this frame's
	/// state into the last-frame copies so the Down and Up queries compare the two; BeginFrame
	/// hands the typed text to inputString once.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2,
	}

	public sealed class Input
	{
		static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
		static readonly Dictionary<string, bool> lastButtons = new Dictionary<string, bool>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static readonly List<Touch> touchList = new List<Touch>();
		static bool mouse, lastMouse;
		static string typed = "";

		public static Vector3 mousePosition { get; set; }
		public static string inputString { get; private set; }
		public static DeviceOrientation deviceOrientation { get; set; }

		// ---- what the host sets ----

		public static void SetButton(string name, bool down) { buttons[name] = down; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetMouseButton(bool down) { mouse = down; }
		public static void Type(string text) { typed += text; }
		/// <summary>The touches of the coming frame (phases as the host gives them).</summary>
		public static void SetTouches(IEnumerable<Touch> touches) { touchList.Clear(); touchList.AddRange(touches); }

		internal static void BeginFrame() { inputString = typed; typed = ""; }

		internal static void EndFrame()
		{
			lastButtons.Clear();
			foreach (KeyValuePair<string, bool> b in buttons) lastButtons[b.Key] = b.Value;
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			lastMouse = mouse;
		}

		internal static void Reset()
		{
			buttons.Clear(); lastButtons.Clear(); axes.Clear(); keys.Clear(); lastKeys.Clear(); touchList.Clear();
			mouse = lastMouse = false; typed = ""; inputString = "";
		}

		// ---- what the game reads ----

		static bool Button(Dictionary<string, bool> set, string name) { bool v; return set.TryGetValue(name, out v) && v; }

		public static bool GetButton(string buttonName) { return Button(buttons, buttonName); }
		public static bool GetButtonDown(string buttonName) { return Button(buttons, buttonName) && !Button(lastButtons, buttonName); }
		public static bool GetButtonUp(string buttonName) { return !Button(buttons, buttonName) && Button(lastButtons, buttonName); }

		/// <summary>
		/// An axis that was never set reads as 0 in this stub, unlike Unity, which throws for an
		/// axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }

		public static bool anyKeyDown
		{
			get
			{
				foreach (KeyCode k in keys) if (!lastKeys.Contains(k)) return true;
				foreach (KeyValuePair<string, bool> b in buttons) if (b.Value && !Button(lastButtons, b.Key)) return true;
				return (mouse && !lastMouse) || inputString.Length > 0;
			}
		}

		/// <summary>
		/// Only button 0 is tracked here, so buttons 1 and 2 always read false, unlike Unity, which
		/// reports all three.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && lastMouse; }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}
}
