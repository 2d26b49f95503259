/*
 * Tests for the components placed in the "Tools" scene and the old front end. Most tests call
 * Bench, which starts on fresh preferences, loads "Tools" and steps one frame. Press holds a key
 * for exactly one frame, so a component that checks for a key going down sees a single press.
 * Tests that change shared statics (frame step, screen size, working directory) put them back in
 * finally blocks, because the engine world is one static state shared by all tests.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	static void Bench()
	{
		Fresh.Start();
		Engine.LoadLevelNow("Tools");
		Engine.Step();
	}

	/// <summary>
	/// Holding the key down for one step and releasing it on the next makes exactly one down edge
	/// and one up edge.
	/// </summary>
	static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
		Engine.Step();
	}

	[Fact]
	public void ConsoleOpensFromItsIconAndAnswersTypedLines()
	{
		// Only the preferences file is set here. Host.Run drives the whole session from the
		// script.
		PlayerPrefs.path = Path.GetTempFileName();
		// The log length is noted first, so the later checks look only at lines this run adds.
		int logged = Debug.lines.Count;
		var seen = "";
		// The icon's lower right corner sits on the screen's: a 64x64 rect from (416, 0) on a 480x320 screen.
		string script = "13 tap 240 160\n13.5 screen\n14 tap 460 20\n14.5 screen\n15 type helx\\bp\\n\n15.5 screen\n"
			+ "16 type \\n\n16.2 type foo\\n\n16.5 screen\n17 type cls\\n\n17.2 type memory -v2\\n\n17.5 screen\n18 type quit\\n\n18.5 screen\n";
		// Each script line gives a time and a command. The tap at (240, 160) misses the icon,
		// while (460, 20) falls inside the rect from 416 to 480 by 0 to 64. Typing "helx", a
		// backspace and then "p" with Enter gives "help".
		Host.Run(Host.ReadScript(new StringReader(script)), 19f, s => seen += s);
		// Each "screen" command adds a "--- screen" block. screens[i] is the i-th dump.
		string[] screens = seen.Split(new[] { "--- screen" }, StringSplitOptions.RemoveEmptyEntries);
		const string page = "gui text GuiController/GuiObject(Clone): ";

		Assert.Contains("sprite GuiController/GuiObject(Clone)/Image", screens[0]);
		Assert.DoesNotContain(page, screens[0]);
		Assert.Contains(page + "iConsole V1.2 | By J Smith", screens[1]);
		Assert.Contains("type commnds for help. | >help |  | Commands List. | exit - exit console", screens[2]);
		Assert.Matches("start mixpix \\| > \\| >foo \\| >_?\n", screens[3]); // an empty line and an unknown word: echoed, nothing more
		// "memory -v2" asks for level Memory2, which is not in the scene list, so only an error is
		// logged.
		Assert.Contains(page + ">memory -v2 | Loading 2 | >", screens[4]);
		Assert.Contains("Error: Level 'Memory2' couldn't be loaded because it is not in the host's scene list.", Debug.lines.GetRange(logged, Debug.lines.Count - logged));
		Assert.DoesNotContain(page, screens[5]);
		// "quit" leaves the console by loading the old front end.
		Assert.Equal("0Frontend_old", Application.loadedLevelName);
		Assert.DoesNotContain(Debug.lines.GetRange(logged, Debug.lines.Count - logged), l => l.StartsWith("Exception"));
	}

	[Fact]
	public void FpsShowsFramesPerSecondInItsGuiText()
	{
		Fresh.Start();
		Engine.LoadLevelNow("0Frontend_old");
		// At 1/20 s per step, one simulated second holds 20 frames, which reads as 20.00 FPS. The
		// finally block restores 1/30.
		Engine.step = 1f / 20f;
		try
		{
			Fresh.Run(1f);
			GUIText text = GameObject.Find("Tools/FPS").guiText;
			Assert.Equal("20.00 FPS", text.text);
			Assert.Equal(Color.yellow, text.material.color);
		}
		finally
		{
			Engine.step = 1f / 30f;
		}
	}

	[Fact]
	public void BeatMapperRecordsKeypadBeatsWhileItsSongPlays()
	{
		// BeatMapper writes beatMap.txt in the working directory, so each test works in its own
		// temporary folder.
		string before = Environment.CurrentDirectory, folder = Directory.CreateTempSubdirectory().FullName;
		Environment.CurrentDirectory = folder;
		try
		{
			Bench();
			Press(KeyCode.Keypad7); // before the song starts: not written
			Fresh.Run(1f);
			BeatMapper mapper = GameObject.Find("BeatMapper").GetComponent<BeatMapper>();
			KeyCode[] keys = { KeyCode.Keypad7, KeyCode.Keypad4, KeyCode.Keypad1, KeyCode.Keypad9, KeyCode.Keypad6, KeyCode.Keypad3 };
			// Pad keys 7, 4, 1, 9, 6, 3 map to indices 0 to 5. Each press turns texture i white,
			// and 0.4 s later it matches its neighbour's colour again.
			for (int i = 0; i < keys.Length; i++)
			{
				Press(keys[i]);
				Assert.Equal(Color.white, mapper.textures[i].color);
				Fresh.Run(0.4f);
				Assert.Equal(mapper.textures[(i + 1) % 6].color, mapper.textures[i].color);
			}
			Press(KeyCode.Escape);
			string map = File.ReadAllText("beatMap.txt");
			Assert.EndsWith(";", map); // BeatManager's parser wants it without the last ';'
			string[] beats = map.TrimEnd(';').Split(';');
			Assert.Equal(6, beats.Length);
			float last = 0f;
			for (int i = 0; i < beats.Length; i++)
			{
				string[] beat = beats[i].Split(',');
				float time = float.Parse(beat[0], CultureInfo.InvariantCulture);
				// A beat's key is its index in the pad order, so the i-th press records i.
				Assert.Equal(i.ToString(), beat[1]);
				// Two steps in Press plus 12 steps from Run(0.4) at 1/30 s give 14 × 0.0333 ≈
				// 0.467 s between beats.
				Assert.InRange(time - last, i == 0 ? 0.01f : 0.46f, i == 0 ? 0.2f : 0.47f); // 14 frames apart
				last = time;
			}
		}
		finally
		{
			Environment.CurrentDirectory = before;
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void BeatMapperAddsToAnEarlierMapAndKeepsItsBeatsWhenLeftWithoutEscape()
	{
		string before = Environment.CurrentDirectory, folder = Directory.CreateTempSubdirectory().FullName;
		Environment.CurrentDirectory = folder;
		try
		{
			File.WriteAllText("beatMap.txt", "0.5,2;"); // an earlier session's map
			Bench();
			Fresh.Run(1f);
			Press(KeyCode.Keypad9);
			Engine.LoadLevelNow("0Frontend_old"); // no Escape: the scene goes with the recorder
			string[] beats = File.ReadAllText("beatMap.txt").TrimEnd(';').Split(';');
			// The earlier beat stays first, and Keypad9 (index 3) is appended.
			Assert.Equal(2, beats.Length);
			Assert.Equal("0.5,2", beats[0]);
			Assert.EndsWith(",3", beats[1]);
		}
		finally
		{
			Environment.CurrentDirectory = before;
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void AudioTestLoadsTheOldFrontEndOnATouch()
	{
		Bench();
		// An extra frame without a touch leaves the scene on "Tools".
		Engine.Step();
		Assert.Equal("Tools", Application.loadedLevelName);
		Input.SetTouches(new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(100f, 100f) } });
		Engine.Step();
		Assert.Equal("0Frontend_old", Application.loadedLevelName);
	}

	[Fact]
	public void LerpTestPlacesItselfAFifthOfTheWayFromAToB()
	{
		Bench();
		Assert.Equal(new Vector3(2f, 1f, 2f), GameObject.Find("LerpTest").transform.position);
	}

	[Fact]
	public void GCTestObjectShowsTheTimeItReceives()
	{
		Bench();
		// Only the receiving object is in this scene. The message is delivered by name through
		// SendMessage.
		Assert.Null(GameObject.Find("GameCenterTest"));
		GameObject.Find("GCTestObject").SendMessage("receiveTime", "12:34");
		Assert.Equal("12:34", GameObject.Find("GCTestObject").guiText.text);
	}

	[Fact]
	public void WingsPlayTheirClipFromTheStart()
	{
		Bench();
		Assert.True(GameObject.Find("anim_wings").animation.IsPlaying("wings"));
	}

	[Fact]
	public void WibbleRipplesTheMeshAroundItsShape()
	{
		Bench();
		Mesh mesh = GameObject.Find("Wibble").GetComponent<MeshFilter>().mesh;
		// The rest positions of the mesh's four corners.
		Vector3[] shape = { new Vector3(-1f, -1f, 0f), new Vector3(1f, -1f, 0f), new Vector3(-1f, 1f, 0f), new Vector3(1f, 1f, 0f) };
		for (int frame = 0; frame < 30; frame++)
		{
			Engine.Step();
			for (int i = 0; i < shape.Length; i++)
			{
				Vector3 d = mesh.vertices[i] - shape[i];
				Assert.InRange(d.x, -0.05001f, 0.05001f); // LeftMult, frame after frame
				Assert.InRange(d.y, -0.02001f, 0.02001f); // ForMult
			}
		}
		Assert.NotEqual(mesh.vertices[0] - shape[0], mesh.vertices[1] - shape[1]); // phases staggered per vertex
	}

	[Fact]
	public void ShadowControllersFollowTheirAnchorsOrRemoveThemselves()
	{
		Fresh.Start();
		Engine.LoadLevelNow("Tools");
		// The anchor is turned off before the first frame, so its ShadowBlobOpp controller is
		// expected to remove itself.
		GameObject.Find("ShadowBlobTransformOpp").active = false;
		Engine.Step();
		// The anchors move after the first frame. The next step must carry the new position and
		// rotation onto their followers.
		GameObject.Find("ShadowProjectorTransform").transform.position = new Vector3(7f, 0f, 1f);
		GameObject.Find("ShadowCameraTransformOpp").transform.rotation = Quaternion.Euler(0f, 45f, 0f);
		Engine.Step();
		Assert.Equal(new Vector3(7f, 0f, 1f), GameObject.Find("ShadowFull/Blob").transform.position);
		Assert.Equal(45f, GameObject.Find("ShadowFullOpp/Cam").transform.eulerAngles.y, 3);
		Assert.Equal(GameObject.Find("ShadowBlobTransform").transform.position, GameObject.Find("ShadowBlob/Blob").transform.position);
		Assert.Null(GameObject.Find("ShadowBlobOpp"));
	}

	[Fact]
	public void AdjustOrganizerScalesTheLayoutFrom480x320()
	{
		// Twice the 480x320 reference size in each direction.
		Screen.width = 960;
		Screen.height = 640;
		try
		{
			Bench();
			Assert.Equal(new Vector3(200f, 100f, 0f), GameObject.Find("Layout/Panel").transform.position);
			Assert.Equal(new Vector3(1f, 1f, 1f), GameObject.Find("Layout/Panel").transform.localScale);
			// The label's scale is capped at 1, so its gap to the panel grows by (1 + 2) / 2.
			Assert.Equal(new Vector3(230f, 115f, 0f), GameObject.Find("Layout/Label").transform.position);
			Assert.Equal(new Vector3(30f, 20f, 0f), GameObject.Find("Layout/Backdrop").transform.position);
		}
		finally
		{
			Screen.width = 480;
			Screen.height = 320;
		}
	}

	[Fact]
	public void SpeakerAndLightsPlayOnTheBeats()
	{
		// The beat is awaited for up to 60 in the Until call. One more step lets the speaker and
		// lights react.
		Play.Level(2);
		BeatObject beat = Play.NextBeat();
		Play.Until(() => Play.Beats.timeToBeat(beat) <= 0f, 60, true);
		Engine.Step();
		Assert.True(GameObject.Find("Speaker").animation.IsPlaying("Speaker"));
		// Key 2 plays the "left" clip. Any other key plays "right".
		Assert.True(GameObject.Find("Lights").animation.IsPlaying(beat.getKey() == 2 ? "left" : "right"));
	}
}
