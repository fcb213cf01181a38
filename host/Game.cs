using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Does the engine player's part and no more: builds each scene from the scene table, fills the
	/// serialized references a scene file would hold, runs frames, and turns typed commands into touches.
	/// </summary>
	public static class Game
	{
		static readonly Assembly Scripts = typeof(SplashSceneScript).Assembly;
		static Dictionary<Type, Component> sceneInstances = new Dictionary<Type, Component>();
		static readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();
		static readonly List<KeyValuePair<string, Action>> placeUnder = new List<KeyValuePair<string, Action>>();
		public static TextWriter Out = Console.Out;

		/// <summary>Starts the first scene (the splash).</summary>
		public static void Start()
		{
			EngineHost.Reset();
			prefabs.Clear();
			EngineHost.BuildScenes = Scenes.BuildOrder;
			EngineHost.BuildScene = Build;
			Animator.Events.Clear();
			foreach (var e in Scenes.AnimationEvents) Animator.Events[e.Key] = e.Value;
			EngineHost.LoadFirstScene(Scenes.First);
		}

		public static string Scene => Application.loadedLevelName;

		static void Build(string name)
		{
			Out.WriteLine("[scene] " + name);
			sceneInstances = new Dictionary<Type, Component>();
			foreach (var c in EngineHost.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
				if (c != null && !sceneInstances.ContainsKey(c.GetType())) sceneInstances[c.GetType()] = c;
			SceneObject[] objects;
			if (!Scenes.Table.TryGetValue(name, out objects)) { Out.WriteLine("[scene] not in the scene table: " + name); return; }
			var built = new List<KeyValuePair<GameObject, bool>>();
			var added = new List<Component>();
			foreach (var o in objects)
			{
				// "Parent/Name" sits under an earlier object; one with no scripts only stands for content (a placeholder).
				int slash = o.Name.LastIndexOf('/');
				string leaf = o.Name.Substring(slash + 1);
				var go = o.Scripts.Length == 0 ? GameObject.CreatePlaceholder(leaf) : new GameObject(leaf);
				go.SetActive(false);
				if (slash > 0) go.transform.SetParent(built.First(b => b.Key.name == o.Name.Substring(0, slash)).Key.transform, false);
				foreach (var t in o.Scripts)
				{
					var c = go.AddComponent(t);
					sceneInstances[t] = c;
					added.Add(c);
				}
				built.Add(new KeyValuePair<GameObject, bool>(go, o.Active));
			}
			foreach (var c in added) Fill(c);
			var order = Scenes.Under.Keys.ToList();
			foreach (var u in placeUnder.OrderBy(p => order.IndexOf(p.Key) is int i && i >= 0 ? i : order.Count)) u.Value();
			placeUnder.Clear();
			foreach (var r in Scenes.Refs) FillRefs(r.Key, r.Value);
			for (int i = 0; i < objects.Length; i++)
				foreach (var v in objects[i].Values) SetValue(built[i].Key, v.Key, v.Value);
			foreach (var b in built) if (b.Value) b.Key.SetActive(true);
		}

		/// <summary>An inspector value of the scripts on an object that have the field: a Text's text, an Image's sprite or an AudioClip (by name), or the field's value.</summary>
		static void SetValue(GameObject go, string field, object value)
		{
			foreach (var c in go.GetComponents<MonoBehaviour>())
			{
				var f = c.GetType().GetField(field);
				if (f == null) continue;
				var held = f.GetValue(c);
				if (held is Text t) t.text = (string)value;
				else if (held is Image i) i.sprite = Resources.Load<Sprite>((string)value);
				else if (held is AudioClip) f.SetValue(c, Resources.Load<AudioClip>((string)value));
				else f.SetValue(c, Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		/// <summary>The entry for owner's field, looked up under the owner's type and its bases.</summary>
		static bool Lookup<T>(Dictionary<string, T> table, Type owner, string field, out T value)
		{
			for (var t = owner; t != null && t.Assembly == Scripts; t = t.BaseType)
				if (table.TryGetValue(t.Name + "." + field, out value)) return true;
			value = default(T);
			return false;
		}

		/// <summary>The scene's instance of the script a "Type.Field" path names, and that field (null when the scene has none).</summary>
		static Component Owner(string path, out FieldInfo field)
		{
			int dot = path.LastIndexOf('.');
			Component owner;
			sceneInstances.TryGetValue(Scripts.GetTypes().First(t => t.Name == path.Substring(0, dot)), out owner);
			field = owner == null ? null : owner.GetType().GetField(path.Substring(dot + 1));
			return owner;
		}

		static void FillRefs(string key, string[] paths)
		{
			FieldInfo f, pf;
			var owner = Owner(key, out f);
			if (owner == null) return;
			var et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
			var arr = Array.CreateInstance(et, paths.Length);
			for (int i = 0; i < paths.Length; i++) { var o = Owner(paths[i], out pf); arr.SetValue(o == null ? null : pf.GetValue(o), i); }
			if (f.FieldType.IsArray) f.SetValue(owner, arr);
			else { var list = (IList)Activator.CreateInstance(f.FieldType); foreach (var e in arr) list.Add(e); f.SetValue(owner, list); }
		}

		/// <summary>The object a reference holds: a GameObject, or the object a component is on.</summary>
		static GameObject ObjectOf(object o) => o as GameObject ?? ((Component)o).gameObject;

		static bool IsScript(Type t) => t.Assembly == Scripts && typeof(Component).IsAssignableFrom(t);

		static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (; t != null && t.Assembly == Scripts; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						yield return f;
		}

		/// <summary>Gives each null serialized reference of a scene script what the scene file would.</summary>
		static void Fill(Component owner)
		{
			foreach (var f in SerializedFields(owner.GetType()))
			{
				if (f.IsInitOnly || f.GetValue(owner) != null && !(f.GetValue(owner) is UnityEngine.Object u && u == null)) continue;
				string key = owner.GetType().Name + "." + f.Name;
				var ft = f.FieldType;
				if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					// A serialized array or list loads empty, never null, unless the scene table gives its length.
					int n;
					var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
					var arr = Array.CreateInstance(et, Lookup(Scenes.ArrayLengths, owner.GetType(), f.Name, out n) ? n : 0);
					for (int i = 0; i < arr.Length; i++) arr.SetValue(typeof(UnityEngine.Object).IsAssignableFrom(et) ? Reference(et, key + "[" + i + "]", owner, true) : null, i);
					bool hidden;
					if (Lookup(Scenes.Inactive, owner.GetType(), f.Name, out hidden))
						foreach (var e in arr) ObjectOf(e).SetActive(false);
					if (ft.IsArray) f.SetValue(owner, arr);
					else { var list = (IList)Activator.CreateInstance(ft); foreach (var e in arr) list.Add(e); f.SetValue(owner, list); }
					continue;
				}
				if (!typeof(UnityEngine.Object).IsAssignableFrom(ft))
				{
					// Unity's serializer gives a [Serializable] plain class field a fresh instance.
					if (ft.IsClass && ft != typeof(string) && !f.IsNotSerialized && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(System.Type.EmptyTypes) != null)
						f.SetValue(owner, Activator.CreateInstance(ft));
					continue;
				}
				Type script;
				Component held;
				if (Lookup(Scenes.SceneObjects, owner.GetType(), f.Name, out script) && sceneInstances.TryGetValue(script, out held))
				{
					f.SetValue(owner, ft == typeof(GameObject) ? (object)held.gameObject : held.gameObject.GetComponent(ft) ?? held.gameObject.AddComponent(ft));
					continue;
				}
				Type[] extra;
				string other;
				if (Lookup(Scenes.Prefabs, owner.GetType(), f.Name, out extra))
				{
					// A prefab: an asset outside the scene carrying its scripts; Instantiate makes live copies.
					var p = GameObject.CreatePrefab(key);
					prefabs.Add(p);
					foreach (var t in extra) { var c = p.AddComponent(t); if (IsScript(t)) Fill(c); }
					f.SetValue(owner, ft == typeof(GameObject) ? (object)p : p.GetComponent(ft) ?? p.AddComponent(ft));
					continue;
				}
				if (Lookup(Scenes.SameObject, owner.GetType(), f.Name, out other))
				{
					var holder = owner.GetType().GetField(other).GetValue(owner) as Component;
					if (holder != null)
					{
						var c = holder.GetComponents<Component>().FirstOrDefault(x => ft.IsInstanceOfType(x)) ?? holder.gameObject.AddComponent(ft);
						if (IsScript(ft)) Fill(c);
						f.SetValue(owner, c);
					}
				}
				else if (Lookup(Scenes.Own, owner.GetType(), f.Name, out extra))
				{
					var o = Reference(ft, key, owner, true);
					var go = ObjectOf(o);
					foreach (var t in extra) { var c = go.AddComponent(t); if (IsScript(t)) Fill(c); }
					f.SetValue(owner, o);
				}
				else f.SetValue(owner, Reference(ft, key, owner));
				int kids;
				if (Lookup(Scenes.Children, owner.GetType(), f.Name, out kids) && f.GetValue(owner) is UnityEngine.Object parent)
					for (int i = 0; i < kids; i++) Placeholder(key + "/" + i, ObjectOf(parent).transform);
				bool off;
				if (Lookup(Scenes.Inactive, owner.GetType(), f.Name, out off) && f.GetValue(owner) is UnityEngine.Object held2)
					ObjectOf(held2).SetActive(false);
				string click;
				if (Lookup(Scenes.Clicks, owner.GetType(), f.Name, out click) && f.GetValue(owner) is UnityEngine.Object cv)
				{
					var go = ObjectOf(cv);
					FieldInfo none;
					var target = Owner(click, out none);
					var method = target.GetType().GetMethod(click.Substring(click.LastIndexOf('.') + 1), System.Type.EmptyTypes);
					(go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick.AddListener(() => method.Invoke(target, null));
				}
				string under, name;
				if (Lookup(Scenes.Names, owner.GetType(), f.Name, out name) && f.GetValue(owner) is UnityEngine.Object named) named.name = name;
				if (Lookup(Scenes.Under, owner.GetType(), f.Name, out under) && f.GetValue(owner) is UnityEngine.Object v)
					// placed once the scene's fields are filled, as the other field may come later
					placeUnder.Add(new KeyValuePair<string, Action>(key, () =>
					{
						var parts = under.Split('/');
						// "/child": a child of the owner's own object, made where the scene table names it; "..": the owner's parent.
						var t = parts[0] == "" ? owner.transform : parts[0] == ".." ? owner.transform.parent : ((Component)owner.GetType().GetField(parts[0]).GetValue(owner)).transform;
						for (int i = 1; i < parts.Length; i++) t = t.Find(parts[i]) ?? Placeholder(parts[i], t).transform;
						ObjectOf(v).transform.SetParent(t, false);
					}));
			}
		}

		/// <summary>
		/// What one reference holds: for a project script, the scene's one instance of it (or, with own, a new
		/// object carrying it); for an engine type, a blank placeholder.
		/// </summary>
		static object Reference(Type ft, string key, Component owner, bool own = false)
		{
			Component existing;
			if (IsScript(ft) && !own) return sceneInstances.TryGetValue(ft, out existing) ? existing : null;
			if (ft == typeof(GameObject)) return Placeholder(key, owner.transform);
			if (typeof(Component).IsAssignableFrom(ft))
			{
				var go = Placeholder(key, owner.transform);
				if (ft == typeof(Transform)) return go.transform;
				var c = go.GetComponent(ft) ?? go.AddComponent(ft);
				if (IsScript(ft)) Fill(c);
				return c;
			}
			if (ft.IsAbstract) return null;
			var o = (UnityEngine.Object)Activator.CreateInstance(ft, true);
			o.name = key;
			return o;
		}

		static GameObject Placeholder(string name, Transform parent)
		{
			var go = prefabs.Contains(parent.root.gameObject) ? GameObject.CreatePrefab(name) : GameObject.CreatePlaceholder(name);
			go.transform.SetParent(parent, false);
			return go;
		}

		// ---- typed commands ----

		public const string Help =
@"commands:
  press <Script>.<ButtonField>      press a Button field of a scene script (its onClick), or a GameObject field that is a button
  type <Script>.<InputField> <text> type into an InputField field (then its onEndEdit), or into the Text an InputField shows
  call <Script>.<Method> [args...]  press a button wired in the scene to a public method
                                    (a GameObject argument: <Script>[n], the object that script is on)
  slide <Script>.<Slider> <value>   move a Slider field to a value (its onValueChanged)
  drag <Script>                     drag a finger over the script's object and lift it (OnBeginDrag, OnDrag, OnPointerUp)
  pause / resume                    the app goes to the background / comes back (OnApplicationPause)
  (<Script>[n] names the n-th active instance of a script, from 0: a list's rows;
   <Script>.<Component> a component on the script's own object: press SetTableData[0].Button)
  wait <seconds>                    let that much game time pass
  show                              print the texts on screen
  push <message> [json]             hand the app a push notification (json: its additional data)
  disconnect [seconds]              the connection to the server drops (and can't be made again for that long)
  scene                             print the loaded scene
  quit                              stop";

		/// <summary>Runs one typed command; returns false on quit.</summary>
		public static bool Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return true;
			string[] parts = line.Split(new[] { ' ' }, 2);
			string cmd = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
			try
			{
				switch (cmd)
				{
					case "quit": case "exit": return false;
					case "wait": EngineHost.RunSeconds(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
					case "show": foreach (var s in Texts()) Out.WriteLine(s); break;
					case "scene": Out.WriteLine("[scene] " + Scene); break;
					case "press": Press(rest); break;
					case "type": Type(rest); break;
					case "call": Call(rest); break;
					case "slide": Slide(rest); break;
					case "drag": Drag(rest); break;
					case "pause": case "resume": Pause(cmd == "pause"); break;
					case "push": Push(rest); break;
					case "disconnect": PhotonNetwork.DropConnection(rest.Length == 0 ? 0f : float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
					case "help": Out.WriteLine(Help); break;
					default: Out.WriteLine("unknown command: " + cmd + "\n" + Help); break;
				}
			}
			catch (Exception e) { Out.WriteLine("error: " + (e.InnerException ?? e).Message); }
			EngineHost.Step();
			return true;
		}

		/// <summary>The texts on screen: every non-empty Text whose object is active.</summary>
		public static IEnumerable<string> Texts()
		{
			return EngineHost.Objects.Where(o => o.activeInHierarchy)
				.Select(o => o.GetComponents<Text>().FirstOrDefault()).Where(t => t != null && t.enabled && !string.IsNullOrEmpty(t.text))
				.Select(t => t.gameObject.name + ": " + t.text);
		}

		/// <summary>The scene's active instance of a script (else an inactive one); "Type[n]": the n-th active one.</summary>
		public static Component Find(string typeName)
		{
			int n = -1, open = typeName.IndexOf('[');
			if (open > 0) { n = int.Parse(typeName.Substring(open + 1).TrimEnd(']')); typeName = typeName.Substring(0, open); }
			var all = EngineHost.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(c => c != null && c.GetType().Name == typeName).ToList();
			var c0 = n >= 0 ? all.Where(c => c.gameObject.activeInHierarchy).ElementAtOrDefault(n) : all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
			if (c0 == null) throw new Exception("no " + typeName + " in the scene");
			return c0;
		}

		static object Member(string path, out Component owner)
		{
			int dot = path.LastIndexOf('.');
			if (dot < 0) throw new Exception("expected <Script>.<Field>");
			owner = Find(path.Substring(0, dot));
			var f = owner.GetType().GetField(path.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) return f.GetValue(owner);
			// <Script>.<Component>: a component of that type on the script's own object, such as a list row's Button.
			var c = owner.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == path.Substring(dot + 1));
			if (c == null) throw new Exception("no field " + path);
			return c;
		}

		static void Press(string path)
		{
			Component owner;
			var held = Member(path, out owner);
			var b = held as Button ?? (held as GameObject)?.GetComponent<Button>();
			if (b == null) throw new Exception(path + " is not a Button");
			if (!b.gameObject.activeInHierarchy || !b.interactable) { Out.WriteLine("[press] " + path + " is not active"); return; }
			Out.WriteLine("[press] " + path);
			b.OnPointerClick(null);
		}

		static void Type(string rest)
		{
			string[] p = rest.Split(new[] { ' ' }, 2);
			Component owner;
			var m = Member(p[0], out owner);
			string text = p.Length > 1 ? p[1] : "";
			// A Text field: the text an InputField of the scene shows.
			if (m is Text shown) { shown.text = text; return; }
			var f = m as InputField;
			if (f == null) throw new Exception(p[0] + " is not an InputField");
			f.text = text;
			f.onEndEdit.Invoke(text);
		}

		static void Call(string rest)
		{
			string[] p = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int dot = p[0].LastIndexOf('.');
			var owner = Find(p[0].Substring(0, dot));
			string name = p[0].Substring(dot + 1);
			var m = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == p.Length - 1);
			if (m == null) throw new Exception("no public method " + p[0] + " with " + (p.Length - 1) + " arguments");
			// A GameObject argument is named by a script on it (a seat: PlayerController[1]), as the scene wires it.
			var args = m.GetParameters().Select((a, i) => a.ParameterType == typeof(GameObject) ? Find(p[i + 1]).gameObject
				: a.ParameterType.IsEnum ? Enum.Parse(a.ParameterType, p[i + 1])
				: Convert.ChangeType(p[i + 1], a.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			Out.WriteLine("[call] " + p[0]);
			var r = m.Invoke(owner, args);
			if (r is IEnumerator e) ((MonoBehaviour)owner).StartCoroutine(e);
		}

		static void Slide(string rest)
		{
			string[] p = rest.Split(' ');
			Component owner;
			var s = Member(p[0], out owner) as Slider;
			if (s == null) throw new Exception(p[0] + " is not a Slider");
			s.value = float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A finger drags over a script's object from the middle of the screen and lifts: each script there gets
		/// OnBeginDrag, OnDrag and OnPointerUp where it handles them, and where the object has an EventTrigger, its
		/// entries reach the script's handlers of the same name that take BaseEventData.
		/// </summary>
		static void Drag(string path)
		{
			var go = Find(path).gameObject;
			Out.WriteLine("[drag] " + path);
			var e = new UnityEngine.EventSystems.PointerEventData { position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
			bool trigger = go.GetComponent<UnityEngine.EventSystems.EventTrigger>() != null;
			foreach (var name in new[] { "OnBeginDrag", "OnDrag", "OnPointerUp" })
				foreach (var c in go.GetComponents<MonoBehaviour>())
					foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == name && m.GetParameters().Length == 1))
					{
						var p = m.GetParameters()[0].ParameterType;
						if (p == typeof(UnityEngine.EventSystems.PointerEventData) || trigger && p == typeof(UnityEngine.EventSystems.BaseEventData)) m.Invoke(c, new object[] { e });
					}
		}

		/// <summary>The app goes to the background or comes back: OnApplicationPause(paused) on every live script.</summary>
		public static void Pause(bool paused)
		{
			foreach (var c in EngineHost.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
			{
				var m = c.GetType().GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
				if (m != null && c.enabled) m.Invoke(c, new object[] { paused });
			}
		}

		static void Push(string rest)
		{
			string body = rest, json = null;
			int brace = rest.IndexOf('{');
			if (brace >= 0) { body = rest.Substring(0, brace).Trim(); json = rest.Substring(brace); }
			var data = json == null ? new Dictionary<string, object>() : Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
			OneSignal.Deliver(body, data);
		}
	}
}
