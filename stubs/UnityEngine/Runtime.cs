// Stand-in of the Unity player's engine loop: object registry, component lifecycle by reflection
// (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy), scenes, coroutines,
// Invoke, SendMessage, Instantiate as a clone of the whole object, deferred Destroy, and the physics step.
// The host drives it through Headless.Player (Player.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal sealed class Messages
		{
			public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy,
				OnApplicationQuit, OnTriggerEnter, OnTriggerStay, OnTriggerExit, OnRenderImage;

			static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

			public static Messages For(Type t)
			{
				if (!cache.TryGetValue(t, out Messages m))
				{
					m = new Messages();
					m.Awake = FindMethod(t, "Awake", null);
					m.Start = FindMethod(t, "Start", null);
					m.Update = FindMethod(t, "Update", null);
					m.LateUpdate = FindMethod(t, "LateUpdate", null);
					m.FixedUpdate = FindMethod(t, "FixedUpdate", null);
					m.OnEnable = FindMethod(t, "OnEnable", null);
					m.OnDisable = FindMethod(t, "OnDisable", null);
					m.OnDestroy = FindMethod(t, "OnDestroy", null);
					m.OnApplicationQuit = FindMethod(t, "OnApplicationQuit", null);
					m.OnTriggerEnter = FindMethod(t, "OnTriggerEnter", typeof(Collider));
					m.OnTriggerStay = FindMethod(t, "OnTriggerStay", typeof(Collider));
					m.OnTriggerExit = FindMethod(t, "OnTriggerExit", typeof(Collider));
					m.OnRenderImage = FindMethod(t, "OnRenderImage", typeof(RenderTexture));
					cache[t] = m;
				}
				return m;
			}

			public bool HasTrigger { get { return OnTriggerEnter != null || OnTriggerStay != null || OnTriggerExit != null; } }
		}

		sealed class Ticker
		{
			public MonoBehaviour owner;
			public Action call;
		}

		sealed class InvokeCall
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		// ---- state ----
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Ticker> updaters = new List<Ticker>(), lateUpdaters = new List<Ticker>(), fixedUpdaters = new List<Ticker>();
		static readonly List<MonoBehaviour> renderImage = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly Queue<KeyValuePair<string, AsyncOperation>> additiveLoads = new Queue<KeyValuePair<string, AsyncOperation>>();
		internal static readonly List<IEngineTick> tickers = new List<IEngineTick>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static HashSet<long> overlaps = new HashSet<long>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> overlapPairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		static string levelToLoad;
		static bool deferAwake;
		static int phaseTick;
		static float fixedAccumulator;

		internal static TextWriter output = Console.Out;
		internal static int exceptionCount;
		internal static bool quitRequested;

		internal interface IEngineTick
		{
			void Tick(float deltaTime, float realDeltaTime);
			bool Alive { get; }
		}

		internal static void Print(string line)
		{
			output.WriteLine(line);
		}

		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			exceptionCount++;
			Console.Error.WriteLine("Exception: " + e);
		}

		// ---- registry ----
		internal static void AddRoot(GameObject go) { roots.Add(go); }

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			roots.Remove(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = AttachRaw(go, type);
			InitSerializable(c, 0);
			Register(c);
			return c;
		}

		static Component AttachRaw(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			return c;
		}

		static void Register(Component c)
		{
			c.OnAttach();
			if (c is MonoBehaviour mb)
			{
				mb.messages = Messages.For(mb.GetType());
				if (mb.messages.Update != null) updaters.Add(new Ticker { owner = mb, call = Bind(mb, mb.messages.Update) });
				if (mb.messages.LateUpdate != null) lateUpdaters.Add(new Ticker { owner = mb, call = Bind(mb, mb.messages.LateUpdate) });
				if (mb.messages.FixedUpdate != null) fixedUpdaters.Add(new Ticker { owner = mb, call = Bind(mb, mb.messages.FixedUpdate) });
				if (mb.messages.OnRenderImage != null) renderImage.Add(mb);
				if (deferAwake) deferred.Add(mb);
				else if (mb.gameObject.activeInHierarchy) Awaken(mb);
			}
		}

		static Action Bind(MonoBehaviour mb, MethodInfo m)
		{
			if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
			return () => m.Invoke(mb, null);
		}

		static void Call(MonoBehaviour mb, MethodInfo m)
		{
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, null);
				if (r is IEnumerator e) StartCoroutine(mb, e, null);
			}
			catch (Exception e) { LogException(e); }
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, mb.messages.Awake);
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabledFlag) Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			mb.enableCalled = true;
			Call(mb, mb.messages.OnEnable);
			QueueStart(mb);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableCalled) return;
			mb.enableCalled = false;
			Call(mb, mb.messages.OnDisable);
		}

		static void QueueStart(MonoBehaviour mb)
		{
			if (mb.started || mb.startQueued) return;
			mb.startQueued = true;
			pendingStart.Add(mb);
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				var batch = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb.startQueued = false;
					if (mb.destroyed || mb.started || !mb.enabledFlag || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					Call(mb, mb.messages.Start);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				if (mb.enabledFlag) Enable(mb);
				else Disable(mb);
			}
		}

		static List<KeyValuePair<GameObject, bool>> Snapshot(GameObject go)
		{
			var list = new List<KeyValuePair<GameObject, bool>>();
			Walk(go, g => list.Add(new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)));
			return list;
		}

		static void Walk(GameObject go, Action<GameObject> visit)
		{
			visit(go);
			foreach (Transform child in go.transform.children.ToArray()) Walk(child.owner, visit);
		}

		static void ApplyActivation(List<KeyValuePair<GameObject, bool>> before)
		{
			if (deferAwake) return;
			foreach (var entry in before)
			{
				GameObject g = entry.Key;
				if (g.destroyed) continue;
				bool now = g.activeInHierarchy;
				if (now == entry.Value) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (now)
					{
						if (!mb.awoken) Awaken(mb);
						else if (mb.enabledFlag) Enable(mb);
					}
					else
					{
						if (mb.enabledFlag) Disable(mb);
						StopCoroutines(mb, null);
					}
				}
			}
		}

		internal static void SetActive(GameObject go, bool state, bool recursive)
		{
			var before = Snapshot(go);
			if (recursive) Walk(go, g => g.activeSelf = state);
			else go.activeSelf = state;
			ApplyActivation(before);
		}

		internal static void Reparent(Transform t, Transform parent)
		{
			var before = Snapshot(t.owner);
			if (t.parentTransform != null) t.parentTransform.children.Remove(t);
			else roots.Remove(t.owner);
			t.parentTransform = parent;
			if (parent != null) parent.children.Add(t);
			else if (!t.owner.isAsset) roots.Add(t.owner);
			ApplyActivation(before);
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, bool immediate)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (immediate) DoDestroy(obj);
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DoDestroy(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DoDestroy(child.owner);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				else roots.Remove(go);
				go.destroyed = true;
			}
			else if (obj is Transform t)
			{
				// Unity refuses to destroy a Transform and logs an error instead. This stub
				// destroys the Transform's whole GameObject, with all its children and components.
				DoDestroy(t.owner);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (active && mb.enabledFlag) Disable(mb);
				StopCoroutines(mb, null);
				if (mb.awoken) Call(mb, mb.messages.OnDestroy);
			}
			c.destroyed = true;
			c.OnDetach();
		}

		static void FlushDestroyed()
		{
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch) DoDestroy(o);
			}
			updaters.RemoveAll(t => t.owner.destroyed);
			lateUpdaters.RemoveAll(t => t.owner.destroyed);
			fixedUpdaters.RemoveAll(t => t.owner.destroyed);
			renderImage.RemoveAll(mb => mb.destroyed);
			tickers.RemoveAll(t => !t.Alive);
			bodies.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
		}

		// ---- find ----
		internal static GameObject Find(string name)
		{
			bool anchored = name.StartsWith("/");
			if (anchored) name = name.Substring(1);
			int slash = name.IndexOf('/');
			string first = slash < 0 ? name : name.Substring(0, slash);
			string rest = slash < 0 ? null : name.Substring(slash + 1);
			foreach (GameObject root in roots.ToArray())
			{
				GameObject found = anchored ? Match(root, first, rest) : FindIn(root, first, rest);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject Match(GameObject go, string first, string rest)
		{
			if (go.destroyed || !go.activeSelf || go.objectName != first) return null;
			if (rest == null) return go;
			Transform t = go.transform.Find(rest);
			return t != null && t.owner.activeInHierarchy ? t.owner : null;
		}

		static GameObject FindIn(GameObject go, string first, string rest)
		{
			if (go.destroyed || !go.activeSelf) return null;
			GameObject m = Match(go, first, rest);
			if (m != null) return m;
			foreach (Transform child in go.transform.children)
			{
				GameObject found = FindIn(child.owner, first, rest);
				if (found != null) return found;
			}
			return null;
		}

		internal static GameObject[] FindWithTag(string tag)
		{
			// Any tag string is accepted here, and a tag that matches nothing gives an empty
			// array. Unity's tag searches instead throw for a tag that is not defined in the
			// project's tag list.
			var list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
			{
				if (root.activeSelf) Walk(root, g => { if (g.tag == tag && g.activeInHierarchy && !g.destroyed) list.Add(g); });
			}
			return list.ToArray();
		}

		// ---- messages by name ----
		static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();

		// The method named `name` declared on t or a base class (public or not), taking no argument when argType is
		// null, else one argument that takes argType (or, when none does, no argument).
		internal static MethodInfo FindMethod(Type t, string name, Type argType)
		{
			var key = (t, name, argType);
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo none = null, one = null;
			for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
			{
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethod) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0 && none == null) none = m;
					else if (ps.Length == 1 && argType != null && one == null && ps[0].ParameterType.IsAssignableFrom(argType)) one = m;
				}
			}
			found = one ?? none;
			methodCache[key] = found;
			return found;
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, value == null ? typeof(object) : value.GetType());
				if (m == null) continue;
				received = true;
				try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (Exception e) { LogException(e); }
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, methodName = name };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (true)
			{
				IEnumerator e = co.stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { LogException(ex); co.done = true; return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitFor = y;
				co.yieldFrame = Time.frameCount;
				co.yieldTick = phaseTick;
				if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object y = co.waitFor;
			if (y is WaitForEndOfFrame) return endOfFrame && co.yieldTick < phaseTick;
			if (endOfFrame) return false;
			if (co.yieldFrame >= Time.frameCount) return false;
			if (y is WaitForSeconds) return Time.time >= co.resumeTime;
			if (y is Coroutine other) return other.done;
			if (y is AsyncOperation op) return op.isDone;
			if (y is WWW www) return www.isDone;
			// Any other yielded value resumes on the first ordinary coroutine pass of a later
			// frame, after Update. This includes null and WaitForFixedUpdate. Unity instead
			// resumes a WaitForFixedUpdate after the next physics step.
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			phaseTick++;
			var batch = coroutines.ToArray();
			foreach (Coroutine co in batch)
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co, endOfFrame)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour mb, string name)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == (object)mb && (name == null || co.methodName == name)) co.done = true;
			}
		}

		internal static void Invoke(MonoBehaviour mb, string method, float delay)
		{
			invokes.Add(new InvokeCall { owner = mb, method = method, time = Time.time + delay });
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in invokes.ToArray())
			{
				if (call.owner.destroyed) { invokes.Remove(call); continue; }
				if (Time.time < call.time) continue;
				invokes.Remove(call);
				// When no parameterless method with this name exists, FindMethod gives null and
				// Call returns silently. Unity instead logs an error saying the Invoke could not
				// be called.
				Call(call.owner, FindMethod(call.owner.GetType(), call.method, null));
			}
		}

		// ---- scenes ----
		internal static void BuildScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			deferAwake = true;
			int first = deferred.Count;
			try { build(); }
			catch (Exception e) { LogException(e); }
			finally { deferAwake = false; }
			AwakenDeferred(first);
			Print("Loaded scene: " + name);
		}

		static void AwakenDeferred(int first)
		{
			var list = deferred.GetRange(first, deferred.Count - first);
			deferred.RemoveRange(first, deferred.Count - first);
			foreach (MonoBehaviour mb in list)
			{
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Awaken(mb);
			}
		}

		internal static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		internal static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			var op = new AsyncOperation();
			additiveLoads.Enqueue(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		static void SwitchLevel()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject root in roots.ToArray())
			{
				if (!root.dontDestroy) DoDestroy(root);
			}
			FlushDestroyed();
			BuildScene(name);
		}

		// ---- clone ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			bool wasDeferred = deferAwake;
			deferAwake = true;
			int first = deferred.Count;
			GameObject clone = CloneObject(src, null, map, pairs);
			clone.objectName = src.objectName + "(Clone)";
			clone.transform.position = position ?? src.transform.position;
			clone.transform.rotation = rotation ?? src.transform.rotation;
			clone.transform.localScale = src.transform.lossyScale;
			foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map, 0);
			foreach (var pair in pairs) Register(pair.Value);
			deferAwake = wasDeferred;
			if (!wasDeferred) AwakenDeferred(first);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.objectName);
			go.activeSelf = src.activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			if (parent != null) Reparent(go.transform, parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = AttachRaw(go, c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children) CloneObject(child.owner, go.transform, map, pairs);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly engineAssembly = typeof(Runtime).Assembly;

		// The fields Unity's serializer keeps: public or [SerializeField], not [NonSerialized]; every state field of
		// the engine's own components.
		static FieldInfo[] SerializedFields(Type t)
		{
			if (fieldCache.TryGetValue(t, out FieldInfo[] fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
			{
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					bool engine = k.Assembly == engineAssembly;
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[t] = fields;
			return fields;
		}

		static readonly object Skip = new object();

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v = CopyValue(f.GetValue(src), map, depth, f.DeclaringType.Assembly == engineAssembly);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth, bool engineField)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || value is string) return value;
			if (depth > 10) return Skip;
			if (map.TryGetValue(value, out object seen)) return seen;
			if (value is Array a)
			{
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[value] = copy;
				for (int i = 0; i < a.Length; i++)
				{
					object v = CopyValue(a.GetValue(i), map, depth + 1, engineField);
					copy.SetValue(v == Skip ? null : v, i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				map[value] = list;
				foreach (object item in (IList)value)
				{
					object v = CopyValue(item, map, depth + 1, engineField);
					list.Add(v == Skip ? null : v);
				}
				return list;
			}
			if (t.IsSerializable && !(value is Delegate) && t.Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(t, true);
				map[value] = copy;
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return engineField ? value : Skip;
		}

		// Unity's serializer never leaves a serialized field of a [Serializable] class, array or list null.
		static void InitSerializable(object target, int depth)
		{
			if (depth > 6) return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (f.DeclaringType.Assembly == engineAssembly || f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
					&& !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object v = Activator.CreateInstance(t);
					f.SetValue(target, v);
					InitSerializable(v, depth + 1);
				}
			}
		}

		// ---- frame ----
		internal static void Frame()
		{
			Time.BeginFrame();
			while (additiveLoads.Count > 0)
			{
				var load = additiveLoads.Dequeue();
				BuildScene(load.Key);
				RunStarts();
				load.Value.isDone = true;
			}
			RunStarts();

			int steps = 0;
			fixedAccumulator += Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime && steps < 10)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				steps++;
				Time.inFixedStep = true;
				RunTickers(fixedUpdaters);
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			// Unity bounds catch-up with Time.maximumDeltaTime. This stub instead runs at most 10
			// fixed steps per frame and drops the leftover time once it hits that cap. For
			// example, a 0.5 s frame with a 0.02 s step runs 10 steps, and the remaining 0.3 s is
			// discarded rather than carried over.
			if (steps == 10) fixedAccumulator = 0f;

			RunTickers(updaters);
			RunCoroutines(false);
			RunInvokes();
			foreach (IEngineTick t in tickers.ToArray())
			{
				if (t.Alive) t.Tick(Time.deltaTime, Time.unscaledFrameTime);
			}
			RunTickers(lateUpdaters);
			foreach (MonoBehaviour mb in renderImage.ToArray())
			{
				if (!mb.destroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy && mb.camera != null && mb.camera.enabled)
				{
					// OnRenderImage is called with null for both source and destination, and
					// nothing is rendered. Unity passes the camera's real source and destination
					// RenderTextures.
					try { mb.messages.OnRenderImage.Invoke(mb, new object[] { null, null }); }
					catch (Exception e) { LogException(e); }
				}
			}
			RunCoroutines(true);
			FlushDestroyed();
			if (levelToLoad != null) SwitchLevel();
			Input.EndFrame();
		}

		static void RunTickers(List<Ticker> list)
		{
			var batch = list.ToArray();
			foreach (Ticker t in batch)
			{
				MonoBehaviour mb = t.owner;
				if (mb.destroyed || !mb.started || !mb.enabledFlag || !mb.gameObject.activeInHierarchy) continue;
				try { t.call(); }
				catch (Exception e) { LogException(e); }
			}
		}

		internal static void Quit()
		{
			foreach (GameObject root in roots.ToArray())
			{
				foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
				{
					if (mb.awoken && !mb.destroyed) Call(mb, mb.messages.OnApplicationQuit);
				}
			}
			FlushDestroyed();
		}

		internal static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) DoDestroy(root);
			roots.Clear();
			updaters.Clear(); lateUpdaters.Clear(); fixedUpdaters.Clear(); renderImage.Clear();
			pendingStart.Clear(); deferred.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
			additiveLoads.Clear(); tickers.Clear(); bodies.Clear(); colliders.Clear();
			overlaps.Clear(); overlapPairs.Clear();
			levelToLoad = null; deferAwake = false; fixedAccumulator = 0f;
			exceptionCount = 0; quitRequested = false;
		}

		// ---- triggers ----
		internal static void DetectTriggers()
		{
			var live = new List<Collider>();
			foreach (Collider c in colliders)
			{
				if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy) { c.ComputeBounds(); live.Add(c); }
			}
			live.Sort((a, b) => a.minX != b.minX ? a.minX.CompareTo(b.minX) : a.id.CompareTo(b.id));
			var now = new HashSet<long>();
			for (int i = 0; i < live.Count; i++)
			{
				Collider a = live[i];
				for (int j = i + 1; j < live.Count && live[j].minX <= a.maxX; j++)
				{
					Collider b = live[j];
					if (a.gameObject == (object)b.gameObject || !Physics.Collides(a.gameObject.layer, b.gameObject.layer)) continue;
					if (!a.Overlaps(b)) continue;
					// Bounds overlap is enough here. No collider needs isTrigger, and neither
					// object needs a Rigidbody. Unity sends OnTrigger messages only when one of
					// the two colliders is a trigger and at least one side has a Rigidbody.
					if (!HasTriggerReceiver(a.gameObject) && !HasTriggerReceiver(b.gameObject)) continue;
					long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
					now.Add(key);
					bool stay = overlaps.Contains(key);
					overlapPairs[key] = new KeyValuePair<Collider, Collider>(a, b);
					Trigger(a, b, stay);
					Trigger(b, a, stay);
				}
			}
			foreach (long key in overlaps)
			{
				if (now.Contains(key)) continue;
				var pair = overlapPairs[key];
				overlapPairs.Remove(key);
				if (!pair.Key.destroyed && !pair.Value.destroyed)
				{
					SendTrigger(pair.Key.gameObject, pair.Value, m => m.OnTriggerExit);
					SendTrigger(pair.Value.gameObject, pair.Key, m => m.OnTriggerExit);
				}
			}
			overlaps = now;
		}

		static bool HasTriggerReceiver(GameObject go)
		{
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && mb.messages != null && mb.messages.HasTrigger) return true;
			}
			return false;
		}

		static void Trigger(Collider self, Collider other, bool stay)
		{
			SendTrigger(self.gameObject, other, stay ? (Func<Messages, MethodInfo>)(m => m.OnTriggerStay) : m => m.OnTriggerEnter);
		}

		static void SendTrigger(GameObject go, Collider other, Func<Messages, MethodInfo> pick)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.awoken) continue;
				MethodInfo m = pick(mb.messages);
				if (m == null) continue;
				try { m.Invoke(mb, new object[] { other }); }
				catch (Exception e) { LogException(e); }
			}
		}
	}
}
