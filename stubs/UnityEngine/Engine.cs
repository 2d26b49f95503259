// Stand-in for the engine's player loop: the scene's objects, Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate, coroutines, Invoke, end-of-frame Destroy and level loading through the host's scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static object pendingLevel;
		static int loading;
		static int scopeStart;

		class Invocation { public MonoBehaviour owner; public string method; public double time; }

		/// <summary>The host's scene list, in build order.</summary>
		public static string[] levels = new string[0];
		/// <summary>The host's builder: makes the objects of the scene with this index and name.</summary>
		public static Action<int, string> buildScene;
		/// <summary>The length of one step of the fixed-step loop, in seconds of game time.</summary>
		public static float step = 1f / 30f;
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static bool quitRequested;

		internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

		/// <summary>Every object of the scene, active or not (inside MakePrefab: the prefab's objects only).</summary>
		public static List<GameObject> AllObjects() { return objects.GetRange(scopeStart, objects.Count - scopeStart); }

		internal static void Register(GameObject root, bool hierarchy)
		{
			if (!root.registered) { root.registered = true; objects.Add(root); }
			if (hierarchy) foreach (Transform child in root.transform.children) Register(child.gameObject, true);
		}

		/// <summary>Objects made inside this call are prefabs: outside the scene, not woken, found only by reference.</summary>
		public static T MakePrefab<T>(Func<T> make)
		{
			loading++;
			int before = objects.Count, outerScope = scopeStart;
			scopeStart = before;
			try { return make(); }
			finally
			{
				for (int i = objects.Count - 1; i >= before; i--) { objects[i].registered = false; objects.RemoveAt(i); }
				scopeStart = outerScope;
				loading--;
			}
		}

		internal static void Awaken(GameObject go) { Awaken(go, true); }

		internal static void Awaken(GameObject go, bool hierarchy)
		{
			if (loading > 0 || !go.registered) return;
			if (go.activeSelf)
				foreach (Component c in go.components.ToArray()) AwakenComponent(c);
			if (hierarchy) foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject, true);
		}

		internal static void AwakenComponent(Component c)
		{
			var b = c as Behaviour;
			if (loading > 0 || b == null || !c.gameObject.activeSelf || !c.gameObject.registered) return;
			if (!b.awoken) { b.awoken = true; Messages.Call(b, "Awake", null); }
			if (b.enabled && !c.destroyed) Messages.Call(b, "OnEnable", null);
		}

		internal static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				var b = c as Behaviour;
				if (b != null && b.awoken && b.enabled) Messages.Call(b, "OnDisable", null);
			}
			coroutines.RemoveAll(r => r.owner.gameObject == go);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		internal static List<Object> FindAll(Type type, bool inactiveToo)
		{
			var list = new List<Object>();
			foreach (GameObject go in objects)
			{
				if (!inactiveToo && !go.activeSelf) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in objects)
			{
				if (go.name != parts[0] || go.destroyed) continue;
				if (rooted && go.transform.parent != null) continue;
				Transform t = parts.Length == 1 ? go.transform : go.transform.FindChild(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeSelf) return t.gameObject;
			}
			return null;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) { return StartCoroutine(owner, routine, null); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.waitingFor = y as Coroutine;
			co.wakeTime = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : Time.now;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && co.methodName == methodName) co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || co.owner.gameObject.destroyed) { co.done = true; continue; }
				if (co.waitingFor != null && !co.waitingFor.done) continue;
				if (co.wakeTime > Time.now + 1e-5 * Time.timeScale) continue;
				Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invocations.Add(new Invocation { owner = owner, method = method, time = Time.now + time });
		}

		static void RunInvocations()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (i.owner.destroyed) { invocations.Remove(i); continue; }
				if (i.time > Time.now + 1e-5 * Time.timeScale) continue;
				invocations.Remove(i);
				if (i.owner.gameObject.activeSelf) Messages.Call(i.owner, i.method, null);
			}
		}

		// ---- destroying ----

		internal static void QueueDestroy(Object obj) { QueueDestroy(obj, 0f); }

		internal static void QueueDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.activeSelf && go.registered) Disable(go);
				foreach (Component c in go.components.ToArray())
				{
					var b = c as Behaviour;
					if (b != null && b.awoken) Messages.Call(b, "OnDestroy", null);
					c.destroyed = true;
				}
				go.transform.SetParentLocal(null);
				go.destroyed = true;
				objects.Remove(go);
				coroutines.RemoveAll(r => r.owner.gameObject == go);
				return;
			}
			var comp = obj as Component;
			if (comp != null)
			{
				var b = comp as Behaviour;
				if (b != null && b.awoken && b.enabled && comp.gameObject.activeSelf) Messages.Call(b, "OnDisable", null);
				if (b != null && b.awoken) Messages.Call(b, "OnDestroy", null);
				comp.gameObject.components.Remove(comp);
				coroutines.RemoveAll(r => r.owner == comp);
			}
			obj.destroyed = true;
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> p in pendingDestroy.ToArray())
			{
				if (p.Value > Time.now + 1e-5 * Time.timeScale) continue;
				pendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
		}

		// ---- levels ----

		internal static void QueueLoad(object level) { pendingLevel = level; }

		/// <summary>Empties the scene (objects kept by DontDestroyOnLoad stay) and has the host build the level.</summary>
		public static void LoadLevelNow(object level)
		{
			int index = level is int ? (int)level : Array.IndexOf(levels, (string)level);
			if (index < 0 || index >= levels.Length) { Debug.LogError("Level '" + level + "' couldn't be loaded because it is not in the host's scene list."); return; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
			invocations.RemoveAll(i => i.owner.destroyed);
			loadedLevel = index;
			loadedLevelName = levels[index];
			Debug.Log("Loading level " + index + " '" + levels[index] + "'");
			int before = objects.Count;
			loading++;
			try { if (buildScene != null) buildScene(index, levels[index]); }
			finally { loading--; }
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Awaken(go);
			foreach (GameObject go in objects.ToArray()) Messages.Send(go, "OnLevelWasLoaded", index);
		}

		// ---- the frame ----

		/// <summary>Runs one frame of the fixed-step loop.</summary>
		public static void Step()
		{
			Time.Advance(step);
			Input.BeginFrame();
			ForEachBehaviour(b =>
			{
				if (!b.started) { b.started = true; Messages.Call(b, "Start", null); }
			});
			// FixedUpdate runs exactly once per Step here, while Unity may run it zero or several
			// times in a frame.
			CallStarted("FixedUpdate");
			CallStarted("Update");
			RunInvocations();
			RunCoroutines();
			CallStarted("LateUpdate");
			// Animation and audio advance after LateUpdate here; Unity evaluates animations
			// between Update and LateUpdate, so an animation event lands after that frame's
			// LateUpdate instead of before it.
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf) foreach (Component c in go.components.ToArray()) if (!c.destroyed) c.Tick(Time.deltaTime);
			RunDestroys();
			Input.EndFrame();
			if (pendingLevel != null) { object l = pendingLevel; pendingLevel = null; LoadLevelNow(l); }
		}

		/// <summary>A script made during the Start pass waits for its own Start (next frame) before its first update.</summary>
		static void CallStarted(string message)
		{
			ForEachBehaviour(b => { if (b.started) Messages.Call(b, message, null); });
		}

		static void ForEachBehaviour(Action<MonoBehaviour> action)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeSelf || go.destroyed) continue;
				foreach (Component c in go.components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b != null && b.enabled && b.awoken && !b.destroyed && go.activeSelf) action(b);
				}
			}
		}

		/// <summary>Sends OnApplicationQuit to every script, as the engine does on quitting.</summary>
		public static void Quit()
		{
			// Only OnApplicationQuit is sent and the objects stay; Unity then goes on to destroy
			// them, with OnDisable and OnDestroy.
			foreach (GameObject go in objects.ToArray()) Messages.Send(go, "OnApplicationQuit", null);
		}

		/// <summary>Empties everything: objects, coroutines, clocks, input (for a fresh start of the host).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear();
			scopeStart = 0;
			coroutines.Clear();
			invocations.Clear();
			pendingDestroy.Clear();
			pendingLevel = null;
			loadedLevel = -1;
			loadedLevelName = "";
			quitRequested = false;
			Time.Reset();
			Input.Reset();
		}
	}
}
