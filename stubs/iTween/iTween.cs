// Stand-in for the iTween tweening plug-in: really tweens over game time; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// The enums hold nine of iTween's ease types and two of its loop types. iTween also has
	/// others, such as easeInQuad, punch and pingPong. A name given here as a string that is not in
	/// these enums falls back through ToEnum to easeOutExpo or to none.
	/// </summary>
	public enum EaseType
	{
		linear,
		spring,
		easeOutQuad, easeInOutQuad,
		easeInExpo, easeOutExpo,
		easeInBack, easeOutBack,
		easeOutBounce
	}

	public enum LoopType
	{
		none,
		loop
	}

	// What a tween drives. A new tween replaces a running one of the same kind on the object.
	enum Kind { Move, Scale, Rotate, Color, Shake }

	// One colour the tween drives: a material's colour or a GUITexture's.
	class ColorSlot
	{
		public Material material;
		public GUITexture texture;
		public Color from;
		public Color to;

		public Color Get() { return texture != null ? texture.color : material.color; }
		public void Set(Color c) { if (texture != null) texture.color = c; else material.color = c; }
	}

	Kind kind;
	bool by;							// MoveBy: the target is the start plus the amount
	Dictionary<string, object> args;
	float duration;
	float delay;
	float elapsed;
	bool ignoreTimeScale;
	float lastRealTime;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	bool begun;
	bool finished;
	Vector3 fromV;
	Vector3 toV;
	List<ColorSlot> slots;

	#region Static API

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Args("position", position, time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, false, args);
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Move, true, Args("amount", amount, time));
	}

	/// <summary>
	/// The amount is taken in degrees here (see Begin). iTween's RotateBy takes it in whole turns
	/// and multiplies it by 360, so an amount of 0.5 turns 180 degrees there but half a degree
	/// here.
	/// </summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, true, args);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Args("scale", scale, time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, false, args);
	}

	public static void ShakeScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Shake, false, Args("amount", amount, time));
	}

	public static void ColorTo(GameObject target, Color color, float time)
	{
		ColorTo(target, Args("color", color, time));
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Color, false, args);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Args("alpha", alpha, time));
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Color, false, args);
	}

	static Hashtable Args(string key, object value, float time)
	{
		Hashtable h = new Hashtable();
		h.Add(key, value);
		h.Add("time", time);
		return h;
	}

	static void Launch(GameObject target, Kind kind, bool by, Hashtable args)
	{
		if (target == null)
			return;
		Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		if (args != null)
		{
			foreach (DictionaryEntry e in args)
				a[e.Key.ToString()] = e.Value;
		}
		foreach (iTween old in target.GetComponentsInChildren<iTween>())
		{
			if (old.gameObject == target && old.kind == kind && !old.finished)
			{
				old.finished = true;
				Destroy(old);
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.Setup(kind, by, a);
	}

	#endregion

	void Setup(Kind k, bool isBy, Dictionary<string, object> a)
	{
		kind = k;
		by = isBy;
		args = a;
		duration = a.ContainsKey("time") ? ToFloat(a["time"]) : 1f;
		delay = a.ContainsKey("delay") ? ToFloat(a["delay"]) : 0f;
		ignoreTimeScale = a.ContainsKey("ignoretimescale") && Convert.ToBoolean(a["ignoretimescale"], CultureInfo.InvariantCulture);
		if (a.ContainsKey("easetype"))
			easeType = ToEnum(a["easetype"], EaseType.easeOutExpo);
		if (a.ContainsKey("looptype"))
			loopType = ToEnum(a["looptype"], LoopType.none);
		if (duration <= 0f)
			loopType = LoopType.none;
		lastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (finished)
			return;
		float dt;
		if (ignoreTimeScale)
		{
			float now = Time.realtimeSinceStartup;
			dt = now - lastRealTime;
			lastRealTime = now;
		}
		else
			dt = Time.deltaTime;

		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f)
				return;
			dt = -delay;
			delay = 0f;
		}
		if (!begun)
			Begin();

		elapsed += dt;
		if (elapsed < duration)
		{
			Apply(elapsed / duration);
			return;
		}
		if (loopType == LoopType.none)
		{
			Apply(1f);
			finished = true;
			Send("oncomplete", "oncompletetarget", args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
			Destroy(this);
			return;
		}
		elapsed %= duration;
		Apply(elapsed / duration);
	}

	// Takes the start values when the tween really starts, after any delay.
	void Begin()
	{
		begun = true;
		Transform tr = transform;
		switch (kind)
		{
		case Kind.Move:
			// MoveTo always works in world positions in this stub, and an "islocal" argument is
			// ignored. iTween's MoveTo uses localPosition when that argument is true.
			fromV = tr.position;
			toV = by ? fromV + GetVector("amount", Vector3.zero) : GetVector("position", fromV);
			break;
		case Kind.Scale:
			fromV = tr.localScale;
			toV = GetVector("scale", fromV);
			break;
		case Kind.Rotate:
			// Turns by the amount in degrees about the object's local axes.
			fromV = tr.localEulerAngles;
			toV = fromV + GetVector("amount", Vector3.zero);
			break;
		case Kind.Shake:
			fromV = tr.localScale;
			toV = GetVector("amount", Vector3.zero);
			break;
		case Kind.Color:
			slots = CollectSlots(!args.ContainsKey("includechildren") || Convert.ToBoolean(args["includechildren"], CultureInfo.InvariantCulture));
			foreach (ColorSlot s in slots)
			{
				s.from = s.Get();
				s.to = args.ContainsKey("color") ? (Color)args["color"] : s.from;
				if (args.ContainsKey("alpha"))
					s.to.a = ToFloat(args["alpha"]);
				else if (args.ContainsKey("amount"))
					s.to.a = ToFloat(args["amount"]);
			}
			break;
		}
	}

	// t is the linear progress, 0 to 1.
	void Apply(float t)
	{
		float p = t >= 1f ? 1f : Ease(easeType, t);
		Transform tr = transform;
		object value = null;
		switch (kind)
		{
		case Kind.Move:
			Vector3 pos = fromV + (toV - fromV) * p;
			tr.position = pos;
			value = pos;
			break;
		case Kind.Scale:
			tr.localScale = fromV + (toV - fromV) * p;
			value = tr.localScale;
			break;
		case Kind.Rotate:
			tr.localEulerAngles = fromV + (toV - fromV) * p;
			value = tr.localEulerAngles;
			break;
		case Kind.Shake:
			// A random offset within the amount, shrinking to nothing at the end.
			float left = 1f - t;
			Vector3 offset = new Vector3(UnityEngine.Random.Range(-toV.x, toV.x), UnityEngine.Random.Range(-toV.y, toV.y),
				UnityEngine.Random.Range(-toV.z, toV.z));
			tr.localScale = t >= 1f ? fromV : fromV + offset * left;
			value = tr.localScale;
			break;
		case Kind.Color:
			foreach (ColorSlot s in slots)
			{
				Color c = new Color(s.from.r + (s.to.r - s.from.r) * p, s.from.g + (s.to.g - s.from.g) * p,
					s.from.b + (s.to.b - s.from.b) * p, s.from.a + (s.to.a - s.from.a) * p);
				s.Set(c);
				if (value == null)
					value = c;
			}
			break;
		}
		// The onupdate method is sent the tween's current value. iTween sends it the
		// "onupdateparams" argument instead, which this stub never reads.
		Send("onupdate", "onupdatetarget", value);
	}

	void Send(string methodKey, string targetKey, object param)
	{
		if (!args.ContainsKey(methodKey) || args[methodKey] == null)
			return;
		GameObject receiver = gameObject;
		if (args.ContainsKey(targetKey))
		{
			object o = args[targetKey];
			if (o is GameObject)
				receiver = (GameObject)o;
			else if (o is Component)
				receiver = ((Component)o).gameObject;
		}
		if (receiver != null)
			receiver.SendMessage(args[methodKey].ToString(), param, SendMessageOptions.DontRequireReceiver);
	}

	List<ColorSlot> CollectSlots(bool children)
	{
		List<ColorSlot> list = new List<ColorSlot>();
		if (children)
		{
			foreach (Renderer r in GetComponentsInChildren<Renderer>())
				AddMaterial(list, r.material);
		}
		else if (renderer != null)
			AddMaterial(list, renderer.material);
		if (guiTexture != null)
		{
			ColorSlot s = new ColorSlot();
			s.texture = guiTexture;
			list.Add(s);
		}
		if (guiText != null)
			AddMaterial(list, guiText.material);
		return list;
	}

	static void AddMaterial(List<ColorSlot> list, Material m)
	{
		if (m == null)
			return;
		foreach (ColorSlot s in list)
		{
			if (s.material == m)
				return;
		}
		ColorSlot slot = new ColorSlot();
		slot.material = m;
		list.Add(slot);
	}

	// A Vector3 or Transform under key, with single "x", "y", "z" keys overriding its parts.
	Vector3 GetVector(string key, Vector3 fallback)
	{
		Vector3 v = fallback;
		if (args.ContainsKey(key))
		{
			object o = args[key];
			if (o is Vector3)
				v = (Vector3)o;
			else if (o is Transform)
				v = key == "scale" ? ((Transform)o).localScale : ((Transform)o).position;
		}
		if (args.ContainsKey("x"))
			v.x = ToFloat(args["x"]);
		if (args.ContainsKey("y"))
			v.y = ToFloat(args["y"]);
		if (args.ContainsKey("z"))
			v.z = ToFloat(args["z"]);
		return v;
	}

	static float ToFloat(object o)
	{
		return Convert.ToSingle(o, CultureInfo.InvariantCulture);
	}

	static T ToEnum<T>(object o, T fallback) where T : struct
	{
		if (o is T)
			return (T)o;
		T parsed;
		if (o != null && Enum.TryParse<T>(o.ToString(), true, out parsed))
			return parsed;
		return fallback;
	}

	#region Easing

	// Maps linear progress t (0 to 1) to eased progress; 0 gives 0 and 1 gives 1.
	static float Ease(EaseType type, float t)
	{
		const float back = 1.70158f;
		switch (type)
		{
		// This spring curve is the stub's own. iTween's spring ease uses another formula, so the
		// values between start and end differ.
		case EaseType.spring:
			// A damped swing that overshoots and settles on the end.
			return 1f - Mathf.Cos(t * Mathf.PI * 4.5f) * Mathf.Exp(-6f * t);
		case EaseType.easeOutQuad:
			return t * (2f - t);
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		case EaseType.easeInExpo:
			return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInBack:
			return t * t * ((back + 1f) * t - back);
		case EaseType.easeOutBack:
			return 1f - Ease(EaseType.easeInBack, 1f - t);
		case EaseType.easeOutBounce:
			return Bounce(t);
		default:
			return t;
		}
	}

	// A ball dropped on the end value: a fall then three smaller hops, each a parabola.
	static float Bounce(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f)
			return k * t * t;
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return k * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return k * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}

	#endregion
}
