// Stand-in for the Unity engine's Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and RectTransform (engine not rebuilt).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal string objName = "";
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }

		// Unity's null: a destroyed object compares equal to null.
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Of(original); }
		public static void Destroy(Object obj) { if ((object)obj != null) Loop.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			// A Component argument is ignored here, whereas Unity keeps the component's
			// GameObject; and a child object marks its root as kept, where Unity accepts only root
			// objects.
			if (target is GameObject go) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		readonly RectTransform tr;
		internal bool active = true, keep, asset;
		/// <summary>Stands in for scene content that isn't here: engine components and children appear on request.</summary>
		public bool IsPlaceholder;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			objName = name;
			this.asset = asset;
			// Every object gets a RectTransform here, where Unity gives a plain GameObject a
			// Transform.
			tr = new RectTransform { go = this };
			comps.Add(tr);
			if (!asset) Loop.objects.Add(this);
		}
		public static GameObject CreatePlaceholder(string name) { return new GameObject(name) { IsPlaceholder = true }; }
		/// <summary>A placeholder asset (a prefab): not in the scene, gets no messages; Instantiate makes live copies.</summary>
		public static GameObject CreatePrefab(string name) { return new GameObject(name, true) { IsPlaceholder = true }; }

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !asset && !destroyed && active && ((object)tr.parentT == null || tr.parentT.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			Loop.ActiveChanged(this, was);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			// On a placeholder, a missing engine component is added and returned, where Unity
			// would give null.
			if (IsPlaceholder && type.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
				return AddComponent(type);
			return null;
		}
		public T[] GetComponents<T>() { return comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (activeInHierarchy) Loop.Wake(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			// Only an exact object name matches; Unity also accepts a path with '/' through the
			// hierarchy.
			return Loop.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Loop.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public override string name { get { return go?.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		/// <summary>
		/// Inactive parents are searched too, where Unity's default skips components on inactive
		/// objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (var t = transform; (object)t != null; t = t.parentT)
				foreach (var c in t.go.comps) if (!c.destroyed && c is T r) return r;
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		internal bool on = true, awoken, live; // live: OnEnable called, OnDisable not yet
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (value && awoken && (object)go != null && go.activeInHierarchy) Loop.Enable(this);
				else if (!value) Loop.Disable(this);
			}
		}
		public bool isActiveAndEnabled { get { return on && (object)go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Loop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Loop.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Loop.StartCoroutine(this, m.Invoke(this, null) as IEnumerator, methodName);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) Loop.Stop(routine); }
		public void StopCoroutine(string methodName) { foreach (var c in Loop.routines.Where(c => c.owner == this && c.method == methodName).ToList()) Loop.Stop(c); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Loop.invokes.Add(new Loop.Invoker { owner = this, method = methodName, next = Time.timeD + time, repeat = repeatRate }); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			// The parent's rotation and scale are ignored, so a child of a rotated or scaled
			// parent gets a different world position than in Unity.
			get { return (object)parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = (object)parentT == null ? value : value - parentT.position; }
		}
		public Quaternion rotation
		{
			get { return (object)parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while ((object)t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return kids.Count; } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == parentT) return;
			bool was = go.activeInHierarchy;
			Vector3 pos = position; Quaternion rot = rotation;
			if ((object)parentT != null) parentT.kids.Remove(this);
			parentT = p;
			if ((object)p != null) p.kids.Add(this);
			go.asset = (object)p != null && p.go.asset;
			if (worldPositionStays) { position = pos; rotation = rot; }
			Loop.ActiveChanged(go, was);
		}
		internal Transform AddPlaceholderChild(string name)
		{
			var c = go.asset ? GameObject.CreatePrefab(name) : GameObject.CreatePlaceholder(name);
			c.transform.SetParent(this, false);
			return c.transform;
		}
		public Transform GetChild(int index)
		{
			if (go.IsPlaceholder) while (kids.Count <= index) AddPlaceholderChild(name + "/" + kids.Count);
			return kids[index];
		}
		/// <summary>
		/// Only a direct child's exact name matches; Unity also follows a path with '/'.
		/// </summary>
		public Transform Find(string n)
		{
			var k = kids.FirstOrDefault(x => x.name == n);
			if ((object)k == null && go.IsPlaceholder) k = AddPlaceholderChild(n);
			return k;
		}
		public int GetSiblingIndex() { return (object)parentT == null ? 0 : parentT.kids.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if ((object)parentT == null) return;
			parentT.kids.Remove(this);
			parentT.kids.Insert(Math.Max(0, Math.Min(index, parentT.kids.Count)), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public IEnumerator GetEnumerator() { return kids.ToList().GetEnumerator(); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
