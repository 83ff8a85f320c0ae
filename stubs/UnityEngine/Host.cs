// Stand-in for the Unity engine: the host's side of the player loop. It keeps the scene, runs the life
// cycle, messages, coroutines, Invoke and level loads, clones objects, and steps frames. The start
// program and the tests register levels and prefabs here and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<GameObject> pendingActivation = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		internal static bool buildingAsset;
		static int deferDepth, pendingLevel = -1;
		static bool inFrame, loadedOutside;
		static AsyncOperation loading;

		/// <summary>True while a level's builder and its Awake pass run.</summary>
		public static bool LoadingLevel { get; private set; }

		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		public static void RegisterLevel(int level, Action builder) { levels[level] = builder; }
		public static void RegisterPrefab(string path, Func<GameObject> builder) { prefabBuilders[path] = builder; prefabs.Remove(path); }

		internal static GameObject Prefab(string path)
		{
			GameObject go;
			if (prefabs.TryGetValue(path, out go)) return go;
			Func<GameObject> builder;
			if (!prefabBuilders.TryGetValue(path, out builder)) return null;
			bool was = buildingAsset;
			buildingAsset = true;
			try { go = builder(); } finally { buildingAsset = was; }
			go.prefabPath = path;
			return prefabs[path] = go;
		}

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		/// <summary>Every object in the scene, active or not, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToList(); } }

		// ---- life cycle ----
		internal static void Activate(GameObject go)
		{
			if (go.isAsset || !go.activeInHierarchy) return;
			if (deferDepth > 0) { if (!pendingActivation.Contains(go)) pendingActivation.Add(go); return; }
			foreach (var t in Subtree(go.transform))
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (var c in t.gameObject.components.ToList())
				{
					if (c.destroyed || c.gameObject != t.gameObject) continue;
					if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
					var b = c as Behaviour;
					if (b != null && b.enabled && !b.enabledState && !b.destroyed && t.gameObject.activeInHierarchy) Enable(b);
				}
			}
		}

		internal static void Enable(Behaviour b) { b.enabledState = true; Call(b, "OnEnable"); }
		internal static void Disable(Behaviour b) { b.enabledState = false; Call(b, "OnDisable"); }

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now && !wasActive) Activate(go);
			else if (!now && wasActive)
				foreach (var t in Subtree(go.transform))
					foreach (var c in t.gameObject.components.ToList())
					{
						var b = c as Behaviour;
						if (b != null && b.enabledState) Disable(b);
						coroutines.RemoveAll(r => r.owner == c);
					}
		}

		static IEnumerable<Transform> Subtree(Transform t)
		{
			yield return t;
			foreach (var c in t.children.ToList())
				foreach (var d in Subtree(c)) yield return d;
		}

		static void BeginDefer() { deferDepth++; }
		static void EndDefer()
		{
			if (--deferDepth > 0) return;
			var list = pendingActivation.ToList();
			pendingActivation.Clear();
			foreach (var go in list) Activate(go);
		}

		// ---- messages ----
		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			MethodInfo[] found;
			if (methodCache.TryGetValue((type, name), out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
			return methodCache[(type, name)] = list.ToArray();
		}

		static bool Fits(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length != args.Length) return false;
			for (int i = 0; i < ps.Length; i++)
				if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
			return true;
		}

		/// <summary>Calls the message on the component with the arguments, or with none; true when it had it.</summary>
		public static bool Call(Component c, string message, params object[] args)
		{
			args = args ?? new object[0];
			var methods = FindMethods(c.GetType(), message);
			MethodInfo m = methods.FirstOrDefault(x => Fits(x.GetParameters(), args));
			object[] used = args;
			if (m == null) { m = methods.FirstOrDefault(x => x.GetParameters().Length == 0); used = null; }
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, used);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, message);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void Send(GameObject go, string message, object[] args, SendMessageOptions options)
		{
			bool any = false;
			foreach (var c in go.components.ToList())
				if (!c.destroyed && !(c is Transform)) any |= Call(c, message, args);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + message + " has no receiver!");
		}

		/// <summary>Sends a message to every component on every active object.</summary>
		public static void SendToAll(string message, params object[] args)
		{
			foreach (var go in Active())
				foreach (var c in go.components.ToList())
					if (!c.destroyed && go.activeInHierarchy) Call(c, message, args);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.waitFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); }
				if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.frame = Time.frameCount;
				if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds;
				else c.waitFor = y;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= Time.frameCount || Time.time < c.until) return false;
			object w = c.waitFor;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		// ---- frames ----
		/// <summary>Runs one frame: network, Start, Update, Invoke, coroutines, physics, OnGUI, destroys, level loads.</summary>
		public static void Step()
		{
			inFrame = true; loadedOutside = false;
			try
			{
				Network.Poll();
				foreach (var b in Behaviours().Where(b => !b.started).ToList())
					if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
				foreach (var b in Behaviours().Where(b => b.started).ToList())
					if (Live(b)) Call(b, "Update");
				foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
				{
					invokes.Remove(i);
					if (i.owner) Call(i.owner, i.method);
				}
				foreach (var c in coroutines.ToList())
				{
					if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
					if (coroutines.Contains(c) && Ready(c)) Advance(c);
				}
				// Physics advances once per frame, after Update and coroutines, by the fixed frame
				// step. Unity runs physics before Update on its own fixed timestep, zero or more
				// times in a frame.
				Physics.Step(Time.deltaTime);
				GUI.BeginFrame();
				// OnGUI is called once per frame here, while Unity calls it several times a frame,
				// once for each layout, repaint and input event.
				foreach (var b in Behaviours().ToList())
					if (Live(b) && b.started && FindMethods(b.GetType(), "OnGUI").Length > 0) Call(b, "OnGUI");
				foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
				if (loading != null) StepAsyncLoad();
				if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; DoLoadLevel(l); }
			}
			finally { inFrame = false; }
			Time.Advance();
		}

		/// <summary>Steps frames for the given game time.</summary>
		public static void Run(float seconds)
		{
			int n = Mathf.CeilToInt(seconds / Time.deltaTime);
			for (int i = 0; i < n; i++) Step();
		}

		static IEnumerable<Behaviour> Behaviours()
		{
			return Active().SelectMany(g => g.components.OfType<Behaviour>());
		}
		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// ---- levels ----
		// Between frames (the host's input) a load is done at once; asking again for the same level before
		// the next frame is the same request, as the engine loads once at the end of a frame.
		internal static void LoadLevel(int level)
		{
			if (inFrame) pendingLevel = level;
			else if (!loadedOutside || level != Application.loadedLevel) { loadedOutside = true; DoLoadLevel(level); }
		}

		internal static AsyncOperation LoadLevelAsync(int level)
		{
			loading = new AsyncOperation { level = level };
			return loading;
		}

		static void StepAsyncLoad()
		{
			// Progress climbs by a fixed 0.3 each frame: 0.3, 0.6, then capped at 0.9 on the third
			// frame, when the level loads if activation is allowed. Unity's progress follows the
			// real loading work.
			loading.progress = Mathf.Min(0.9f, loading.progress + 0.3f);
			if (loading.progress < 0.9f || !loading.allowSceneActivation) return;
			var op = loading;
			loading = null;
			DoLoadLevel(op.level);
			op.progress = 1;
			op.isDone = true;
		}

		static void DoLoadLevel(int level)
		{
			Action builder;
			if (!levels.TryGetValue(level, out builder)) { Debug.LogError("Level " + level + " is not registered"); return; }
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep && !g.destroyed).ToList()) DestroyNow(go);
			destroyQueue.RemoveAll(d => !d.Key);
			Application.level = level;
			LoadingLevel = true;
			BeginDefer();
			try { builder(); }
			finally { EndDefer(); LoadingLevel = false; }
			SendToAll("OnLevelWasLoaded", level);
		}

		// ---- destroy ----
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			var go = o as GameObject;
			if (go != null)
			{
				foreach (var t in Subtree(go.transform).Reverse().ToList())
				{
					foreach (var c in t.gameObject.components.ToList()) Remove(c, false);
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				return;
			}
			var comp = o as Component;
			if (comp != null) Remove(comp, true);
			else o.destroyed = true;
		}

		static void Remove(Component c, bool detach)
		{
			if (c.destroyed) return;
			var b = c as Behaviour;
			if (b != null && b.enabledState) Disable(b);
			if (c.awoken && !(c is Transform)) Call(c, "OnDestroy");
			coroutines.RemoveAll(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
			c.destroyed = true;
			if (detach) c.gameObject.components.Remove(c);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool asset = buildingAsset;
			var copy = CloneTree(srcGo.transform, map, asset);
			foreach (var pair in map.ToList())
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			var root = copy.gameObject;
			root.name = srcGo.name + "(Clone)";
			root.transform.localPos = position ?? srcGo.transform.position;
			root.transform.localRot = position.HasValue ? rotation : srcGo.transform.rotation;
			root.transform.localScl = srcGo.transform.localScale;
			if (!asset)
			{
				foreach (var t in Subtree(root.transform)) objects.Add(t.gameObject);
				Activate(root);
			}
			return original is GameObject ? root : (Object)map[original];
		}

		static Transform CloneTree(Transform src, Dictionary<object, object> map, bool asset)
		{
			var go = new GameObject(src.gameObject.name, asset) { tag = src.gameObject.tag, layer = src.gameObject.layer, active = src.gameObject.active };
			map[src.gameObject] = go;
			foreach (var c in src.gameObject.components)
			{
				if (c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			var t = go.transform;
			t.localPos = src.localPos; t.localRot = src.localRot; t.localScl = src.localScl;
			foreach (var child in src.children)
			{
				var ct = CloneTree(child, map, asset);
				ct.parentT = t;
				t.children.Add(ct);
			}
			return t;
		}

		static readonly HashSet<Type> baseTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			var b = src as Behaviour;
			if (b != null) ((Behaviour)dst).SetEnabledSilently(b.enabled);
			for (Type t = src.GetType(); t != null && !baseTypes.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every field without NonSerialized is copied, private ones included, while
					// Unity copies only public fields and those marked SerializeField.
					if (f.IsNotSerialized) continue;
					object v = Remap(f.GetValue(src), map);
					if (v != Skip) f.SetValue(dst, v);
				}
		}

		static readonly object Skip = new object();
		static object Element(object e, Dictionary<object, object> map) { object r = Remap(e, map); return r == Skip ? e : r; }

		// Copies what Unity serializes; other references (dictionaries, delegates, ...) keep the clone's own.
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			var arr = v as Array;
			if (arr != null)
			{
				var na = (Array)arr.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(Element(arr.GetValue(i), map), i);
				return na;
			}
			var type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) nl.Add(Element(e, map));
				return nl;
			}
			if (type.IsSerializable && !type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null)
			{
				var n = Activator.CreateInstance(type);
				// The copy is registered before its fields are filled, so two fields that point at
				// one object get one shared copy and a cycle ends. Unity's serializer gives each
				// field its own copy instead.
				map[v] = n;
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object fv = Remap(f.GetValue(v), map);
					if (fv != Skip) f.SetValue(n, fv);
				}
				return n;
			}
			return Skip;
		}

		/// <summary>Destroys every object, kept ones too, and clears frames, prefs cache, network and physics state.</summary>
		public static void Reset()
		{
			Network.Reset();
			foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); pendingActivation.Clear(); prefabs.Clear();
			pendingLevel = -1; loading = null; deferDepth = 0; LoadingLevel = false; loadedOutside = false;
			Physics.Reset();
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.Reload();
			Time.Reset();
		}
	}
}
