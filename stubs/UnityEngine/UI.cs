// Stand-in for Unity's UI, Events and EventSystems (engine not rebuilt): Button, Image, Text, InputField, Outline, ScrollRect, Slider, UnityEvent, EventSystem.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
	}

	/// <summary>Listeners added at run time, called in order.</summary>
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject { get; internal set; }
	}

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
	}

	public class EventTrigger : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
		public TextAnchor alignment;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
		/// <summary>A touch: selects the button and calls onClick when it is active and interactable.</summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (!isActiveAndEnabled || !interactable) return;
			EventSystem.current.currentSelectedGameObject = gameObject;
			onClick.Invoke();
		}
	}

	public class InputField : Selectable
	{
		string value = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
		// Unity stores null as "". The Text on its object (its text component) shows the text.
		public string text
		{
			get { return value; }
			set
			{
				this.value = value ?? "";
				if ((object)go != null) foreach (var shown in go.GetComponents<Text>()) shown.text = this.value;
			}
		}
	}

	public class Outline : Behaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance = new Vector2(1f, -1f);
	}

	public class ScrollRect : Behaviour
	{
		public float horizontalNormalizedPosition;
	}

	public class Slider : Selectable
	{
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float minValue, maxValue = 1f;
		float v;
		// Clamped to the range; a change is told to onValueChanged.
		public float value
		{
			get { return v; }
			set
			{
				float n = Mathf.Clamp(value, minValue, maxValue);
				if (n == v) return;
				v = n;
				onValueChanged.Invoke(n);
			}
		}
	}
}
