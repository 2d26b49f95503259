// Stand-in for the engine's message dispatch: finds script methods by name (private ones too) and calls them, logging what they throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Finds a type's instance methods of a name with at most one parameter, walking base types up
	/// to Object and caching them. Pick prefers a one-parameter method that accepts the value, else
	/// a parameterless one. Run converts the value and logs any exception instead of passing it on.
	/// Send calls each live MonoBehaviour, and Call starts an IEnumerator result as a coroutine.
	/// </summary>
	internal static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			return byName[name] = list.ToArray();
		}

		public static bool Has(object target, string name) { return Methods(target.GetType(), name).Length > 0; }

		static MethodInfo Pick(MethodInfo[] methods, object value)
		{
			MethodInfo fallback = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : Accepts(ps[0].ParameterType, value))) return m;
				if (ps.Length == 0 && fallback == null) fallback = m;
				if (ps.Length == 1 && fallback == null && value == null) fallback = m;
			}
			return fallback;
		}

		static bool Accepts(Type type, object value)
		{
			if (type.IsInstanceOfType(value)) return true;
			return (type.IsEnum || type.IsPrimitive) && value is IConvertible;
		}

		static object Convert(Type type, object value)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.ToObject(type, value);
			return System.Convert.ChangeType(value, type);
		}

		/// <summary>Calls the method and returns what it returned; exceptions are logged as the engine does.</summary>
		public static object Invoke(object target, string name, object value, bool logMissing)
		{
			MethodInfo m = Pick(Methods(target.GetType(), name), value);
			if (m == null) { if (logMissing) Debug.LogError(target.GetType().Name + "." + name + " not found"); return null; }
			return Run(target, m, value);
		}

		static object Run(object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(ps[0].ParameterType, value) };
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>Calls a life-cycle method; an IEnumerator result becomes a coroutine.</summary>
		public static bool Call(object target, string name, object value)
		{
			MethodInfo m = Pick(Methods(target.GetType(), name), value);
			if (m == null) return false;
			object result = Run(target, m, value);
			if (result is IEnumerator && target is MonoBehaviour) Engine.StartCoroutine((MonoBehaviour)target, (IEnumerator)result, name);
			return true;
		}

		/// <summary>SendMessage to every script of an object.</summary>
		public static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				received |= Call(c, name, value);
			}
			return received;
		}
	}
}
