// Stand-in for the Unity engine's services and assets: Application, Screen, Input, Debug, Resources, PlayerPrefs, JsonUtility, WWW, Sprite, Texture2D, Animator, AudioSource, Handheld ... (engine not rebuilt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum ScreenOrientation { Portrait = 1, AutoRotation = 5 }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public enum TextAnchor { UpperLeft = 0, MiddleCenter = 4 }
	public enum KeyCode { Escape = 27 }
	public enum TextureFormat { RGBA32 = 4 }
	public struct RaycastHit2D { }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public static class Application
	{
		/// <summary>
		/// The platform is fixed to Android, where Unity reports the device it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version { get { return "1.0"; } }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static void OpenURL(string url) { EngineHost.Log("OpenURL: " + url); }
		public static string temporaryCachePath
		{
			get { var p = Path.Combine(Path.GetTempPath(), "unity-stand-in-cache"); Directory.CreateDirectory(p); return p; }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1080 by 1920, whatever the device.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	}

	public static class SystemInfo { public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } } }

	public struct NetworkPlayer { public string ipAddress { get { return "127.0.0.1"; } } }
	public static class Network { public static NetworkPlayer player { get { return new NetworkPlayer(); } } }

	public static class Input
	{
		/// <summary>
		/// No key is ever pressed in this stub.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
	}

	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { EngineHost.Log(Text(message)); }
		public static void LogError(object message) { EngineHost.Log(Text(message)); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>A blank placeholder asset named like the asset file (the last part of its path).</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path, name = path.Substring(path.LastIndexOf('/') + 1);
			Object o;
			if (loaded.TryGetValue(key, out o)) return o;
			// An unknown path still gets a blank asset here, where Unity's Load gives null.
			o = systemTypeInstance == typeof(GameObject) ? GameObject.CreatePrefab(name) : (Object)Activator.CreateInstance(systemTypeInstance, true);
			o.name = name;
			return loaded[key] = o;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live in a JSON file and are written on every Set, where Unity writes them on Save
		/// or on quit.
		/// </summary>
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
		static Dictionary<string, object> values;
		static string loadedFrom;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				loadedFrom = FilePath;
				values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : null;
				return values = values ?? new Dictionary<string, object>();
			}
		}
		static void Set(string key, object value) { Values[key] = value; Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) && v is string s ? s : ""; }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && (v is long || v is int) ? Convert.ToInt32(v) : defaultValue; }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	/// <summary>Unity's JSON: public and [SerializeField] fields, no properties; enums as numbers; no nulls (strings "", arrays and lists empty, [Serializable] classes made).</summary>
	public static class JsonUtility
	{
		static IEnumerable<FieldInfo> Serialized(Type type)
		{
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly) yield return f;
		}
		class Fields : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType) { return Serialized(objectType).Cast<MemberInfo>().ToList(); }
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				var inner = p.ValueProvider; var type = p.PropertyType;
				p.ValueProvider = new Provider { get = o => inner.GetValue(o) ?? Blank(type, 0), set = inner.SetValue };
				return p;
			}
		}
		class Provider : IValueProvider
		{
			public Func<object, object> get; public Action<object, object> set;
			public object GetValue(object target) { return get(target); }
			public void SetValue(object target, object value) { set(target, value); }
		}
		static object Blank(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (depth < 7 && t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				return Fill(Activator.CreateInstance(t), depth + 1);
			return null;
		}
		static object Fill(object o, int depth)
		{
			if (o == null || depth > 7) return o;
			foreach (var f in Serialized(o.GetType()))
			{
				var v = f.GetValue(o);
				if (v == null) f.SetValue(o, Blank(f.FieldType, depth));
				else if (v is System.Collections.IList list && !(v is byte[])) { foreach (var e in list) if (e != null && e.GetType().IsClass && !(e is string)) Fill(e, depth + 1); }
				else if (f.FieldType.IsClass && !(v is string) && (f.FieldType.Attributes & TypeAttributes.Serializable) != 0) Fill(v, depth + 1);
			}
			return o;
		}
		static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new Fields(), ObjectCreationHandling = ObjectCreationHandling.Replace, ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

		public static T FromJson<T>(string json) { return (T)Fill(JsonConvert.DeserializeObject<T>(json, Settings), 0); }
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint) { return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings); }
	}

	/// <summary>Old Unity download: no network here. file:// reads the file; other addresses fail. Done on the next frame.</summary>
	public class WWW
	{
		readonly int doneFrame;
		readonly string url;
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			doneFrame = Time.frameCount + 1;
			bytes = new byte[0];
			string file = url.StartsWith("file://") ? url.Substring(7) : null;
			if (file != null && File.Exists(file)) bytes = File.ReadAllBytes(file);
			else error = file != null ? "Couldn't open file " + file : "Cannot connect to destination host (engine stand-in: no network)";
		}
		public bool isDone { get { return Time.frameCount >= doneFrame; } }
		/// <summary>
		/// The downloaded bytes are ignored, so this is always a blank 8 by 8 texture, where Unity
		/// decodes the image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(8, 8) { name = url }; } }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width; this.height = height; this.format = format;
			pixels = new Color[width * height];
		}
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		/// <summary>
		/// Outside the texture this gives a default colour, where Unity clamps or repeats by the
		/// texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : default(Color); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public void Apply() { }
	}

	public sealed class Sprite : Object
	{
		Texture2D tex;
		public Texture2D texture { get { return tex ?? (tex = new Texture2D(2, 2) { name = name }); } }
		/// <summary>
		/// The rect and pivot are ignored, so the sprite always covers the whole texture.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { tex = texture, name = texture.name }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}

	public class Material : Object { }

	public sealed class AudioClip : Object { }

	/// <summary>The device's speaker: prints the clip it would play.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Debug.Log("[sound] " + clip.name); }
	}

	/// <summary>The device: prints that it would vibrate.</summary>
	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("[vibrate]"); }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public struct UIVertex
	{
		public Vector3 position, normal;
		public Vector2 uv0;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
	}

	public class CanvasRenderer : Component
	{
		// Nothing is drawn, so nothing is kept.
		public void Clear() { }
		public void SetMaterial(Material material, Texture texture) { }
		public void SetVertices(List<UIVertex> vertices) { }
	}

	public class Camera : Behaviour
	{
		internal static Camera mainCam;
		/// <summary>The scene's camera; a placeholder one is made on first request.</summary>
		public static Camera main
		{
			get
			{
				// Unity would give null when no camera is tagged MainCamera; here one is always
				// made.
				if (mainCam == null) mainCam = GameObject.CreatePlaceholder("Main Camera").AddComponent<Camera>();
				return mainCam;
			}
		}
		/// <summary>
		/// The point comes back unchanged, where Unity projects it through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases() { }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// The animation events that the clips would hold, set by the host: state name → (seconds into the
		/// clip, method sent to the scripts on the animator's object).
		/// </summary>
		public static readonly Dictionary<string, KeyValuePair<float, string>> Events = new Dictionary<string, KeyValuePair<float, string>>();
		public void Play(string stateName)
		{
			KeyValuePair<float, string> ev;
			if (!Events.TryGetValue(stateName, out ev)) return;
			foreach (var mb in gameObject.GetComponents<MonoBehaviour>())
				if (Loop.FindMethod(mb.GetType(), ev.Value) != null)
					Loop.invokes.Add(new Loop.Invoker { owner = mb, method = ev.Value, next = Time.timeD + ev.Key });
		}
		/// <summary>No animation runs, so there is nothing to stop.</summary>
		public void StopPlayback() { }
	}

	[Serializable]
	public class AnimationCurve
	{
		/// <summary>A straight line from (0,0) to (1,1).</summary>
		public float Evaluate(float time) { return Mathf.Clamp01(time); }
	}
}
