// Stand-in for UnityEngine's Object: names, engine-side null, Instantiate (deep clone with references remapped), Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Treats a destroyed object as null and false. Instantiate copies the source's whole
	/// hierarchy, mapping each old object and component to its copy, then copies fields through
	/// Remap so references into the tree point at the copies, and registers and awakens the clone.
	/// Destroy is handed to the engine's queue.
	/// </summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		// A component's name is its object's name, as in the engine.
		public string name
		{
			get { var c = this as Component; return c != null && c.gameObject != null ? c.gameObject.name : objectName; }
			set { var c = this as Component; if (c != null && c.gameObject != null) c.gameObject.name = value; else objectName = value ?? ""; }
		}

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object x, Object y) { bool xn = IsNull(x), yn = IsNull(y); if (xn || yn) return xn && yn; return ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Vector3?)position, (Quaternion?)rotation);
		}

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) return CloneAsset(original);
			var map = new Dictionary<object, object>();
			GameObject clone = CloneHierarchy(source, null, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Value is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			Engine.Register(clone, true);
			Engine.Awaken(clone);
			return original is Component ? (Object)map[original] : clone;
		}

		static Object CloneAsset(Object original)
		{
			var copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component copy;
				if (c is Transform) copy = go.transform;
				else { copy = (Component)Activator.CreateInstance(c.GetType(), true); copy.gameObject = go; go.components.Add(copy); }
				map[c] = copy;
			}
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) t.SetParentLocal(parent);
			foreach (Transform child in new List<Transform>(source.transform.children))
				CloneHierarchy(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Transform) return;
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type type = from.GetType(); type != null && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					// Script classes get only their public fields copied here, unlike Unity, which
					// also copies private fields marked SerializeField.
					if (!engineType && !f.IsPublic) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			if (value is Material) return ((Material)value).Copy();
			if (value is AnimationState) { if (!map.TryGetValue(value, out mapped)) map[value] = mapped = ((AnimationState)value).Copy(); return mapped; }
			if (value is Array)
			{
				var array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) Engine.QueueDestroy(obj);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Engine.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			List<Object> all = Engine.FindAll(type, false);
			return all.Count > 0 ? all[0] : null;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum Space { World = 0, Self = 1 }
}
