// The front-end scenes ("0Frontend_old", and "0Frontend" whose first screen is the debug menu, with the game-mode fairy) and the placeholder prefabs of their screens, from tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the front-end scenes and their screen prefabs from text tables. Build lays the scene
/// objects first, then fills FrontendController with prefabs made by the screen methods. Each
/// screen goes through Prefab to Objects, which creates one object per line. Objects then sets the
/// listed fields by reflection, lets Wire fill the object fields still empty, and last turns off
/// the objects marked off.
/// </summary>
public static class FrontEnd
{
	/// <summary>The world tour's stages: first level and number of levels (LevelManager's table).</summary>
	static readonly int[,] Stages = { { 1, 4 }, { 5, 4 }, { 9, 4 }, { 13, 4 }, { 17, 4 }, { 21, 2 }, { 23, 2 }, { 25, 7 } };
	/// <summary>
	/// The order matters: Language builds a Handle/&lt;name&gt; sprite per entry and passes the
	/// Images array in this order.
	/// </summary>
	static readonly string[] Languages = { "English", "Portuguese", "Dutch", "Italian", "Spanish", "French", "German", "Flemish" };
	static readonly string[] Slides = { "Glasses", "Shoes", "Shirts", "Hair", "Earings", "Shorts", "Balls" };
	/// <summary>
	/// Each entry is name@x,y of a Customize button under Menu; the name upper-cased becomes the
	/// label, so "glasses@40,100" is labelled GLASSES.
	/// </summary>
	static readonly string[] Cells = { "glasses@40,100", "shoes@100,100", "shirt@160,100", "hair@40,60", "earrings@100,60", "shorts@160,60", "ball@40,20" };

	/// <summary>
	/// Scene objects go in with a null root, so their paths stay as written. Their field paths
	/// resolve through GameObject.Find, which is why the lookups below can follow straight after.
	/// </summary>
	public static void Build(string scene)
	{
		bool debug = scene == "0Frontend";
		// The GuiCamera field names an object from a later line; this works because Objects sets
		// fields only after every line has made its object.
		Objects(null,
			"Main Camera@" + (debug ? "5000" : "0") + ",0,-20: Camera tag=MainCamera",
			"GuiController: GuiController tag=GuiController | NumObjects=0 GuiCamera=GuiController/GuiCamera",
			"GuiController/GuiCamera@0,0,-100: Camera | orthographic=true",
			"Lowerdots: sprite", "DotsUp: sprite", "Spinner: sprite",
			"QuitGameMenu: QuitMenu QuitMenuFocus | yes=QuitGameMenu/Yes no=QuitGameMenu/No",
			"QuitGameMenu/Yes@-60,-120: text button FontTextTrans #YES", "QuitGameMenu/No@60,-120: text button FontTextTrans #NO",
			"FrontendController: FrontendController AudioSource | Spinner=Spinner LeftPanelStuff=Lowerdots,DotsUp"
				+ " DefaultCameraPos=FrontendController/CameraPos DefaultCameraTarget=FrontendController/CameraTarget",
			"FrontendController/CameraPos@" + (debug ? "5000" : "0") + ",0,-20", "FrontendController/CameraTarget@" + (debug ? "5000" : "0") + ",0,0");
		((GuiController)Object.FindObjectOfType(typeof(GuiController))).GuiObjectPreFab = Tools.GuiObjectPrefab();

		// These fields take objects that a text table cannot describe: cameras, audio clips and
		// prefabs.
		var fe = GameObject.Find("FrontendController").GetComponent<FrontendController>();
		fe.GuiCamera = GameObject.Find("GuiController/GuiCamera").camera;
		fe.SceneCamera = Camera.main;
		fe.audio.clip = new AudioClip { name = "menu music", length = 120f };
		fe.audio.loop = true;
		fe.EnterMenuSound = new AudioClip { name = "enter", length = 0.3f };
		fe.ExitMenuSound = new AudioClip { name = "exit", length = 0.3f };
		// Lines under a root are placed beneath it, so "Image: sprite" becomes Location/Image.
		// Wire can then give any empty public field of SelectLevelFader the child that has the
		// field's name.
		fe.LoactionPrefab = Prefab("Location", "Location: SelectLevelFader", "Image: sprite", "Back: sprite", "Lock: sprite", "GameTypeIcon: sprite",
			"Text: text", "BallText: text", "ScoreText@0,-20: text", "RankText@0,-40: text").GetComponent<SelectLevelFader>();
		// In the debug scene the first slot holds the debug menu instead of the main menu; the
		// eighth slot is left null.
		fe.ScreenPrefabs = new[] { debug ? DebugMenu() : MainMenu(), Shuffle(), Customize(), WorldTour(), Options(), Leaderboard(), Trophies(), null, Loading() };
		// Only the normal front end gets a language prefab; the debug scene instead gets the
		// fairy's buttons laid straight into the scene.
		if (!debug) fe.LanguagePrefab = Language("SelectLanguage");
		else Fairy();
	}

