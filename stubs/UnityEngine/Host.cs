// Stand-in for the Unity player loop (not a Unity type): the host that builds scenes, sends the
// messages (Awake, OnEnable, Start, Update, OnDisable, OnApplicationPause, OnApplicationQuit), runs
// coroutines, defers Destroy to the end of the frame and loads scenes. The player and the tests
// drive it: RegisterScene, LoadScene, Frame, Run, Press/Move/Release, Pause, Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal long tick;
		internal int frame;
		internal double until;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal float _progress;
		internal string scene;
		public bool isDone { get; internal set; }
		public float progress => _progress;
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> monos = new List<MonoBehaviour>();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static HashSet<GameObject> assets = new HashSet<GameObject>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool loading;
		static long tick;
		static string pendingLoad;

		/// <summary>Where Debug.Log and the stand-ins write; null keeps them quiet.</summary>
		public static Action<string> Log = Console.WriteLine;
		public static string CurrentScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static List<string> OpenedUrls = new List<string>();
		const int FramesPerSecond = 30;
		public const float FrameTime = 1f / FramesPerSecond;
		/// <summary>The clock in seconds, from the frame count: 30 frames make a second at any time.</summary>
		static double Clock => Time.frameCount / (double)FramesPerSecond;
		/// <summary>In the background (between Pause(true) and Pause(false)) no frame runs.</summary>
		static bool paused;

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Forgets every object and the clock (a test starts a new game from here).</summary>
		public static void Reset(string dataPath, SystemLanguage language, int seed = 1)
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			objects.Clear(); monos.Clear(); awoken.Clear(); started.Clear(); pendingStart.Clear();
			coroutines.Clear(); destroys.Clear(); loads.Clear(); assets.Clear();
			pendingLoad = null; QuitRequested = false; OpenedUrls.Clear();
			Time.time = 0; Time.frameCount = 0; paused = false;
			Application.persistentDataPath = dataPath;
			Application.systemLanguage = language;
			PlayerPrefs.Load();
			Random.InitState(seed);
			Input.Clear();
		}

		/// <summary>Makes a template that is not in the scene (a prefab asset): it gets no messages.</summary>
		public static GameObject Prefab(GameObject g)
		{
			assets.Add(g);
			objects.Remove(g);
			foreach (Transform t in g.transform.SelfAndDescendants()) objects.Remove(t.gameObject);
			return g;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject g in objects.ToList())
				if (!g.transform.root.gameObject.keep) Kill(g);
			CurrentScene = name;
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			foreach (MonoBehaviour m in monos) Serializados(m);
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy && !IsAsset(g))
					foreach (Component c in g.components.ToList()) if (c is MonoBehaviour m) Wake(m);
		}

		static bool IsAsset(GameObject g) => assets.Contains(g.transform.root.gameObject);

		public static void Frame()
		{
			if (paused) return;
			Time.frameCount++;
			Time.time = (float)Clock;
			RunStarts();
			foreach (MonoBehaviour m in monos.ToList())
				if (started.Contains(m) && Live(m) && m.enabled) Send(m, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && !(c.wait is WaitForEndOfFrame) && c.frame < Time.frameCount && Ready(c)) Step(c);
			RunStarts();
			long mark = ++tick;
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.wait is WaitForEndOfFrame && c.tick < mark) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (var d in destroys.ToList())
				if (d.at <= Clock) { destroys.Remove(d); Kill(d.obj); }
			foreach (AsyncOperation op in loads.ToList())
			{
				// Progress rises by a fixed 0.15 per frame up to 0.9, so every scene load takes
				// the same few frames, whereas Unity's progress follows the real loading work.
				// Holding at 0.9 until allowSceneActivation is true matches Unity.
				op._progress = Math.Min(0.9f, op._progress + 0.15f);
				if (op._progress >= 0.9f && op.allowSceneActivation) { loads.Remove(op); op._progress = 1f; pendingLoad = op.scene; op.isDone = true; }
			}
			if (pendingLoad != null) { string s = pendingLoad; pendingLoad = null; LoadScene(s); }
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static void Pause(bool pause)
		{
			paused = pause;
			foreach (MonoBehaviour m in monos.ToList()) if (awoken.Contains(m) && Live(m)) Send(m, "OnApplicationPause", pause);
		}

		public static void Quit()
		{
			if (QuitRequested) return;
			foreach (MonoBehaviour m in monos.ToList()) if (awoken.Contains(m) && Live(m)) Send(m, "OnApplicationQuit");
			QuitRequested = true;
		}

		// ---- input, in world coordinates of the main camera ----
		public static void Press(Vector3 world) { Input.Press(Camera.main.WorldToScreenPoint(world)); }
		public static void Move(Vector3 world) { Input.mousePosition = Camera.main.WorldToScreenPoint(world); }
		public static void Release() { Input.Release(); }
		public static void Key(KeyCode k) { Input.keysDown.Add(k); }

		/// <summary>Runs an action on the next frame (the ad stand-ins finish their videos this way).</summary>
		public static void NextFrame(Action a)
		{
			GameObject g = new GameObject("NextFrame");
			Relay r = g.AddComponent<Relay>();
			r.StartCoroutine(r.Later(a));
		}
		class Relay : MonoBehaviour
		{
			internal IEnumerator Later(Action a) { yield return null; Object.Destroy(gameObject); a(); }
		}

		public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed);

		// ---- lifecycle ----
		static bool Live(MonoBehaviour m) => !m.destroyed && m.gameObject.activeInHierarchy;
		internal static bool Awoken(MonoBehaviour m) => awoken.Contains(m);

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour m)) return;
			monos.Add(m);
			if (!loading && c.gameObject.activeInHierarchy && !IsAsset(c.gameObject)) Wake(m);
		}

		static void Wake(MonoBehaviour m)
		{
			if (!awoken.Add(m)) return;
			Send(m, "Awake");
			if (m.destroyed || !Live(m)) return;
			if (m.enabled) Send(m, "OnEnable");
			if (!started.Contains(m)) pendingStart.Add(m);
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				List<MonoBehaviour> now = pendingStart.OrderBy(m => m.id).ToList();
				pendingStart.Clear();
				foreach (MonoBehaviour m in now)
					if (!m.destroyed && Live(m) && !Destruindo(m) && started.Add(m)) Send(m, "Start");
			}
		}

		internal static void ActivationChanged(GameObject g, bool now)
		{
			if (IsAsset(g) || loading) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(g.transform, list, true);
			foreach (MonoBehaviour m in list)
			{
				if (m.destroyed) continue;
				if (now)
				{
					if (!awoken.Contains(m)) Wake(m);
					else if (m.enabled && Live(m)) { Send(m, "OnEnable"); if (!started.Contains(m) && !pendingStart.Contains(m)) pendingStart.Add(m); }
				}
				else
				{
					StopCoroutines(m, c => true);
					if (awoken.Contains(m) && m.enabled) Send(m, "OnDisable");
				}
			}
		}

		static void Collect(Transform t, List<MonoBehaviour> list, bool first)
		{
			if (!first && !t.gameObject.active) return;
			foreach (Component c in t.gameObject.components) if (c is MonoBehaviour m) list.Add(m);
			foreach (Transform ch in t.children.ToList()) Collect(ch, list, false);
		}

		internal static void ScheduleDestroy(Object o, float t) { destroys.Add((o, Clock + t)); }

		/// <summary>Destroyed this frame (in Awake, say): Unity then never sends it Start.</summary>
		static bool Destruindo(MonoBehaviour m) =>
			destroys.Any(d => d.at <= Clock && (d.obj == (object)m || m.transform.SelfAndAncestors().Any(t => d.obj == (object)t.gameObject)));

		/// <summary>
		/// No message goes out on destruction. Unity sends OnDisable to an active, enabled
		/// behaviour and OnDestroy to an awoken one. Here components are only flagged, dropped from
		/// the lists and have their coroutines stopped.
		/// </summary>
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform.SelfAndDescendants().Reverse().ToList())
				{
					foreach (Component c in t.gameObject.components) KillComponent(c);
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				g.transform._parent?.children.Remove(g.transform);
			}
			else if (o is Transform tr) Kill(tr.gameObject);
			else if (o is Component c) { KillComponent(c); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}

		static void KillComponent(Component c)
		{
			if (c is MonoBehaviour m)
			{
				StopCoroutines(m, x => true);
				monos.Remove(m);
				pendingStart.Remove(m);
			}
			c.destroyed = true;
		}

		internal static MethodInfo FindMethod(Type t, string name, int args)
		{
			if (methods.TryGetValue((t, name, args), out MethodInfo mi)) return mi;
			for (Type x = t; x != null && mi == null; x = x.BaseType)
				mi = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return methods[(t, name, args)] = mi;
		}

		internal static void Send(MonoBehaviour m, string message, params object[] args)
		{
			MethodInfo mi = FindMethod(m.GetType(), message, args.Length);
			if (mi == null) return;
			try
			{
				object r = mi.Invoke(m, args.Length == 0 ? null : args);
				// Any message whose method returns an IEnumerator becomes a coroutine here, Awake
				// and Update included, whereas Unity runs only some messages, such as Start, as
				// coroutines.
				if (r is IEnumerator e) StartCoroutine(m, e, null);
			}
			catch (TargetInvocationException e) { Exception(m.GetType().Name + "." + message, e.InnerException); }
		}

		static void Exception(string where, Exception e)
		{
			Debug.Log("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine, string name)
		{
			if (m.destroyed || !m.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = m, name = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour m, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)m && which(c)) c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForSeconds _: return Clock >= c.until - 1e-6;
				case AsyncOperation op: return op.isDone;
				case Coroutine other: return other.done;
				default: return true;
			}
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.destroyed) { c.done = true; return; }
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Exception(c.owner.GetType().Name + " coroutine", e); c.done = true; return; }
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.tick = tick;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Clock + w.seconds;
				return;
			}
		}

		internal static AsyncOperation LoadAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			loads.Add(op);
			return op;
		}
		internal static void LoadNext(string name) { pendingLoad = name; }

		internal static Object FindOfType(Type t)
		{
			foreach (GameObject g in objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject src = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = loading;
			loading = true;
			GameObject copy;
			try { copy = CloneTree(src.transform, map).gameObject; }
			finally { loading = was; }
			copy.name = src.name + "(Clone)";
			// At the root, the clone stands where the original stands in the world.
			copy.transform.localPosition = src.transform.position;
			copy.transform.localEulerAngles = src.transform.eulerAngles;
			foreach (var kv in map) if (kv.Value is Component c) Remap(c, map);
			if (parent != null) copy.transform.SetParent(parent, false);
			if (!loading && copy.activeInHierarchy)
				foreach (Transform t in copy.transform.SelfAndDescendants().ToList())
					if (t.gameObject.activeInHierarchy)
						foreach (Component c in t.gameObject.components.ToList()) if (c is MonoBehaviour m) Wake(m);
			return map[original];
		}

		static Transform CloneTree(Transform t, Dictionary<Object, Object> map)
		{
			GameObject s = t.gameObject;
			GameObject g = new GameObject(true) { name = s.name, tag = s.tag, layer = s.layer, active = s.active };
			map[s] = g;
			foreach (Component c in s.components)
			{
				if (c.destroyed) continue;
				Component n = c.CloneFor(g);
				n.id = ++Object.nextId;
				n.destroyed = false;
				g.Attach(n);
				if (n is Transform nt) g.transform = nt;
				map[c] = n;
				if (n is MonoBehaviour m) monos.Add(m);
			}
			foreach (Transform ch in t.children)
			{
				Transform nc = CloneTree(ch, map);
				nc._parent = g.transform;
				g.transform.children.Add(nc);
			}
			return g.transform;
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (Type x = t; x != null && x != typeof(Object); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		/// <summary>Unity never leaves a serialised string, array or list null: it stores an empty one.</summary>
		static void Serializados(MonoBehaviour m)
		{
			foreach (FieldInfo f in Fields(m.GetType()))
			{
				if (f.DeclaringType.Assembly == typeof(Object).Assembly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(m) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(m, "");
				else if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1) f.SetValue(m, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(m, Activator.CreateInstance(f.FieldType));
			}
		}

		/// <summary>Copies what Unity serialises (public and [SerializeField] fields), arrays and lists copied.</summary>
		internal static void CopySerialized(MonoBehaviour from, Component to)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly) continue;
				object v = f.GetValue(from);
				if (v is Array a) v = a.Clone();
				else if (v is IList l && v.GetType().IsGenericType) v = Activator.CreateInstance(v.GetType(), l);
				f.SetValue(to, v);
			}
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				if (f.IsInitOnly || f.Name == "<gameObject>k__BackingField") continue;
				object v = f.GetValue(c);
				if (v is Object o) { if (map.TryGetValue(o, out Object n)) f.SetValue(c, n); }
				else if (v is IList l && (v is Array || v.GetType().IsGenericType))
					for (int i = 0; i < l.Count; i++)
						if (l[i] is Object e && map.TryGetValue(e, out Object n)) l[i] = n;
			}
		}
	}
}
