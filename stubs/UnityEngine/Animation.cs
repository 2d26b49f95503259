// Stand-in for UnityEngine's Animation and AudioSource: clips by name with a length and their events, played on the game clock; audio time advancing up to the clip's length.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode { PlayNow = 2 }

	public enum WrapMode { Default = 0, Loop = 2 }

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float length { get { return clip.length; } }
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }

		/// <summary>A clone's own state of the same clip (Instantiate): the clip and its events stay shared.</summary>
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationState current;
		readonly Queue<AnimationState> queued = new Queue<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode });
		}

		public AnimationClip clip { get { return states.Count > 0 ? states[0].clip : null; } }

		public AnimationState this[string name]
		{
			get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public bool isPlaying { get { return current != null; } }
		public bool IsPlaying(string name) { return current != null && current.name == name; }

		public bool Play() { return states.Count > 0 && Play(states[0].name); }

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found! (" + gameObject.name + ")"); return false; }
			queued.Clear();
			Start(s);
			return true;
		}

		void Start(AnimationState s)
		{
			current = s;
			s.time = 0f;
			Fire(s, -1f, 0f);
		}

		/// <summary>
		/// No blending here: the clip starts at once, where Unity fades it in over fadeLength.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		/// <summary>
		/// fadeLength is ignored here; any mode other than PlayNow waits for the current clip to
		/// end, as Unity's CompleteOthers waits for all other animations.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be queued because it couldn't be found! (" + gameObject.name + ")"); return null; }
			if (queue == QueueMode.PlayNow || current == null) Start(s);
			else queued.Enqueue(s);
			return s;
		}

		public void Stop()
		{
			current = null;
			queued.Clear();
		}

		public void Stop(string name) { if (IsPlaying(name)) Stop(); }

		void Fire(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.events.ToArray())
				if (e.time > from && e.time <= to) SendEvent(e);
		}

		void SendEvent(AnimationEvent e)
		{
			object arg = e.objectReferenceParameter != null ? (object)e.objectReferenceParameter : e.stringParameter;
			foreach (Component c in gameObject.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				if (!Messages.Has(c, e.functionName)) continue;
				if (!Messages.Call(c, e.functionName, e) && !Messages.Call(c, e.functionName, arg)) Messages.Call(c, e.functionName, null);
			}
		}

		internal override void Tick(float dt)
		{
			if (current == null || !enabled) return;
			AnimationState s = current;
			float before = s.time;
			s.time += dt;
			float length = s.length;
			Fire(s, before, Mathf.Min(s.time, length));
			if (current != s || s.time < length) return;
			if (s.wrapMode == WrapMode.Loop && length > 0f) { s.time -= length; Fire(s, -1f, s.time); return; }
			current = null;
			if (queued.Count > 0) Start(queued.Dequeue());
		}
	}

	public sealed class AudioSource : Behaviour
	{
		float position;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume = 1f;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		public float time
		{
			get { return position; }
			set { position = Mathf.Max(0f, value); }
		}

		void Awake() { if (playOnAwake && clip != null) Play(); }

		public void Play() { if (clip == null) return; isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; position = 0f; }
		/// <summary>
		/// Both overloads play nothing in this stub, unlike Unity, which plays the clip once on top
		/// of the source's own clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		internal override void Tick(float dt)
		{
			if (!isPlaying || clip == null) return;
			position += dt;
			if (position < clip.length) return;
			if (loop && clip.length > 0f) position %= clip.length;
			else { position = 0f; isPlaying = false; }
		}
	}
}