	static GameObject MainMenu()
	{
		var lines = new List<string> { "MainMenu: MainMenu MainMenuFocus", "ScoreLoop@150,100: sprite button", "Music@150,60: sprite button" };
		// Each item gives a button and a Text sprite under it: "Tour@-150,20" yields
		// Menu/Tour@-150,20 and Menu/Tour/Text.
		foreach (string item in new[] { "Shuffle@-150,60", "Tour@-150,20", "Customize@-150,-20", "Trophys@-150,-60", "Options@150,-60" })
			lines.AddRange(new[] { "Menu/" + item + ": sprite button", "Menu/" + item.Split('@')[0] + "/Text: sprite" });
		return Prefab("MainMenu", lines.ToArray());
	}

	static GameObject WorldTour()
	{
		// Stage{0-7} expands through Range to eight paths, Stage0 to Stage7; the loop below
		// creates every one of them.
		var lines = new List<string> {
			"SelectLevel: SelectLevel SelectLevelFocus | Mod=60 MinY=0 OffsetY=0 SlideXLimit=140 StageOnX=60 Handle=LeftGrid/Handle Stages=LeftGrid/Handle/Stage{0-7} Handles=Stage{0-7}Levels",
			"ArrowUp@-150,120: sprite PackedSpriteIcon", "ArrowDown@-150,-100: sprite PackedSpriteIcon", "Back@-180,-130: text button FontTextShadow #BACK", "Play@120,-130: text button FontTextShadow #PLAY", "CameraPosition@3,2,-12", "CameraTarget@3,1,0" };
		// Stage i gets a label numbered i+1, a Handle, and a slide with its first level and level
		// count; for i = 5 that is label 6, LevelStartNum=21 and NumLevels=2.
		for (int i = 0; i < Stages.GetLength(0); i++)
			lines.AddRange(new[] { "LeftGrid/Handle/Stage" + i + ": text #" + (i + 1), "Stage" + i + "Levels/Handle",
				"Stage" + i + "Levels: SelectLevelStageSlide | MinY=0 OffsetY=0 LevelStartNum=" + Stages[i, 0] + " NumLevels=" + Stages[i, 1] + " Handle=Stage" + i + "Levels/Handle" });
		return Prefab("SelectLevel", lines.ToArray());
	}

	static GameObject Shuffle()
	{
		return Prefab("RandomStart", "RandomStart: RandomStart ShuffleFocus | Spindles=Spindle{0-2} Locations=Country",
			"Spindle0", "Spindle1", "Spindle2", "Country: sprite PackedSpriteIcon", "GameModeText: sprite PackedSpriteIcon", "TrackName: text FontTextShadow #TRACK", "TrackInfo: text FontTextShadow #INFO",
			"SceneText: text", "Track: text", "Duration: text", "Music: text", "CameraPosition@-3,2,-12", "CameraTarget@-3,1,0",
			"RBack@-180,-130: text button FontTextShadow #BACK", "Random@0,-130: text button FontTextShadow #SHUFFLE", "RPlay@120,-130: text button FontTextShadow #PLAY");
	}

	static GameObject Customize()
	{
		// A single ClothingItem prefab is made here and shared by every slide.
		GameObject item = Prefab("ClothingItem", "ClothingItem: ClothingItem", "itemSprite: sprite", "lockSprite: sprite");
		Tools.Images(item.GetComponent<ClothingItem>().itemSprite, ClothingImages());
		var lines = new List<string> { "Customize: Customize CustomizeFocus | Items=" + string.Join(",", Slides), "Back@-180,-130: text button FontTextShadow #BACK" };
		// For a Menu button, Objects applies the field part after all kinds, so size=56,24,10 is
		// set after button has given the collider 80x24.
		foreach (string cell in Cells) lines.Add("Menu/" + cell + ": text button FontTextTrans #" + cell.Split('@')[0].ToUpper() + " | size=56,24,10");
		// Set parses Type with Enum.Parse when the field is an enum; otherwise it converts the
		// string.
		foreach (string slide in Slides) lines.Add(slide + ": CustomizeSlide | Mod=40 Type=" + slide);
		GameObject screen = Prefab("Customize", lines.ToArray());
		// This can run only after Prefab returns, since the slides exist only inside the finished
		// screen.
		foreach (CustomizeSlide slide in screen.GetComponentsInChildren<CustomizeSlide>()) slide.ClothingPrefab = item.GetComponent<ClothingItem>();
		return screen;
	}

