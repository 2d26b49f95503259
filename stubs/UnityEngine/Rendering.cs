// Stand-in for UnityEngine's renderers, materials, text meshes, GUI elements and particles: nothing is drawn, every value is held.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }

		public Material() { colors["_Color"] = Color.white; }
		public Material(Material source) { foreach (KeyValuePair<string, Color> c in source.colors) colors[c.Key] = c.Value; mainTexture = source.mainTexture; shader = source.shader; name = source.name; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		internal Material Copy() { return new Material(this); }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// Here material and sharedMaterial are one object; in Unity, reading material first clones
		/// the shared material, so edits to it stop reaching other renderers.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { mat = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public bool updateWhenOffscreen { get; set; } }
	public sealed class TrailRenderer : Renderer { public float time { get; set; } }
	public sealed class ParticleRenderer : Renderer { public float maxParticleSize { get; set; } }

	public sealed class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
	}

	public sealed class ParticleEmitter : Component
	{
		public bool enabled = true;
	}

	public sealed class ParticleAnimator : Component
	{
		public Color[] colorAnimation { get; set; }
		public Vector3 worldRotationAxis { get; set; }
	}

	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

	public enum TextAlignment { Left = 0 }

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
		public Font font { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
	}

	public class GUIElement : Behaviour { }

	public sealed class GUIText : GUIElement
	{
		Material mat;
		public string text { get; set; }
		public Font font { get; set; }
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public Vector2 pixelOffset { get; set; }
	}

	public sealed class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public Texture texture { get; set; }
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
		public Vector3 velocity { get; set; }
	}
}
