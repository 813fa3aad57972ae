// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Events): Text, Image, Button with its
// onClick listeners, ScrollRect, Scrollbar with onValueChanged, Outline. No layout or drawing: the
// components keep their values, and the host invokes a button's listeners on a click.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		internal List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) => listeners.Add(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	public class UnityEvent<T0>
	{
		internal List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) => listeners.Add(a);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in listeners.ToArray()) a(v); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>
		/// Listeners added with AddListener are copied to the clone here; Unity's Instantiate keeps
		/// only the listeners saved with the object.
		/// </summary>
		internal override Component CloneFor(GameObject g)
		{
			Button b = (Button)MemberwiseClone();
			b.onClick = new ButtonClickedEvent();
			b.onClick.listeners.AddRange(onClick.listeners);
			return b;
		}
	}

	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float> { }
		float _value;
		public int numberOfSteps;
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float value
		{
			get => _value;
			set
			{
				float v = Mathf.Clamp01(value);
				if (numberOfSteps > 1) v = (float)System.Math.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
	}

	public class Outline : Behaviour
	{
	}
}