	static string[] ClothingImages()
	{
		var names = new List<string>();
		// Collects the image name of every clothing item, type by type in the order Enum.GetValues
		// gives, for the item sprite.
		foreach (_clothing._types t in Enum.GetValues(typeof(_clothing._types)))
			foreach (_clothing c in Clothing.instance.GetList(t)) names.Add(c.ImageName);
		return names.ToArray();
	}

	/// <summary>The list text prefab of the trophies and the leaderboard: a text with a marker sprite.</summary>
	static GameObject ListText()
	{
		// Each call makes a new prefab, so Trophies and Leaderboard each get their own.
		return Prefab("ListText", "ListText: text", "Marker@-20,0: sprite PackedSpriteIcon");
	}

	static GameObject Trophies()
	{
		GameObject screen = Prefab("Trophys", "Trophys: Trophy TrophysFocus | Mod=40 SlideXLimit=140 Handle=LeftGrid/Handle",
			"LeftGrid/Handle", "PanelHandle/PanelPoints@100,40: text", "PanelHandle/PanelText@100,0: text", "PanelHandle/grayOverlay: sprite",
			"PanelHandle/PanelReward@100,-60: ClothingItem", "PanelHandle/PanelReward/itemSprite: sprite", "PanelHandle/PanelReward/lockSprite: sprite",
			"AchievementPoints@100,120: text", "pointsText@60,120: text", "rewardText@60,-60: text", "CameraPosition@0,4,-14", "CameraTarget@0,2,0",
			"Back@-180,-130: text button FontTextShadow #BACK");
		screen.GetComponent<Trophy>().TextPrefab = ListText();
		Tools.Images(screen.GetComponent<Trophy>().PanelReward.itemSprite, ClothingImages());
		return screen;
	}

	static GameObject Leaderboard()
	{
		// Rank{0-4} expands to the five Rank objects laid out at 30-unit steps further down this
		// table.
		GameObject screen = Prefab("Leaderboard", "Leaderboard: Leaderboard | Mod=40 SlideXLimit=140 Handle=LeftGrid/Handle Ranks=PanelHandle/Rank{0-4}",
			"LeftGrid/Handle", "PanelHandle/PanelPoints: text", "PanelHandle/PanelText: text", "PanelHandle/PanelReward: ClothingItem",
			"PanelHandle/PanelReward/itemSprite: sprite", "PanelHandle/PanelReward/lockSprite: sprite", "CameraPosition@0,4,-14", "CameraTarget@0,2,0",
			"PanelHandle/Rank0@100,80: text", "PanelHandle/Rank1@100,50: text", "PanelHandle/Rank2@100,20: text", "PanelHandle/Rank3@100,-10: text",
			"PanelHandle/Rank4@100,-40: text", "Back@-180,-130: text button FontTextShadow #BACK");
		screen.GetComponent<Leaderboard>().TextPrefab = ListText();
		return screen;
	}

