// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform. Destroyed objects compare equal to null, Destroy is
// deferred to the end of the frame, Instantiate clones a whole hierarchy with its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// Min and max are dropped here, while Unity's RangeAttribute keeps them in its min and max
	/// fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	public class Object
	{
		string _name = "";
		internal bool destroyed;
		internal static long nextId;
		internal long id = ++nextId;

		public virtual string name { get => _name; set => _name = value; }

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => id.GetHashCode();
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null);
		/// <summary>
		/// The rotation argument is ignored and only the position is applied, while Unity's
		/// Instantiate also sets the clone's rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Host.Clone(original, null);
			Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
			t.position = position;
			return o;
		}
		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Host.ScheduleDestroy(o, t); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o is GameObject go ? go : ((Component)o).gameObject;
			// Flags the root of whatever hierarchy the object is in, so passing a child keeps its
			// whole tree across loads. Unity accepts only root objects and only warns for others.
			g.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type t) => Host.FindOfType(t);
		public static T FindObjectOfType<T>() where T : Object => (T)Host.FindOfType(typeof(T));
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep;
		/// <summary>
		/// Any string can be assigned as a tag here, whereas Unity throws when a tag that is not
		/// defined is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			foreach (Type t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}
		internal GameObject(bool bare) { Host.objects.Add(this); }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (was != now) Host.ActivationChanged(this, now);
		}
		public bool CompareTag(string t) => tag == t;

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			Attach(c);
			Host.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		/// <summary>Copy of this component's state for a clone; references are remapped by the host.</summary>
		internal virtual Component CloneFor(GameObject g) => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour m && gameObject.activeInHierarchy && Host.Awoken(m))
					Host.Send(m, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal override Component CloneFor(GameObject g)
		{
			Component c = (Component)Activator.CreateInstance(GetType());
			((Behaviour)c).enabled = enabled;
			Host.CopySerialized(this, c);
			return c;
		}
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = value == null ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType) };
			return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) => Host.StopCoroutines(this, c => c.name == methodName);
		public void StopCoroutine(Coroutine routine) { if (routine != null) Host.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() => Host.StopCoroutines(this, c => true);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get => _parent; set => SetParent(value); }
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent)) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				eulerAngles = euler;
			}
			bool now = gameObject.activeInHierarchy;
			if (was != now) Host.ActivationChanged(gameObject, now);
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;
		public void SetSiblingIndex(int i)
		{
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(Math.Min(Math.Max(i, 0), _parent.children.Count), this);
		}

		public Vector3 lossyScale
		{
			get
			{
				if (_parent == null) return localScale;
				Vector3 p = _parent.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}
		/// <summary>
		/// Angles are summed per component and never wrapped, so a result may lie outside 0 to 360.
		/// Unity composes rotations through quaternions and reports each angle in 0 to 360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get => _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles;
			set => localEulerAngles = _parent == null ? value : value - _parent.eulerAngles;
		}
		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
			double a = eulerAngles.z * Math.PI / 180.0;
			float c = (float)Math.Cos(a), n = (float)Math.Sin(a);
			return position + new Vector3(v.x * c - v.y * n, v.x * n + v.y * c, v.z);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = p - position, s = lossyScale;
			double a = -eulerAngles.z * Math.PI / 180.0;
			float c = (float)Math.Cos(a), n = (float)Math.Sin(a);
			Vector3 v = new Vector3(d.x * c - d.y * n, d.x * n + d.y * c, d.z);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		internal IEnumerable<Transform> SelfAndAncestors()
		{
			for (Transform t = this; t != null; t = t._parent) yield return t;
		}

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}
		public new T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public new T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		internal override Component CloneFor(GameObject g)
		{
			Transform t = (Transform)MemberwiseClone();
			t._parent = null;
			t.children = new List<Transform>();
			return t;
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Three plain fields, tied neither to each other nor to localPosition. In Unity they are
		/// all derived from one rectangle, so setting anchoredPosition shifts offsetMin and
		/// offsetMax too.
		/// </summary>
		public Vector2 offsetMin, offsetMax, anchoredPosition;
	}
}
