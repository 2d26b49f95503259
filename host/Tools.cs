// The tools that ship in the scenes: the debug console and FPS counter placed in the front end, and the host-only "Tools" bench scene for the dev scripts that no shipped scene holds.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Tools
{
	/// <summary>Front end: the console on the scene's GuiController (made here when no builder before made one), the FPS counter, and an InputController when there is none.</summary>
	public static void FrontEnd()
	{
		if (Object.FindObjectOfType(typeof(InputController)) == null) Scenes.Make("InputController", typeof(InputController));
		GuiController gc = Gui();
		gc.NumObjects += 2; // the console's icon and its page
		Console console = Scenes.Make("Tools/Console", typeof(Console)).GetComponent<Console>();
		console.GC = gc;
		console.TopLevelObjects = new[] { console.gameObject };
		Scenes.Make("Tools/FPS", typeof(GUIText), typeof(FPS));
	}

	/// <summary>The scene's GuiController (tag "GuiController"), made with an orthographic camera and the placeholder prefab when there is none; its prefab gets the console's images.</summary>
	static GuiController Gui()
	{
		GameObject go = GameObject.FindWithTag("GuiController");
		GuiController gc = go == null ? null : go.GetComponent<GuiController>();
		if (gc == null)
		{
			go = Scenes.Make("GuiController", typeof(GuiController));
			go.tag = "GuiController";
			gc = go.GetComponent<GuiController>();
			gc.NumObjects = 0;
			gc.GuiCamera = Scenes.Make("GuiCamera", typeof(Camera)).camera;
			gc.GuiCamera.orthographic = true;
			gc.GuiObjectPreFab = GuiObjectPrefab();
		}
		Images(gc.GuiObjectPreFab.Image, "console", "white");
		return gc;
	}

	/// <summary>The placeholder GuiObject prefab: a GUIText for its text and a child PackedSprite on a 512x512 atlas for its image, hidden until used.</summary>
	public static GuiObject GuiObjectPrefab()
	{
		return Engine.MakePrefab(() =>
		{
			var go = new GameObject("GuiObject");
			GuiObject gui = go.AddComponent<GuiObject>();
			gui.Text = go.AddComponent<GUIText>();
			var image = new GameObject("Image");
			image.transform.parent = go.transform;
			image.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(512, 512) { name = "gui atlas" };
			gui.Image = image.AddComponent<PackedSprite>();
			gui.Image.Hide(true);
			return gui;
		});
	}

	/// <summary>Adds the named images the sprite lacks, each a 64x64 frame of its atlas.</summary>
	public static void Images(PackedSprite sprite, params string[] names)
	{
		var list = new List<UVAnimation>(sprite.animations);
		foreach (string n in names)
			if (sprite.GetAnim(n) == null)
				list.Add(new UVAnimation { name = n, frames = new[] { new SPRITE_FRAME { uvs = new Rect(list.Count % 8 * 0.125f, list.Count / 8 * 0.125f, 0.125f, 0.125f) } } });
		sprite.animations = list.ToArray();
	}

	/// <summary>The host-only "Tools" scene: each dev script on its own object with the inspector fields it reads.</summary>
	public static void Bench()
	{
		// The mapper plays its song itself a second after it starts; six key lights, one per beat key.
		GameObject mapper = Scenes.Make("BeatMapper", typeof(AudioSource), typeof(BeatMapper));
		mapper.audio.playOnAwake = false;
		mapper.audio.clip = new AudioClip { name = "song", length = 60f };
		var keys = new GUITexture[6];
		for (int i = 0; i < keys.Length; i++) keys[i] = Scenes.Make("BeatMapper/Key" + i, typeof(GUITexture)).guiTexture;
		mapper.GetComponent<BeatMapper>().textures = keys;

		Scenes.Make("AudioTest", typeof(AudioTest));
		LerpTest lerp = Place("LerpTest", 0f, 1f, 0f, typeof(LerpTest)).GetComponent<LerpTest>();
		lerp.a = Place("LerpA", 0f, 0f, 0f);
		lerp.b = Place("LerpB", 10f, 0f, 10f);
		GameObject gcTest = Scenes.Make("GameCenterTest", typeof(GUIText), typeof(GCTestObject));
		gcTest.GetComponent<GCTestObject>().statusText = gcTest.guiText;

		Scenes.Make("Wibble", typeof(MeshFilter), typeof(Wibble)).GetComponent<MeshFilter>().mesh.vertices =
			new[] { new Vector3(-1f, -1f, 0f), new Vector3(1f, -1f, 0f), new Vector3(-1f, 1f, 0f), new Vector3(1f, 1f, 0f) };
		Scenes.Make("anim_wings", typeof(Animation), typeof(wings)).animation.AddClip(new AnimationClip { name = "wings", length = 1.5f }, "wings");

		// The shadow controllers with the objects they move, and the anchors they follow (a match's players carry these).
		var shadows = new[] {
			new { name = "ShadowFull", type = typeof(shadowController), anchors = new[] { "ShadowCameraTransform", "ShadowProjectorTransform" } },
			new { name = "ShadowFullOpp", type = typeof(shadowControllerOpp), anchors = new[] { "ShadowCameraTransformOpp", "ShadowProjectorTransformOpp" } },
			new { name = "ShadowBlob", type = typeof(shadowControllerBlob), anchors = new[] { "ShadowBlobTransform" } },
			new { name = "ShadowBlobOpp", type = typeof(shadowControllerBlobOpp), anchors = new[] { "ShadowBlobTransformOpp" } },
		};
		float x = 1f;
		foreach (var s in shadows)
		{
			Component script = Scenes.Make(s.name, s.type).GetComponent(s.type);
			foreach (string part in new[] { "Blob", "Cam" })
				if (s.type.GetField(part) != null) s.type.GetField(part).SetValue(script, Scenes.Make(s.name + "/" + part).transform);
			foreach (string a in s.anchors) Place(a, x++, 3f, 2f).transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		}

		// A layout drawn for 480x320: a panel, a label kept beside it, and a backdrop left where it is.
		Scenes.Make("Layout", typeof(AdjustOrganizer));
		AdjustPosition panel = Place("Layout/Panel", 100f, 50f, 0f, typeof(AdjustPosition)).GetComponent<AdjustPosition>();
		panel.adjust_scale = true;
		panel.maxscale = 3f;
		panel.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		AdjustPositionRelative label = Place("Layout/Label", 120f, 60f, 0f, typeof(AdjustPositionRelative)).GetComponent<AdjustPositionRelative>();
		label.relativeto = panel.transform;
		label.adjust_scale = true;
		Place("Layout/Backdrop", 30f, 20f, 0f, typeof(AdjustPositionExisting));

		// Markers that hold data or nothing; no script reads them.
		Scenes.Make("Markers", typeof(DisableByMachine), typeof(FadeDummy), typeof(GUIInput));
	}

	static GameObject Place(string path, float x, float y, float z, params Type[] components)
	{
		GameObject go = Scenes.Make(path, components);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}
}