	static GameObject Options()
	{
		// The text fields and the button fields name the same objects. Resolve then returns
		// whatever component each field's type asks for, or the object itself for a GameObject
		// field.
		var lines = new List<string> {
			"Options: Options OptionsFocus | ShowCheats=true creditsText=Menu/Credits languagesText=Menu/Languages graphicsText=Menu/Graphics"
				+ " credits=Menu/Credits languages=Menu/Languages graphics=Menu/Graphics",
			"CameraPosition@0,2,-8", "CameraTarget@0,1,0", "Back@-180,-130: text button FontTextShadow #BACK" };
		// The name before @ becomes the label in capitals, so CheatScore@120,-140 reads
		// CHEATSCORE.
		foreach (string b in new[] { "Credits@-150,60", "Languages@-150,20", "Graphics@-150,-20", "Quality@-150,-60", "CheatReset@-150,-100", "CheatUnlockLevels@-60,-140", "CheatGainCredits@30,-140", "CheatScore@120,-140" })
			lines.Add("Menu/" + b + ": text button " + (b.StartsWith("Quality") || b.StartsWith("Cheat") ? "FontTextShadow" : "FontTextTrans") + " #" + b.Split('@')[0].ToUpper());
		GameObject screen = Prefab("Options", lines.ToArray());
		var options = screen.GetComponent<Options>();
		options.CreditsPrefab = Prefab("Credits", "Credits: OptionsCredits | StartY=-200 EndY=5000", "Handle/Text@100,0: text");
		// QSlider's path is relative to the Quality root; Lookup also accepts it with "Quality/"
		// in front. The size fields replace the 80x24 default that button sets.
		options.QualityPrefab = Prefab("Quality", "Quality: OptionsSliderQuality | QSlider=Handle/Slider", "Handle/Label@100,-60: text",
			"Handle/Slider@100,-100: Slider button | size=200,20,10", "Handle/Slider/Knob: sprite button | size=20,20,10");
		// Any name other than SelectLanguage gets an empty play object and no Continue button.
		options.LanguagePrefab = Language("OptionsLanguage");
		options.GraphicsPrefab = Prefab("Graphics", "Graphics: OptionsGraphics GraphicsFocus", "Menu/Resolution@60,40: text", "Menu/Fullscreen@60,0: text",
			"ResoltionText@160,40: text", "FullscreenText@160,0: text", "ResolutionLabel@60,40: text", "FullscreenLabel@60,0: text");
		return screen;
	}

	static GameObject Language(string name)
	{
		// Join with ",Handle/" and a leading "Handle/" gives Handle/English,Handle/Portuguese and
		// so on, in the order of Languages.
		var lines = new List<string> { name + ": SelectLanguage SelectLanguageFocus InputTypeListener | MinY=0 Images=Handle/" + string.Join(",Handle/", Languages),
			"opacity: sprite", "arrowUp@150,120: sprite", "arrowDown@150,-100: sprite", name == "SelectLanguage" ? "play/Continue@120,-130: text button FontTextShadow #CONTINUE" : "play" };
		foreach (string l in Languages) lines.Add("Handle/" + l + ": sprite");
		return Prefab(name, lines.ToArray());
	}

	static GameObject Loading()
	{
		return Prefab("Loading", "Loading: Loading", "CamPos@0,8,-20", "CamTar@0,0,0", "HintText@0,-60: text", "LoadingText@0,0: text",
			"leftWing@-150,0: sprite", "rightWing@150,0: sprite");
	}

	/// <summary>The debug menu: a location (or a level by its number) leads to a mode, a mode to a player where the mode wants one.</summary>
	static GameObject DebugMenu()
	{
		// Mode and Characters are marked off, so Objects turns them off after all fields are set.
		var lines = new List<string> { "DebugMenu: DebugMenu", "Logo@150,130: sprite PackedSpriteIcon", "Mode: off", "Characters: off", "Loading: text FontTextShadow off #LOADING", "Menu/LO@200,100: text button #5" };
		// Buttons LO1 to LO13 fill a grid; LO13 lands at -40,20.
		for (int i = 1; i <= 13; i++) lines.Add("Menu/LO" + i + Grid(i) + ": text button #" + i);
		// i = 6 becomes BACK, so each menu gets MO1 to MO5 (or CH1 to CH5) and then MOBACK or
		// CHBACK, which starts the second grid row at -200,60.
		for (int i = 1; i <= 6; i++)
			foreach (string menu in new[] { "Mode/MO", "Characters/CH" })
				lines.Add(menu + (i == 6 ? "BACK" : "" + i) + Grid(i) + ": text button off #" + menu.Substring(menu.Length - 2) + (i == 6 ? "BACK" : "" + i));
		return Prefab("DebugMenu", lines.ToArray());
	}

	/// <summary>Button i of a grid of five columns, 80 x 40 apart, from the upper left.</summary>
	static string Grid(int i)
	{
		// Columns come from (i-1)%5 and rows from (i-1)/5; for i = 7 that gives "@-120,60".
		return "@" + (-200 + (i - 1) % 5 * 80) + "," + (100 - (i - 1) / 5 * 40);
	}

