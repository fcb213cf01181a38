// Stand-in for the Unity engine's player loop, Time, coroutines, Instantiate/Destroy and SceneManager (engine not rebuilt): frames on a virtual clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the host (the engine player's part) drives: scenes, frames, the virtual clock.</summary>
	public static class EngineHost
	{
		public static float FrameTime = 0.05f;
		public static Action<string> BuildScene;
		public static string[] BuildScenes;
		public static Action<string> Log = Console.WriteLine;

		public static void LoadFirstScene(string name)
		{
			Application.loadedLevelName = name;
			BuildScene?.Invoke(name);
		}
		public static void Step() { Loop.Step(); }
		public static void RunSeconds(float seconds)
		{
			double end = Time.realD + seconds - 1e-6;
			while (Time.realD < end) Loop.Step();
		}
		public static void Reset() { Loop.Reset(); }
		public static IEnumerable<GameObject> Objects { get { return Loop.objects.Where(o => !o.destroyed).ToArray(); } }
	}

	public static class Time
	{
		internal static double timeD, realD;
		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		internal static int frameCount;
	}

	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame { }

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame;
		internal int waitFrame;
		internal double waitTime;
		internal Coroutine waitingFor;
		internal WWW www;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	static class Loop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invoker> invokes = new List<Invoker>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static string pendingScene;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Invoker { public MonoBehaviour owner; public string method; public double next; public float repeat; }

		internal static void Reset()
		{
			// As when the player quits: live objects get OnDisable and OnDestroy first.
			foreach (var o in objects.Where(o => !o.destroyed && (object)o.transform.parent == null).ToList()) DestroyNow(o);
			foreach (var o in objects) { o.destroyed = true; foreach (var c in o.comps) c.destroyed = true; }
			objects.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear();
			pendingScene = null;
			Time.timeD = Time.realD = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			Application.loadedLevelName = "";
			Camera.mainCam = null;
			UnityEngine.EventSystems.EventSystem.current = new UnityEngine.EventSystems.EventSystem();
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			EngineHost.Log(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- messages ----
		// A parameterless instance method, declared on the type or a base below MonoBehaviour.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0 && !x.IsGenericMethodDefinition);
			return methods[key] = m;
		}

		internal static void Send(Component c, string message)
		{
			if (!(c is MonoBehaviour)) return;
			var m = FindMethod(c.GetType(), message);
			if (m == null) return;
			try { m.Invoke(c, null); }
			catch (Exception e) { Report(e); }
		}

		// Awake (once) and OnEnable for a component on an object that is active in the hierarchy.
		internal static void Wake(Component c)
		{
			var b = c as Behaviour;
			if ((object)b == null || c.destroyed) return;
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.on && !b.destroyed && b.go.activeInHierarchy) Enable(b);
		}

		internal static void Enable(Behaviour b) { if (!b.live) { b.live = true; Send(b, "OnEnable"); } }
		internal static void Disable(Behaviour b) { if (b.live) { b.live = false; Send(b, "OnDisable"); } }

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
				if (go.activeInHierarchy) Wake(c);
			foreach (var k in go.transform.kids.ToArray())
				if (k.go.active && k.go.activeInHierarchy) Activate(k.go);
		}

		static void Deactivate(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
			{
				if (c is Behaviour b) Disable(b);
				if (c is MonoBehaviour mb) StopAll(mb);
			}
			foreach (var k in go.transform.kids.ToArray())
				if (k.go.active) Deactivate(k.go);
		}

		// ---- frames ----
		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (var o in objects.ToArray())
				foreach (var c in o.comps.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && mb.on && o.activeInHierarchy) yield return mb;
		}

		static bool Pending(Object o) { return destroyQueue.Any(d => ReferenceEquals(d, o) || o is Component c && ReferenceEquals(d, c.go)); }

		static void StartIfNeeded(MonoBehaviour mb)
		{
			if (mb.started || Pending(mb)) return;
			mb.started = true;
			Send(mb, "Start");
		}

		internal static void Step()
		{
			Time.frameCount++;
			// Each Step advances both clocks by exactly FrameTime, 0.05 s unless the host changes
			// it, however long the frame really took. Unity's frames follow the real clock.
			// deltaTime is that fixed step times timeScale, e.g. 0.025 at timeScale 0.5.
			Time.realD += EngineHost.FrameTime;
			Time.deltaTime = EngineHost.FrameTime * Time.timeScale;
			Time.timeD += Time.deltaTime;

			foreach (var mb in Live().ToList()) if (IsLive(mb)) StartIfNeeded(mb);
			foreach (var mb in Live().ToList())
			{
				if (!IsLive(mb)) continue;
				StartIfNeeded(mb);
				// FixedUpdate runs exactly once per frame, right before the same object's Update.
				// Unity runs it on its own fixed timestep, zero or several times a frame, and
				// calls every FixedUpdate before any Update.
				if (IsLive(mb)) Send(mb, "FixedUpdate");
				// This stub sends no LateUpdate message; Unity calls LateUpdate on each active
				// behaviour after all Updates.
				if (IsLive(mb)) Send(mb, "Update");
			}
			foreach (var co in routines.ToList())
				if (!co.done && !co.endOfFrame && co.waitingFor == null && Time.frameCount >= co.waitFrame && Time.timeD >= co.waitTime - 1e-5 && (co.www == null || co.www.isDone))
					Advance(co);
			foreach (var inv in invokes.ToList())
			{
				if (Time.timeD < inv.next - 1e-5 || !invokes.Contains(inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (inv.repeat > 0) inv.next += inv.repeat; else invokes.Remove(inv);
				if (!inv.owner.gameObject.activeInHierarchy) continue;
				var m = FindMethod(inv.owner.GetType(), inv.method);
				try { m?.Invoke(inv.owner, null); } catch (Exception e) { Report(e); }
			}
			foreach (var co in routines.Where(c => c.endOfFrame).ToList()) { co.endOfFrame = false; Advance(co); }
			EndOfFrame();
		}

		static bool IsLive(MonoBehaviour mb) { return !mb.destroyed && mb.on && mb.go.activeInHierarchy; }

		static void EndOfFrame()
		{
			DestroyDue();
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			foreach (var o in objects.Where(o => !o.destroyed && (object)o.transform.parent == null && !o.keep).ToList()) DestroyNow(o);
			Application.loadedLevelName = name;
			EngineHost.BuildScene?.Invoke(name);
			DestroyDue();
		}

		static void DestroyDue()
		{
			var due = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (var o in due) DestroyNow(o);
		}

		internal static void LoadScene(string name) { pendingScene = name; }

		internal static void QueueDestroy(Object o)
		{
			if (!o.destroyed && !destroyQueue.Any(d => ReferenceEquals(d, o))) destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				if ((object)go.transform.parentT != null) go.transform.parentT.kids.Remove(go.transform);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				if (c is Behaviour b) { Disable(b); if (b.awoken) Send(b, "OnDestroy"); }
				Gone(c);
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var k in go.transform.kids.ToArray()) DestroyTree(k.go);
			foreach (var c in go.comps.ToArray())
				if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
			foreach (var c in go.comps) Gone(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Gone(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb) { StopAll(mb); invokes.RemoveAll(i => i.owner == mb); }
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, method = method };
			co.stack.Push(routine);
			routines.Add(co);
			Advance(co);
			return co;
		}

		internal static void Advance(Coroutine co)
		{
			co.waitingFor = null; co.www = null; co.waitTime = 0;
			while (!co.done)
			{
				if (co.stack.Count == 0) { Finish(co); return; }
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(ex); Finish(co); return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = e.Current;
				co.waitFrame = Time.frameCount + 1;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is Coroutine other)
				{
					if (other.done) continue;
					co.waitingFor = other; other.waiters.Add(co);
				}
				else if (y is WaitForSeconds w) co.waitTime = Time.timeD + w.seconds;
				else if (y is WaitForEndOfFrame) co.endOfFrame = true;
				else if (y is WWW www) co.www = www;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			routines.Remove(co);
			foreach (var w in co.waiters.ToList()) if (!w.done) Advance(w);
			co.waiters.Clear();
		}

		internal static void Stop(Coroutine co)
		{
			if (co.done) return;
			co.done = true;
			routines.Remove(co);
			foreach (var w in co.waiters) { w.waitingFor = null; w.waitFrame = Time.frameCount + 1; }
			co.waiters.Clear();
		}

		internal static void StopAll(MonoBehaviour mb) { foreach (var c in routines.Where(c => c.owner == mb).ToList()) Stop(c); }
	}

	// Instantiate: copies a GameObject tree with its components, their serialized fields, and references inside the tree remapped.
	static class Clone
	{
		static readonly Assembly Engine = typeof(Clone).Assembly;
		static readonly object Skip = new object();
		static readonly MethodInfo Memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Of(Object original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (original is GameObject g) return Tree(g, map);
			// Anything that is neither a GameObject nor a Component fails this cast with an
			// InvalidCastException. Unity's Instantiate also copies other objects, such as
			// materials or ScriptableObjects.
			var c = (Component)original;
			Tree(c.gameObject, map);
			return (Object)map[c];
		}

		static GameObject Tree(GameObject src, Dictionary<object, object> map)
		{
			var root = Copy(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) Fields((Component)pair.Value, from, map);
			if (root.activeInHierarchy) Loop.ActiveChanged(root, false);
			return root;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { IsPlaceholder = src.IsPlaceholder, tag = src.tag };
			go.active = src.active;
			map[src] = go;
			var t = go.transform; var st = src.transform;
			map[st] = t;
			if (parent != null) { t.parentT = parent; parent.kids.Add(t); }
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			var rt = (RectTransform)t; var srt = (RectTransform)st;
			rt.sizeDelta = srt.sizeDelta;
			foreach (var c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				if (n is Behaviour nb) nb.on = ((Behaviour)c).on;
				go.comps.Add(n);
				map[c] = n;
			}
			foreach (var k in st.kids) Copy(k.go, t, map);
			return go;
		}

		static void Fields(Component to, Component from, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == Engine;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					var v = Value(f.GetValue(from), map, engine);
					if (v != Skip) f.SetValue(to, v);
				}
			}
		}

		static object Value(object v, Dictionary<object, object> map, bool engine)
		{
			if (v == null) return null;
			if (v is Object o) { object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType(), true);
			if (v is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { var e = Value(a.GetValue(i), map, engine); n.SetValue(e == Skip ? null : e, i); }
				return n;
			}
			var type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) { var x = Value(e, map, engine); n.Add(x == Skip ? null : x); }
				return n;
			}
			if (type.IsValueType || v is string || engine) return v;
			// A [Serializable] class value is copied with MemberwiseClone, a shallow copy whose
			// lists and nested objects stay shared with the original. Unity's serializer copies
			// such nested values as well.
			return (type.Attributes & TypeAttributes.Serializable) != 0 ? Memberwise.Invoke(v, null) : Skip;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Loop.LoadScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Loop.LoadScene(EngineHost.BuildScenes[sceneBuildIndex]); }
	}
}
