// Stand-in for UnityEngine's Resources, PlayerPrefs and assets (TextAsset, AudioClip, Texture, Font, Shader, Mesh): files from the Resources folder beside the program, the host's placeholder prefabs, preferences in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; }

		/// <summary>Reads a PCM WAV file's header: its length is the data size over the byte rate.</summary>
		internal static AudioClip FromWav(string name, byte[] data)
		{
			var clip = new AudioClip { name = name };
			int pos = 12, byteRate = 1;
			while (pos + 8 <= data.Length)
			{
				string id = Encoding.ASCII.GetString(data, pos, 4);
				int size = BitConverter.ToInt32(data, pos + 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(data, pos + 16);
				if (id == "data") { clip.length = (float)size / Math.Max(1, byteRate); break; }
				pos += 8 + size + (size & 1);
			}
			return clip;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public sealed class Shader : Object
	{
		/// <summary>
		/// Gives a new shader for any name in this stub; Unity's Shader.Find gives null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Mesh() { vertices = new Vector3[0]; }
	}

	public sealed class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		/// <summary>The host's placeholder prefabs, by the path the game loads them with.</summary>
		public static Func<string, Object> prefabs;
		/// <summary>Where the Resources folder is (beside the program unless the host says otherwise).</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Object found;
			if (!loaded.TryGetValue(path, out found) || found.destroyed)
			{
				found = prefabs != null ? prefabs(path) : null;
				string file = Path.Combine(folder, path);
				if (found == null && File.Exists(file + ".txt"))
					found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
				if (found == null && File.Exists(file + ".wav"))
					found = AudioClip.FromWav(Path.GetFileName(path), File.ReadAllBytes(file + ".wav"));
				if (found == null) return null;
				loaded[path] = found;
			}
			return systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var list = Engine.FindAll(type, true);
			foreach (Object o in loaded.Values) if (type.IsInstanceOfType(o) && !list.Contains(o)) list.Add(o);
			return list.ToArray();
		}

		/// <summary>
		/// Unloads nothing in this stub, and the loaded cache keeps every asset; Unity frees assets
		/// that nothing references any more.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public sealed class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		/// <summary>The file the preferences persist to; a test or the host may point it elsewhere.</summary>
		public static string path
		{
			get { return file ?? (file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.txt")); }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, string> p in Values) sb.Append(p.Key).Append('\t').Append(p.Value).Append('\n');
			File.WriteAllText(path, sb.ToString());
		}

		/// <summary>
		/// Every set writes the whole file at once in this stub; Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue) { string v; float f; return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue; }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
