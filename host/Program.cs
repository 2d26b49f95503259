// The start of the game: the engine's host part. Runs the fixed-step loop from scene 0, feeds timed input from a script or stdin, prints the engine log and, on request, what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// A touch queued for the game time at which FeedTouches hands it to Input; tap, hold and swipe all
/// use finger 0.
/// </summary>
public static class Host
{
	class Scheduled { public float time; public int finger; public TouchPhase phase; public Vector2 position; }

	/// <summary>
	/// Touches queued by Apply and not yet delivered; FeedTouches removes each one as it delivers
	/// it.
	/// </summary>
	static readonly List<Scheduled> touchEvents = new List<Scheduled>();
	/// <summary>
	/// Last position of each finger that is down, used for deltaPosition and for Stationary
	/// reports; a finger leaves the map on Ended or Canceled.
	/// </summary>
	static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();

	public static int Main(string[] args)
	{
		string script = null;
		float seconds = -1f;
		// Each of --seconds, --prefs and --seed consumes the following argument; any other
		// argument is taken as the script path, and the last one wins.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seconds") seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--prefs") PlayerPrefs.path = args[++i];
			else if (args[i] == "--seed") UnityEngine.Random.seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
			else script = args[i];
		}
		Debug.onLog = line => System.Console.WriteLine("[" + Time.realtimeSinceStartup.ToString("F2", CultureInfo.InvariantCulture) + "] " + line);
		// With no script path, or with "-", the script is read from standard input.
		TextReader input = script == null || script == "-" ? System.Console.In : new StreamReader(script);
		Run(ReadScript(input), seconds, System.Console.WriteLine);
		return 0;
	}

	/// <summary>Empties the engine and loads scene 0.</summary>
	public static void Start()
	{
		Engine.Reset();
		// Clearing the touch queue and finger map keeps a second Run from replaying touches left
		// over from the first.
		touchEvents.Clear();
		fingers.Clear();
		// The scene list and builder hooks are set before LoadLevelNow(0), which builds scene 0
		// through them.
		Engine.levels = Scenes.Names();
		Engine.buildScene = Scenes.Build;
		Resources.prefabs = Scenes.Prefab;
		Engine.LoadLevelNow(0);
	}

	public static List<string[]> ReadScript(TextReader reader)
	{
		var lines = new List<string[]>();
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			lines.Add(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}
		return lines;
	}

	/// <summary>Starts the game and runs it until the script's last line plus a second, or for the seconds given.</summary>
	public static void Run(List<string[]> script, float seconds, Action<string> output)
	{
		Start();
		float end = seconds;
		// Without --seconds, the run lasts one second past the latest script time and at least one
		// second: lines at 0.5 and 2.5 give an end of 3.5, and an empty script gives 1.
		if (end < 0f) { end = 1f; foreach (string[] l in script) end = Math.Max(end, Number(l[0]) + 1f); }
		int next = 0;
		while (Time.realtimeSinceStartup < end - 1e-4f && !Engine.quitRequested)
		{
			// now is the clock at the end of the frame about to be stepped, so with a 0.02 step
			// and the clock at 0.98, a line timed 1.0 is applied before this step.
			float now = Time.realtimeSinceStartup + Engine.step;
			// Lines are taken in file order, and the loop stops at the first one not yet due, so a
			// line placed after a later-timed one waits for it.
			while (next < script.Count && Number(script[next][0]) <= now + 1e-4f)
			{
				// On "quit", Apply has already called Engine.Quit, so returning here skips both
				// the remaining lines and the check after the loop.
				if (!Apply(script[next], output)) return;
				next++;
			}
			FeedTouches(now);
			Engine.Step();
		}
		if (Engine.quitRequested) Engine.Quit();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>One line of the script: "TIME VERB ARGS". Returns false on "quit".</summary>
	static bool Apply(string[] l, Action<string> output)
	{
		float t = Number(l[0]);
		switch (l[1])
		{
			case "down":
			case "up":
				KeyCode key;
				// A name that parses as a KeyCode sets that key; any other name sets a named input
				// button.
				if (Enum.TryParse(l[2], out key)) Input.SetKey(key, l[1] == "down");
				else Input.SetButton(l[2], l[1] == "down");
				break;
			case "axis": Input.SetAxis(l[2], Number(l[3])); break;
			// The rest of the line is rejoined with single spaces, because the split dropped empty
			// entries, and the escapes \n and \b become a newline and a backspace.
			case "type": Input.Type(string.Join(" ", l, 2, l.Length - 2).Replace("\\n", "\n").Replace("\\b", "\b")); break;
			case "tap":
				// A tap begins at its time and ends one engine step later.
				Touch(t, 0, TouchPhase.Began, Number(l[2]), Number(l[3]));
				Touch(t + Engine.step, 0, TouchPhase.Ended, Number(l[2]), Number(l[3]));
				break;
			case "hold":
				Touch(t, 0, TouchPhase.Began, Number(l[2]), Number(l[3]));
				Touch(t + Number(l[4]), 0, TouchPhase.Ended, Number(l[2]), Number(l[3]));
				break;
			case "swipe":
				float duration = l.Length > 6 ? Number(l[6]) : 0.2f;
				// With a 0.02 step and the default 0.2 duration, this gives 10 Moved events at
				// t+0.02 through t+0.2, the last one on the end point, then Ended at t+0.22.
				int steps = Math.Max(1, (int)Math.Round(duration / Engine.step));
				Touch(t, 0, TouchPhase.Began, Number(l[2]), Number(l[3]));
				for (int i = 1; i <= steps; i++)
				{
					float f = (float)i / steps;
					Touch(t + i * Engine.step, 0, TouchPhase.Moved, Mathf.Lerp(Number(l[2]), Number(l[4]), f), Mathf.Lerp(Number(l[3]), Number(l[5]), f));
				}
				Touch(t + (steps + 1) * Engine.step, 0, TouchPhase.Ended, Number(l[4]), Number(l[5]));
				break;
			case "touch":
				Touch(t, int.Parse(l[2]), (TouchPhase)Enum.Parse(typeof(TouchPhase), l[3]), Number(l[4]), Number(l[5]));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(Number(l[2]), Number(l[3]), 0f);
				// The button counts as held only when the fourth word is "down"; any other mouse
				// line releases it.
				Input.SetMouseButton(l.Length > 4 && l[4] == "down");
				break;
			case "screen": output(Screen()); break;
			case "load": Application.LoadLevel(string.Join(" ", l, 2, l.Length - 2)); break;
			case "level": Match.Play(int.Parse(l[2])); break;
			case "quit": Engine.Quit(); return false;
			default: Debug.LogWarning("Host: unknown script verb " + l[1]); break;
		}
		return true;
	}

	static void Touch(float time, int finger, TouchPhase phase, float x, float y)
	{
		touchEvents.Add(new Scheduled { time = time, finger = finger, phase = phase, position = new Vector2(x, y) });
	}

	/// <summary>Each finger takes its earliest due event this frame; a finger that is down and has none stays put.</summary>
	static void FeedTouches(float now)
	{
		var touches = new List<Touch>();
		var done = new HashSet<int>();
		// Sorting by time lets the single pass below give each finger its earliest due event; the
		// loop runs over a copy so delivered events can be removed.
		touchEvents.Sort((a, b) => a.time.CompareTo(b.time));
		foreach (Scheduled e in touchEvents.ToArray())
		{
			// A finger gets at most one event per frame, so a Began and an Ended due in the same
			// frame arrive on consecutive frames.
			if (e.time > now + 1e-4f || done.Contains(e.finger)) continue;
			done.Add(e.finger);
			touchEvents.Remove(e);
			Vector2 last;
			// A finger's first event has no previous position, so its delta is zero.
			if (!fingers.TryGetValue(e.finger, out last)) last = e.position;
			touches.Add(new Touch { fingerId = e.finger, phase = e.phase, position = e.position, deltaPosition = e.position - last, deltaTime = Engine.step, tapCount = 1 });
			if (e.phase == TouchPhase.Ended || e.phase == TouchPhase.Canceled) fingers.Remove(e.finger);
			else fingers[e.finger] = e.position;
		}
		foreach (KeyValuePair<int, Vector2> f in fingers)
			if (!done.Contains(f.Key))
				touches.Add(new Touch { fingerId = f.Key, phase = TouchPhase.Stationary, position = f.Value, deltaTime = Engine.step, tapCount = 1 });
		touches.Sort((a, b) => a.fingerId.CompareTo(b.fingerId)); // each finger keeps its place in Input.touches
		Input.SetTouches(touches);
	}

	/// <summary>What is on screen in text form: texts of active text meshes and GUI texts, shown sprites and textures.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder("--- screen at " + Time.realtimeSinceStartup.ToString("F2", CultureInfo.InvariantCulture) + " (" + Application.loadedLevelName + ")\n");
		foreach (GameObject go in Engine.AllObjects())
		{
			// Inactive objects are skipped, and newlines in texts show as " | " so each entry
			// stays on one line.
			if (!go.active) continue;
			TextMesh tm = go.GetComponent<TextMesh>();
			if (tm != null && !string.IsNullOrEmpty(tm.text) && (go.renderer == null || go.renderer.enabled)) sb.Append("text ").Append(Path(go)).Append(": ").Append(tm.text.Replace("\n", " | ")).Append('\n');
			GUIText gt = go.GetComponent<GUIText>();
			if (gt != null && gt.enabled && !string.IsNullOrEmpty(gt.text)) sb.Append("gui text ").Append(Path(go)).Append(": ").Append(gt.text.Replace("\n", " | ")).Append('\n');
			GUITexture tex = go.GetComponent<GUITexture>();
			if (tex != null && tex.enabled && tex.texture != null) sb.Append("texture ").Append(Path(go)).Append(": ").Append(tex.texture.name).Append('\n');
			PackedSprite sprite = go.GetComponent<PackedSprite>();
			if (sprite != null && !sprite.IsHidden()) sb.Append("sprite ").Append(Path(go)).Append('\n');
		}
		return sb.ToString();
	}

	public static string Path(GameObject go)
	{
		string path = go.name;
		// Walks up the parents and prepends each name, so an object "2" under "Buttons" under root
		// "GUI" gives "GUI/Buttons/2".
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}
}