	/// <summary>The game-mode fairy in front of the scene camera (x 5000), below the debug menu's buttons: venues, then modes, then players.</summary>
	static void Fairy()
	{
		// Lines are laid into the scene with a null root, so every path is absolute.
		var lines = new List<string> { "GameModeFairy: GameModeFairy", "InputManager: InputManager", "Progress: GUIText" };
		string[][] rows = { new[] { "Levels", "Barcelona", "Skatepark", "Montmartre", "LXs", "Tokyo" },
			new[] { "Modes", "Battle", "DontDrop", "HypeEndurance", "Showdown", "TimeAttack" },
			new[] { "Players", "Bakemono", "Lady Dye", "Junior", "Sonny", "El Lobo" } };
		// Column 0 holds the row's name and is used as the parent. Buttons sit 5 apart from x 4990
		// to 5010, with rows at y -2, -6 and -10. Rows after the first start hidden, and a line
		// reads like Modes/Battle@4990,-6.
		for (int r = 0; r < rows.Length; r++)
			for (int c = 1; c < rows[r].Length; c++)
				lines.Add(rows[r][0] + "/" + rows[r][c] + "@" + (4985 + c * 5) + "," + (-2 - r * 4) + ": sprite button" + (r > 0 ? " hidden" : "") + " | size=3,3,1");
		Objects(null, lines.ToArray());
	}

	// ---- the tables' reader ----

	/// <summary>A prefab made from lines (see Objects); its root is the object called name.</summary>
	static GameObject Prefab(string name, params string[] lines)
	{
		// Passing name as the root places every line's path under that object and makes field
		// paths resolve inside it.
		return Engine.MakePrefab(() => Objects(name, lines));
	}

