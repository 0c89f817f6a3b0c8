// Host-side part of the Unity stand-in: what the Unity player does around the scripts (scenes,
// Resources, prefabs, the frame loop, coroutines, Invoke, deferred Destroy, message dispatch and
// Instantiate). The example and the tests call the public members here to play the player's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Plays the Unity player's part for scripts. It keeps every GameObject, pending destroy,
	/// Invoke and coroutine in static lists. It builds and loads registered scenes, and runs each
	/// frame as Start, FixedUpdate, Update, delayed calls, coroutines, Animator steps, then
	/// LateUpdate and end-of-frame destroys and loads. It also dispatches messages by reflection
	/// and clones hierarchies for Instantiate. Reset clears all of this state.
	/// </summary>
	public static class Host
	{
		// seq: the order delayed calls (Invoke, WaitForSeconds) were scheduled in, for those due at the same time.
		internal static long seq;
		internal class Invocation { public MonoBehaviour target; public string method; public float time; public float repeat; public long seq = ++Host.seq; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static object pendingLoad;

		// host-side: the fixed frame time.
		public static float deltaTime = 0.02f;

		// host-side: a new world: every object gone, no scenes, no resources, time and input at zero.
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
			scenes.Clear(); resources.Clear(); pendingLoad = null; building = false;
			Time.time = 0; Time.frameCount = 0; Time.levelLoadTime = 0; Time.timeScale = 1;
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			Application.openedURLs.Clear();
			Input.Clear();
		}

		// host-side: registers a scene builder; the registration order is the build index.
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		// host-side: what Resources.Load(name) returns.
		public static void AddResource(string name, Object asset) { resources[name] = asset; }
		internal static Object Resource(string name) { Object o; return resources.TryGetValue(name, out o) ? o : null; }
		// host-side: a GameObject that lives outside the scene (a prefab): no callbacks, not found by Find.
		public static GameObject Prefab(string name, params Type[] types)
		{
			var b = building; building = true;
			var go = new GameObject(name, types) { prefab = true };
			building = b;
			return go;
		}
		// host-side: a child object under parent (prefab or scene), with components; woken as Unity would.
		public static GameObject Child(GameObject parent, string name, params Type[] types)
		{
			var b = building; building = true;
			var go = new GameObject(name, types);
			go.transform.SetParent(parent.transform, false);
			building = b;
			if (!building && go.inScene && go.activeInHierarchy) Wake(go);
			return go;
		}
		// host-side: builds scene objects as a scene file holds them: fields are set before Awake.
		public static void Build(Action build)
		{
			var b = building; building = true;
			try { build(); } finally { building = b; }
			if (!building) foreach (var go in SceneObjects().Where(g => g.transform.parent == null).ToList()) if (go.activeInHierarchy) Wake(go);
		}
		// host-side: loads a scene at once (as the player does for the first scene).
		public static void LoadScene(string name) { Application.LoadLevel(name); ProcessLoad(); }
		// host-side: runs frames.
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		// host-side: runs frames until that much game time has passed.
		public static void Seconds(float s) { float end = Time.time + s - deltaTime / 2; while (Time.time < end) Frame(); }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && g.inScene).ToList(); }
		internal static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray()) foreach (var g in Hierarchy(c.gameObject)) yield return g;
		}
		static IEnumerable<Behaviour> Live()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>())
				.Where(b => !b.destroyed && b.awoken && b.enabled).ToList();
		}

		internal static void Load(object level) { pendingLoad = level; }

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += deltaTime * Time.timeScale;
			Time.deltaTime = deltaTime * Time.timeScale;
			Starts();
			// FixedUpdate runs exactly once per frame here, with the same step as Update, while
			// Unity runs it zero or more times per frame on its own fixed timestep.
			foreach (var b in Live()) if (b.started && !b.destroyed && b.enabled) Call(b, "FixedUpdate");
			Starts();
			foreach (var b in Live()) if (b.started && !b.destroyed && b.enabled) Call(b, "Update");
			var plain = coroutines.Where(c => !(c.waiting is WaitForSeconds)).ToList();
			RunDelayed();
			RunCoroutines(plain);
			foreach (var a in Live().OfType<Animator>()) a.Advance(Time.deltaTime);
			foreach (var b in Live()) if (b.started && !b.destroyed && b.enabled) Call(b, "LateUpdate");
			EndOfFrame();
		}

		static void Starts()
		{
			foreach (var b in Live()) if (!b.started && !b.destroyed)
			{
				b.started = true;
				var r = Call(b, "Start") as IEnumerator;
				if (r != null) StartCoroutine((MonoBehaviour)b, r, "Start");
			}
		}

		// Due Invokes and WaitForSeconds resumptions run from one queue, by due time, then in the order
		// they were scheduled, as Unity's delayed calls do.
		static void RunDelayed()
		{
			float now = Time.time + 1e-5f;
			var due = invokes.Where(i => i.time <= now).Select(i => (i.time, i.seq, (object)i))
				.Concat(coroutines.Select(c => (c, w: c.waiting as WaitForSeconds)).Where(x => x.w != null && x.w.until <= now).Select(x => (x.w.until, x.w.seq, (object)x.c)))
				.OrderBy(d => d.Item1).ThenBy(d => d.Item2).Select(d => d.Item3).ToList();
			foreach (var d in due)
			{
				if (d is Coroutine c) { if (c.done) coroutines.Remove(c); else { c.waiting = null; Step(c); } continue; }
				var i = (Invocation)d;
				if (!invokes.Contains(i)) continue;
				if (i.repeat < 0) invokes.Remove(i); else { i.time += i.repeat > 0 ? i.repeat : deltaTime; i.seq = ++seq; }
				if (i.target.destroyed) { invokes.Remove(i); continue; }   // as in Unity, an inactive object's Invoke still runs
				Invoke(i.target, i.method, null, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			var w = c.waiting;
			if (w == null) return true;
			if (w is WWW www) return www.isDone;
			if (w is Coroutine other) return other.done;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			// Any other yielded object, such as WaitForEndOfFrame or WaitForFixedUpdate, counts as
			// ready at the next coroutine pass, as yield null does. Unity resumes these at the end
			// of the frame or after the next FixedUpdate.
			return true;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; break; }
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; break; }
				if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) { w.until = Time.time + w.seconds; w.seq = ++seq; }
				c.waiting = y;
				break;
			}
			if (c.done) coroutines.Remove(c);
		}

		static void RunCoroutines(List<Coroutine> plain)
		{
			foreach (var c in plain)
			{
				if (c.done) { coroutines.Remove(c); continue; }
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (Ready(c)) { c.waiting = null; Step(c); }
			}
		}

		static void EndOfFrame()
		{
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time + 1e-5f).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLoad != null) ProcessLoad();
		}

		static void ProcessLoad()
		{
			var level = pendingLoad; pendingLoad = null;
			if (level == null) return;
			int index = level is int i ? i : scenes.FindIndex(s => s.Key == (string)level);
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene '" + level + "' couldn't be loaded: not in the build settings"); return; }
			foreach (var go in SceneObjects().Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
			destroyQueue.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.levelLoadTime = Time.time;
			var survivors = SceneObjects().ToList();
			Build(scenes[index].Value);
			foreach (var go in survivors) if (!go.destroyed && go.activeInHierarchy)
				foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) if (b.enabled) Invoke(b, "OnLevelWasLoaded", index, true);
		}

		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToList()) WakeComponent(c);
			foreach (Transform ch in go.transform.children.ToList()) Wake(ch.gameObject);
		}
		internal static void WakeComponent(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); if (b.destroyed || !b.gameObject.activeInHierarchy) return; }
			else if (!b.enabled) return;
			if (b.enabled) Call(b, "OnEnable");
		}
		internal static void Sleep(GameObject go)
		{
			foreach (var g in Hierarchy(go).ToList())
				foreach (var b in g.components.OfType<Behaviour>().ToList())
					if (b.awoken && b.enabled) Call(b, "OnDisable");
			foreach (var c in coroutines.Where(c => c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy)) c.done = true;
		}

		/// <summary>
		/// A Transform given here is only flagged destroyed and stays among its object's
		/// components, while Unity refuses to destroy a Transform and logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				bool live = go.inScene && go.activeInHierarchy;
				foreach (Transform ch in go.transform.children.ToList()) DestroyNow(ch.gameObject);
				foreach (var c in go.components.ToList())
				{
					var b = c as Behaviour;
					if (b != null && b.awoken && go.inScene)
					{
						if (live && b.enabled) Call(b, "OnDisable");
						Call(b, "OnDestroy");
					}
					c.destroyed = true;
				}
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component comp && !(obj is Transform))
			{
				var b = comp as Behaviour;
				if (b != null && b.awoken && comp.gameObject.inScene)
				{
					if (b.enabled && comp.gameObject.activeInHierarchy) Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else obj.destroyed = true;
			invokes.RemoveAll(i => i.target.destroyed);
			foreach (var c in coroutines.Where(c => c.owner.destroyed)) c.done = true;
		}

		// ---- message dispatch ----
		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static MethodInfo Find(Type t, string name, object value)
		{
			string key = t.FullName + "." + name + "/" + (value == null ? "" : value.GetType().FullName);
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (var ty = t; ty != null && m == null; ty = ty.BaseType)
			{
				var ms = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToList();
				m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
					?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
					?? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && value == null && !x.GetParameters()[0].ParameterType.IsValueType);
			}
			methodCache[key] = m;
			return m;
		}
		// Calls a method by name; an exception is logged and the frame goes on, as in Unity.
		internal static object Invoke(object target, string name, object value, bool quiet)
		{
			var m = Find(target.GetType(), name, value);
			if (m == null) { if (!quiet) Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called."); return null; }
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}
		internal static object Call(object target, string name) { return Invoke(target, name, null, true); }
		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				if (Find(b.GetType(), name, value) != null) { any = true; Invoke(b, name, value, true); }
			return any;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			// Any other Object that is neither a GameObject, a Component nor a ScriptableObject
			// comes back as the original itself, while Unity's Instantiate returns a new copy of
			// such an asset.
			if (srcGo == null) return original is ScriptableObject ? (Object)CloneObject(original, new Dictionary<object, object>()) : original;
			var map = new Dictionary<object, object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			var b = building; building = true;
			var copy = CloneGo(srcGo, map, pairs);
			copy.name = srcGo.name + "(Clone)";
			foreach (var p in pairs)
			{
				CopyFields(p.Key, p.Value, map);
				var an = p.Value as Animator;   // each Animator copy gets its own state behaviours
				if (an != null) an.behaviours = an.behaviours.Select(kv => new KeyValuePair<string, StateMachineBehaviour>(kv.Key, (StateMachineBehaviour)CloneObject(kv.Value, map))).ToList();
			}
			if (parent != null) copy.transform.SetParent(parent, false);
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			building = b;
			if (!building && copy.inScene && copy.activeInHierarchy) Wake(copy);
			return (Object)map[original];
		}

		static GameObject CloneGo(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.tag; go.layer = src.layer; go.activeSelfValue = src.activeSelfValue;
			map[src] = go; map[src.transform] = go.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, go.transform));
			foreach (var c in src.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (var ch in src.transform.children)
			{
				var cg = CloneGo(ch.gameObject, map, pairs);
				cg.transform.parentValue = go.transform;
				go.transform.children.Add(cg.transform);
			}
			return go;
		}

		// Unity's serializer gives every serialized field of a new script a value: "" for strings, empty
		// arrays and lists, a new instance of a [Serializable] class.
		internal static void InitSerialized(object o, int depth = 0)
		{
			for (var t = o.GetType(); t != null && !Engine(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(o) != null) continue;
					var ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (depth < 7 && ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null && !ft.IsAbstract && !ft.IsGenericType)
					{
						var n = Activator.CreateInstance(ft);
						if (!Engine(ft)) InitSerialized(n, depth + 1);
						f.SetValue(o, n);
					}
				}
		}

		static bool Engine(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(Behaviour)) { ((Behaviour)dst).enabledValue = ((Behaviour)src).enabledValue; continue; }
				if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
				bool engine = Engine(t);
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "children" || f.Name == "parentValue") continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					object v;
					if (CopyValue(f.GetValue(src), map, engine, out v)) f.SetValue(dst, v);
				}
			}
		}

		static object CloneObject(object src, Dictionary<object, object> map)
		{
			object dst;
			try { dst = Activator.CreateInstance(src.GetType(), true); }
			catch (MissingMethodException) { dst = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(src.GetType()); }
			if (src is Object so) ((Object)dst).name = so.name;
			CopyFields(src, dst, map);
			return dst;
		}

		// Copies a serialized value: references into the copied hierarchy lead to the copies.
		static bool CopyValue(object v, Dictionary<object, object> map, bool engine, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return true;
			if (v is Object o) { object m; if (map.TryGetValue(o, out m)) result = m; return true; }
			var t = v.GetType();
			if (t.IsValueType) return true;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; CopyValue(a.GetValue(i), map, engine, out e); na.SetValue(e, i); }
				result = na; return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) { object ne; CopyValue(e, map, engine, out ne); l.Add(ne); }
				result = l; return true;
			}
			if (v is IDictionary d && engine)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) nd[e.Key] = e.Value;
				result = nd; return true;
			}
			if (v is Delegate || v is IDictionary) return engine;
			// The copy shares one AnimationCurve or Gradient with the original here, while Unity's
			// Instantiate gives the copy its own.
			if (Engine(t)) return true;   // engine assets and holders (AnimationCurve, Gradient...) are shared
			if (t.IsSerializable)
			{
				object done;
				// A serializable object reached through two fields keeps a single copy shared by
				// both. Unity's serializer stores such classes by value, so each field gets its
				// own copy.
				if (map.TryGetValue(v, out done)) { result = done; return true; }
				var n = Activator.CreateInstance(t, true);
				map[v] = n;
				CopyFields(v, n, map);
				result = n; return true;
			}
			return false;
		}
	}
}
