// Stand-in of UnityEngine's object model: Object, Component, Behaviour, MonoBehaviour, GameObject.
// Lifecycle, messages, coroutines and cloning are run by Runtime (Runtime.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal string objectName = "";
		[NonSerialized] static int nextId;
		[NonSerialized] internal readonly int id = ++nextId;

		public string name
		{
			get { return this is Component c && (object)c.gameObject != null ? c.gameObject.objectName : objectName; }
			set { if (this is Component c && (object)c.gameObject != null) c.gameObject.objectName = value; else objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return id; }

		public override string ToString() { return name; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return id; }

		public static Object Instantiate(Object original)
		{
			return Runtime.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Runtime.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Runtime.Destroy(obj, false);
		}

		public static void DestroyImmediate(Object obj)
		{
			Runtime.Destroy(obj, true);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public Camera camera { get { return owner.GetComponent<Camera>(); } }
		public GUIText guiText { get { return owner.GetComponent<GUIText>(); } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }

		// Called by Runtime after the component is attached and its fields are set.
		internal virtual void OnAttach() { }
		internal virtual void OnDetach() { }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Runtime.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, startQueued, enableCalled;
		[NonSerialized] internal Runtime.Messages messages;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runtime.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var m = Runtime.FindMethod(GetType(), methodName, null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Runtime.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Runtime.FindMethod(GetType(), methodName, value == null ? null : value.GetType());
			if (m == null || m.GetParameters().Length != 1) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Runtime.StartCoroutine(this, (IEnumerator)m.Invoke(this, new[] { value }), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Runtime.StopCoroutines(this, methodName);
		}

		public void Invoke(string methodName, float time)
		{
			Runtime.Invoke(this, methodName, time);
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool dontDestroy;
		[NonSerialized] internal bool isAsset;
		[NonSerialized] Transform _transform;

		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for any other
		/// value.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
		/// in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			objectName = name;
			_transform = new Transform();
			_transform.owner = this;
			components.Add(_transform);
			Runtime.AddRoot(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Unity 4: the getter answers whether the object is active in the hierarchy, the setter sets its own flag.
		public bool active
		{
			get { return activeInHierarchy; }
			set { Runtime.SetActive(this, value, false); }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; t != null; t = t.parentTransform)
				{
					if (!t.owner.activeSelf || t.owner.isAsset) return false;
				}
				return true;
			}
		}

		public void SetActiveRecursively(bool state)
		{
			Runtime.SetActive(this, state, true);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Runtime.AddComponent(this, typeof(T));
		}

		public T GetComponent<T>() where T : class
		{
			var list = components;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] is T t && !list[i].destroyed) return t;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			return FindInChildren<T>(this);
		}

		static T FindInChildren<T>(GameObject go) where T : class
		{
			if (!go.activeSelf) return null;
			T found = go.GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in go.transform.children)
			{
				found = FindInChildren<T>(child.owner);
				if (found != null) return found;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			var result = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> result) where T : class
		{
			if (!includeInactive && !go.activeSelf) return;
			foreach (Component c in go.components)
			{
				if (c is T t && !c.destroyed) result.Add(t);
			}
			foreach (Transform child in go.transform.children) Collect(child.owner, includeInactive, result);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Runtime.SendMessage(this, methodName, value, options);
		}

		public static GameObject Find(string name) { return Runtime.Find(name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Runtime.FindWithTag(tag); }
	}
}