	/// <summary>
	/// One object a line: "path@x,y[,z]: kinds #text | Field=value ...". Kinds are component types or
	/// sprite (PackedSprite), text (TextMesh), each with a MeshRenderer; button (a 80x24 box collider),
	/// hidden (sprite hidden at start), off (inactive), tag=NAME. Fields go to the first component of
	/// the object that has them: numbers, booleans, x,y,z vectors, or paths of objects under the root
	/// (comma lists for arrays, {0-7} for a range). Fields still empty take the object of their name.
	/// Labels carry FontTextShadow, or FontTextTrans where a focus script colours them itself.
	/// </summary>
	static GameObject Objects(string root, params string[] lines)
	{
		// Fields are held back until every line has made its object, so a field may name an object
		// from a later line.
		var fields = new List<KeyValuePair<GameObject, string>>();
		// Objects are switched off only at the very end: GameObject.Find does not return inactive
		// objects, and field lookups with a null root depend on it.
		var off = new List<GameObject>();
		var made = new List<GameObject>();
		foreach (string line in lines)
		{
			string[] parts = line.Split('|');
			// The head is split at the first colon only, so the text after # may itself hold
			// colons.
			string[] head = parts[0].Split(new[] { ':' }, 2);
			string[] place = head[0].Trim().Split('@');
			// The root's own line keeps its name; any other line is placed under the root, so
			// "Image" in Location becomes Location/Image.
			GameObject go = Scenes.Make(root == null || place[0] == root ? place[0] : root + "/" + place[0]);
			made.Add(go);
			// Vector fills z with 0 when only x,y are given; the position is local to the parent.
			if (place.Length > 1) go.transform.localPosition = Vector(place[1]);
			string kinds = head.Length > 1 ? head[1] : "";
			int hash = kinds.IndexOf('#');
			string text = hash < 0 ? null : kinds.Substring(hash + 1).Trim();
			// Kinds run from left to right, so hidden needs sprite earlier on the same line.
			foreach (string kind in (hash < 0 ? kinds : kinds.Substring(0, hash)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (kind == "sprite" || kind == "text") { Add(go, kind == "sprite" ? "PackedSprite" : "TextMesh"); Add(go, "MeshRenderer"); }
				else if (kind == "button") ((BoxCollider)Add(go, "BoxCollider")).size = new Vector3(80f, 24f, 10f);
				else if (kind == "hidden") go.GetComponent<PackedSprite>().hideAtStart = true;
				else if (kind == "off") off.Add(go);
				else if (kind.StartsWith("tag=")) go.tag = kind.Substring(4);
				else Add(go, kind);
			}
			// A #text needs a text kind on the same line to provide the TextMesh.
			if (text != null) go.GetComponent<TextMesh>().text = text;
			if (parts.Length > 1) fields.Add(new KeyValuePair<GameObject, string>(go, parts[1]));
		}
		// When root is null, fields resolve against the whole scene and the method returns null.
		GameObject top = root == null ? null : Scenes.Make(root);
		foreach (KeyValuePair<GameObject, string> f in fields)
			foreach (string pair in f.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				Set(f.Key, pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1), top);
		// Wiring comes after the explicit fields, and Wire skips fields that already hold a value,
		// so the table always wins.
		foreach (GameObject go in made) Wire(go);
		foreach (GameObject go in off) go.SetActiveRecursively(false);
		return top;
	}

	static Component Add(GameObject go, string type)
	{
		// Reuses a component of that type name if there is one, so sprite followed by text adds
		// only one MeshRenderer.
		return go.GetComponent(type) ?? go.AddComponent(type);
	}

	static List<GameObject> Descendants(GameObject go)
	{
		var list = new List<GameObject> { go };
		// The list grows while it is read, giving a breadth-first list that starts with go itself.
		for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].transform) list.Add(t.gameObject);
		return list;
	}

	static Vector3 Vector(string s)
	{
		// The invariant culture makes "0.5" parse the same under any locale. Fewer than two values
		// throws.
		float[] v = Array.ConvertAll(s.Split(','), x => float.Parse(x, CultureInfo.InvariantCulture));
		return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
	}

	static void Set(GameObject go, string name, string value, GameObject root)
	{
		// The first component in GetComponents order that has a public field of this name takes
		// the value; later components are not tried.
		foreach (Component c in go.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(name);
			if (f == null) continue;
			Type t = f.FieldType;
			object v;
			if (t.IsArray)
			{
				var paths = new List<string>();
				// Each comma item may be a range, so "Spindle{0-2}" yields three elements.
				foreach (string p in value.Split(',')) paths.AddRange(Range(p));
				Array a = Array.CreateInstance(t.GetElementType(), paths.Count);
				for (int i = 0; i < paths.Count; i++) a.SetValue(Resolve(Lookup(root, paths[i]), t.GetElementType()), i);
				v = a;
			}
			else if (typeof(Object).IsAssignableFrom(t)) v = Resolve(Lookup(root, value), t);
			else if (t == typeof(Vector3)) v = Vector(value);
			else if (t.IsEnum) v = Enum.Parse(t, value);
			else v = Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
			f.SetValue(c, v);
			return;
		}
		// An unknown field name stops the build instead of being ignored.
		throw new ArgumentException("FrontEnd: no field " + name + " on " + go.name);
	}

	/// <summary>"Stage{0-7}Levels" gives Stage0Levels .. Stage7Levels.</summary>
	static IEnumerable<string> Range(string p)
	{
		int open = p.IndexOf('{');
		if (open < 0) { yield return p; yield break; }
		// Bounds are inclusive: "PanelHandle/Rank{0-4}" gives Rank0 to Rank4. If the start is
		// above the end, nothing is yielded.
		string[] r = p.Substring(open + 1, p.IndexOf('}') - open - 1).Split('-');
		for (int i = int.Parse(r[0]); i <= int.Parse(r[1]); i++) yield return p.Substring(0, open) + i + p.Substring(p.IndexOf('}') + 1);
	}

	static GameObject Lookup(GameObject root, string path)
	{
		if (root == null) return GameObject.Find(path);
		// The root's own name returns the root itself. A leading "root/" is removed, so both forms
		// of a child path find the same transform.
		Transform t = path == root.name ? root.transform : root.transform.FindChild(path.StartsWith(root.name + "/") ? path.Substring(root.name.Length + 1) : path);
		if (t == null) throw new ArgumentException("FrontEnd: no object " + path + " in " + root.name);
		return t.gameObject;
	}

	static object Resolve(GameObject go, Type t)
	{
		if (t == typeof(GameObject)) return go;
		// A missing component gives null, which then goes into the field or array slot.
		return go.GetComponent(t);
	}

	/// <summary>Fields of the object's scripts that are still empty take the object of their name under it.</summary>
	static void Wire(GameObject go)
	{
		// Only public instance fields of engine-object type that are still null are filled. The
		// match is the first descendant in breadth-first order other than go, so the nearest
		// object of that name wins.
		foreach (Component c in go.GetComponents<MonoBehaviour>())
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(c) as Object != null) continue;
				GameObject found = Descendants(go).Find(d => d.name == f.Name && d != go);
				if (found != null) f.SetValue(c, Resolve(found, f.FieldType));
			}
	}
}
