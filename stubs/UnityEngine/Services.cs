// Stand-in for Unity's engine services (UnityEngine): Time on a simulated clock, Input (mouse and
// keys set by the host), Screen (720x1280), Camera (orthographic), Application, Resources (XML text
// assets from the build's Resources folder; other assets are blank placeholders), PlayerPrefs (a
// file in the data folder), Debug, and 2D physics queries over the colliders of active objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float deltaTime => Host.FrameTime;
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static bool down, held, up;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool touchSupported => false;
		public static int touchCount => 0;
		public static Touch GetTouch(int i) => throw new ArgumentException("No touch " + i);
		/// <summary>
		/// Only button 0 ever reads as pressed in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int b) => b == 0 && down;
		public static bool GetMouseButton(int b) => b == 0 && held;
		public static bool GetMouseButtonUp(int b) => b == 0 && up;
		public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
		internal static void Press(Vector3 screen) { mousePosition = screen; down = held = true; }
		internal static void Release() { held = false; up = true; }
		internal static void EndFrame() { down = up = false; keysDown.Clear(); }
		internal static void Clear() { EndFrame(); held = false; mousePosition = Vector3.zero; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// These are fixed portrait sizes, unlike Unity, which reports the current window or
		/// display size.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 6.4f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect => Screen.width * rect.width / (Screen.height * rect.height);
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.Objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		/// <summary>
		/// This ignores the camera's rotation and always treats it as orthographic; Unity also
		/// handles rotated and perspective cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 p = transform.position;
			float h = orthographicSize, w = h * aspect;
			float vx = (s.x - rect.x * Screen.width) / (rect.width * Screen.width), vy = (s.y - rect.y * Screen.height) / (rect.height * Screen.height);
			return new Vector3(p.x + (vx * 2f - 1f) * w, p.y + (vy * 2f - 1f) * h, p.z + s.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3((((v.x - p.x) / w + 1f) / 2f * rect.width + rect.x) * Screen.width, (((v.y - p.y) / h + 1f) / 2f * rect.height + rect.y) * Screen.height, v.z - p.z);
		}
	}

	public enum SystemLanguage { English = 10, Portuguese = 28 }
	public enum RuntimePlatform { WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = ".";
		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.Portuguese;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(string name) { Host.LoadNext(name); }
		public static AsyncOperation LoadLevelAsync(string name) => Host.LoadAsync(name);
		public static void Quit() { Debug.Log("Application.Quit"); Host.Quit(); }
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log?.Invoke("log: " + message); }
	}

	// ---- assets: blank placeholders, art and sound are missing ----
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class RuntimeAnimatorController : Object { }
	public class Material : Object { public Color color = Color.white; }
	public class AudioClip : Object
	{
		public float length = 1f;
		/// <summary>
		/// Unity has no two-argument Create; its AudioClip.Create takes a sample count, channels,
		/// frequency and a stream flag.
		/// </summary>
		public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
	}

	public static class Resources
	{
		static Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
				return File.Exists(file) ? (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) } : null;
			}
			// A blank instance comes back for any path and never null, where Unity loads the asset
			// or returns null if none exists.
			if (!cache.TryGetValue((typeof(T), path), out Object o))
				cache[(typeof(T), path)] = o = (T)Activator.CreateInstance(typeof(T));
			o.name = path;
			return (T)o;
		}
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, _progress = 1f };
	}

	/// <summary>Kept in the file PlayerPrefs.txt of the data folder, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		internal static void Load()
		{
			values.Clear();
			if (File.Exists(File_))
				foreach (string l in File.ReadAllLines(File_))
				{
					int i = l.IndexOf('=');
					if (i > 0) values[l.Substring(0, i)] = l.Substring(i + 1);
				}
		}
		public static void Save() { File.WriteAllLines(File_, values.Select(kv => kv.Key + "=" + kv.Value)); }
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int def = 0) => values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : def;
		public static float GetFloat(string key, float def = 0f) => values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : def;
		/// <summary>
		/// The file is written on each set; Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int v) { values[key] = v.ToString(CultureInfo.InvariantCulture); Save(); }
		public static void SetFloat(string key, float v) { values[key] = v.ToString("R", CultureInfo.InvariantCulture); Save(); }
	}

	// ---- 2D physics: point and circle queries ----
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public class Collider2D : Behaviour
	{
		internal Vector2 center => transform.position;
		internal virtual bool Contains(Vector2 p) => false;
		internal virtual float Reach => 0f;
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		/// <summary>
		/// The box is axis-aligned at the object's position, and rotation is ignored, unlike Unity.
		/// </summary>
		internal override bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale;
			Vector2 d = p - center;
			return Math.Abs(d.x) <= Math.Abs(size.x * s.x) / 2f && Math.Abs(d.y) <= Math.Abs(size.y * s.y) / 2f;
		}
		internal override float Reach { get { Vector3 s = transform.lossyScale; return Math.Min(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2f; } }
	}
	public class Rigidbody2D : Component { public bool isKinematic; }

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~4;
		static IEnumerable<Collider2D> Active(int mask) =>
			Host.Objects.Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
				.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).Reverse();

		/// <summary>A zero direction is a point test; otherwise the first collider along the ray.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			float len = direction.magnitude;
			// An infinite distance (the default) tests only the origin, whereas Unity casts
			// without limit. Otherwise points are tested every 0.05 units, at most 1001 of them,
			// so a distance of 10 tests 201.
			int steps = len == 0f || float.IsInfinity(distance) ? 0 : (int)Math.Min(1000, distance / 0.05f);
			for (int i = 0; i <= steps; i++)
			{
				Vector2 p = len == 0f ? origin : origin + direction / len * (i * 0.05f);
				Collider2D hit = Active(layerMask).FirstOrDefault(c => c.Contains(p));
				if (hit != null) return new RaycastHit2D { collider = hit };
			}
			return new RaycastHit2D();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
			Active(layerMask).Where(c => c.Contains(point) || Vector2.Distance(point, c.center) <= radius + c.Reach).ToArray();
	}
}
