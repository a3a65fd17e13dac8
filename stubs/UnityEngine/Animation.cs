// Stand-in of Unity's legacy Animation: named clips played over their length with speed, wrap mode and
// normalized time; a clip may carry curves on the local position, scale or Euler angles of a transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
			Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			// Values between keys are interpolated in a straight line and no key has tangents.
			// Unity instead evaluates a Hermite curve through each key's tangents. For keys (0, 0)
			// and (2, 10), time 0.5 gives 2.5 here.
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * Mathf.InverseLerp(a.time, b.time, time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class AnimationClip : Object
	{
		// A curve on one axis (0 x, 1 y, 2 z) of a transform's localPosition, localScale or localEulerAngles.
		internal struct Binding
		{
			public string path, property;
			public int axis;
			public AnimationCurve curve;
		}

		public float length = 1f;
		public WrapMode wrapMode;
		internal readonly List<Binding> bindings = new List<Binding>();

		/// <summary>
		/// The type argument is ignored, and propertyName is read only as a vector property and
		/// axis of a transform. Unity binds any animatable property of the given component type.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			string property = propertyName.Replace("m_LocalPosition", "localPosition").Replace("m_LocalScale", "localScale");
			int dot = property.LastIndexOf('.');
			bindings.Add(new Binding { path = relativePath, property = property.Substring(0, dot), axis = property[dot + 1] - 'x', curve = curve });
		}
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		bool _enabled;

		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip.length; } }

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		public float normalizedSpeed { get { return speed / length; } set { speed = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable, Runtime.IEngineTick
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] Dictionary<string, AnimationState> states;
		[NonSerialized] bool autoPlayed;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new Dictionary<string, AnimationState>();
					foreach (AnimationClip c in clips)
					{
						states[c.name] = new AnimationState { clip = c, name = c.name, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
					}
				}
				return states;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips.Add(clip);
			states = null;
		}

		public AnimationState this[string name]
		{
			get { return States.TryGetValue(name, out AnimationState s) ? s : null; }
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States.Values) if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// <summary>
		/// The mode argument is ignored, and every other playing state is stopped and rewound, as
		/// PlayMode.StopAll does in Unity. With StopSameLayer, Unity stops only the states on the
		/// same layer.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in States.Values)
			{
				if (s != state && s.enabled) { s.enabled = false; s.time = 0f; }
			}
			state.enabled = true;
			autoPlayed = true;
			Sample(state);
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0f; }
		}

		public void Rewind()
		{
			foreach (AnimationState s in States.Values)
			{
				s.time = 0f;
				if (s.enabled) Sample(s);
			}
		}

		public IEnumerator GetEnumerator() { return States.Values.GetEnumerator(); }

		internal override void OnAttach() { Runtime.tickers.Add(this); }

		bool Runtime.IEngineTick.Alive { get { return !destroyed; } }

		void Runtime.IEngineTick.Tick(float deltaTime, float realDeltaTime)
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			if (!autoPlayed)
			{
				autoPlayed = true;
				if (playAutomatically) Play();
			}
			foreach (AnimationState s in States.Values)
			{
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				float len = s.length;
				switch (s.wrapMode)
				{
					case WrapMode.Loop:
						s.time = Mathf.Repeat(s.time, len);
						break;
					case WrapMode.PingPong:
						break;
					case WrapMode.ClampForever:
						s.time = Mathf.Clamp(s.time, 0f, len);
						break;
					default:
						if (s.time >= len || s.time < 0f)
						{
							s.time = Mathf.Clamp(s.time, 0f, len);
							Sample(s);
							s.enabled = false;
							s.time = 0f;
							continue;
						}
						break;
				}
				Sample(s);
			}
		}

		void Sample(AnimationState s)
		{
			float t = s.wrapMode == WrapMode.PingPong ? Mathf.PingPong(s.time, s.length) : s.time;
			foreach (AnimationClip.Binding b in s.clip.bindings)
			{
				Transform target = string.IsNullOrEmpty(b.path) ? transform : transform.Find(b.path);
				if (target == null) continue;
				float v = b.curve.Evaluate(t);
				Vector3 value = b.property == "localScale" ? target.localScale : b.property == "localEulerAngles" ? target.localEulerAngles : target.localPosition;
				if (b.axis == 0) value.x = v; else if (b.axis == 1) value.y = v; else value.z = v;
				if (b.property == "localScale") target.localScale = value;
				else if (b.property == "localEulerAngles") target.localEulerAngles = value;
				else target.localPosition = value;
			}
		}
	}
}
