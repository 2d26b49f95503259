// The host's scene list (build order and names) and a builder per scene: the objects the scripts look up, as blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>The venues of EndResults' scene table, in the order of ESCENES.</summary>
	public static readonly string[] Locations = {
		"Barcelona", "Boxes", "London Night", "LXs", "LX Factory", "Madrid", "Montmartre", "Paris Night", "Santa Monica",
		"San Francisco", "Skatepark", "Tokyo", "Old Tokyo", "Skatepark Tutorial", "Rome", "Veneza", "Favela", "Rio de Janeiro",
	};

	public static string[] Names()
	{
		var names = new List<string> { "Intro", "0Frontend", "0Frontend_old" };
		names.AddRange(Locations);
		foreach (string l in Locations) names.Add(l + " Battle");
		names.Add("Tools"); // host-only: the dev scripts no shipped scene holds (Tools.Bench)
		return names.ToArray();
	}

	public static void Build(int index, string name)
	{
		InputSetup.Add();
		if (index > 0) Services.Make();
		if (name == "Intro") Intro();
		if (name == "0Frontend" || name == "0Frontend_old") FrontEnd.Build(name);
		if (name == "0Frontend_old") Tools.FrontEnd(); // last for this scene: reuses the GuiController and InputController a builder before made
		if (name == "Tools") Tools.Bench();
		if (Array.IndexOf(Locations, name) >= 0 || name.EndsWith(" Battle")) Match.Build(name);
	}

	static void Intro()
	{
		Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		GameObject intro = Make("Intro", typeof(GUITexture), typeof(Intro));
		var script = intro.GetComponent<Intro>();
		script.Splash0 = Blank("Splash0");
		script.Splash1 = Blank("Splash1");
		script.Splash2 = Blank("Splash2");
		script.Splash3 = Blank("Splash3");
	}

	/// <summary>The placeholder prefab that Resources.Load(path) returns, or null when the path is no prefab.</summary>
	public static UnityEngine.Object Prefab(string path)
	{
		return Services.Prefab(path) ?? Match.Prefab(path);
	}

	// ---- helpers for the builders ----

	/// <summary>A blank placeholder texture of a fixed size, where the art is missing.</summary>
	public static Texture Blank(string name)
	{
		return new Texture2D(1024, 768) { name = name };
	}

	/// <summary>Makes the object at a path such as "GUI/Buttons/2" (parents made as needed) with these components.</summary>
	public static GameObject Make(string path, params Type[] components)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject go = Engine.AllObjects().Find(o => o.name == parts[0] && o.transform.parent == null) ?? new GameObject(parts[0]);
		if (parts.Length > 1) go = Child(go, parts[1]);
		foreach (Type t in components) if (go.GetComponent(t) == null) go.AddComponent(t);
		return go;
	}

	/// <summary>The object at a path under a root, children made as needed.</summary>
	public static GameObject Child(GameObject root, string path)
	{
		GameObject go = root;
		foreach (string part in path.Split('/'))
		{
			Transform child = go.transform.FindChild(part);
			if (child == null)
			{
				var made = new GameObject(part);
				made.transform.parent = go.transform;
				child = made.transform;
			}
			go = child.gameObject;
		}
		return go;
	}
}
