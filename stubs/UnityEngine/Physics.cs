// Stand-in for UnityEngine's Camera, colliders and Physics: perspective and orthographic projection, ray and sphere casts against box colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Builds rays and screen points from fieldOfView or orthographicSize and the screen size, and
	/// casts against every enabled BoxCollider with a slab test in each box's local frame, keeping
	/// the nearest hit.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// This stub ignores the shader and the tag, unlike Unity, which renders with the
		/// replacement shader.
		/// </summary>
		public void SetReplacementShader(Shader shader, string replacementTag) { }

		/// <summary>Half the view's height at one unit of distance (perspective) or in world units (orthographic).</summary>
		float HalfHeight { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = (position.x / Screen.width) * 2f - 1f, ny = (position.y / Screen.height) * 2f - 1f;
			float h = HalfHeight, w = h * aspect;
			Quaternion r = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + r * new Vector3(nx * w, ny * h, 0f), r * Vector3.forward);
			return new Ray(transform.position, r * new Vector3(nx * w, ny * h, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight, w = h * aspect;
			float d = orthographic ? 1f : local.z;
			if (d == 0f) d = 1e-5f;
			float nx = local.x / d / w, ny = local.y / d / h;
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray, 0f, Mathf.Infinity, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Cast(ray, 0f, distance, out hitInfo); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance) { return Cast(ray, radius, distance, out hitInfo); }

		/// <summary>The nearest enabled box collider of an active object that the ray (grown by radius) meets.</summary>
		static bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			// Only box colliders are tested here, unlike Unity, whose casts hit every collider
			// type.
			foreach (Object o in Engine.FindAll(typeof(BoxCollider), false))
			{
				var box = (BoxCollider)o;
				if (!box.enabled) continue;
				float t;
				if (Hits(box, ray, radius, out t) && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = box, point = ray.GetPoint(t), distance = t };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Hits(BoxCollider box, Ray ray, float radius, out float distance)
		{
			Transform t = box.transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 scale = t.lossyScale;
			Vector3 origin = inv * (ray.origin - t.position);
			Vector3 dir = inv * ray.direction;
			// Growing each half-size by the radius tests a box with sharp corners, so near edges
			// and corners a SphereCast here can hit where a true sphere would miss.
			Vector3 half = new Vector3(Mathf.Abs(box.size.x * scale.x) / 2f + radius, Mathf.Abs(box.size.y * scale.y) / 2f + radius, Mathf.Abs(box.size.z * scale.z) / 2f + radius);
			Vector3 c = Vector3.Scale(box.center, scale);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = origin[i] - c[i], d = dir[i];
				if (Mathf.Abs(d) < 1e-8f) { if (o < -half[i] || o > half[i]) return false; continue; }
				float t1 = (-half[i] - o) / d, t2 = (half[i] - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Mathf.Max(tmin, t1);
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmax < 0f) return false;
			distance = Mathf.Max(0f, tmin);
			return true;
		}
	}
}
