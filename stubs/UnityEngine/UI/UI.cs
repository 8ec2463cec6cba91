// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): data holders
// that keep what is set; a Button's onClick calls its listeners when the host or a test invokes it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
	}

	public class Text : Graphic {
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic {
		public Sprite sprite { get; set; }
		/// <summary>
		/// Unset, this stays null here, while Unity's Image returns its sprite when no override is
		/// set.
		/// </summary>
		public Sprite overrideSprite { get; set; }
		public float fillAmount { get; set; } = 1;
	}

	public class Selectable : Behaviour {
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable {
		/// <summary>
		/// Any value is kept as set here; Unity's Slider clamps it to minValue..maxValue (0 to 1 by
		/// default) and raises onValueChanged.
		/// </summary>
		public float value { get; set; }
	}

	public class ScrollRect : Behaviour {
		public Vector2 velocity { get; set; }
		public void StopMovement() { velocity = Vector2.zero; }
	}

	public class CanvasScaler : Behaviour {
		public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
	}
}

namespace UnityEngine {
	public class Canvas : Behaviour {
		public Camera worldCamera { get; set; }
	}
}

namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class BaseEventData { }
	public class PointerEventData : BaseEventData {
		public Vector2 position { get; set; }
	}

	public class EventSystem : Behaviour { }
}
