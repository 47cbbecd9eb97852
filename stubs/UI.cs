// Stand-in for Unity's uGUI (Graphic, Text, Image, Selectable, Button, Toggle, Slider), CanvasGroup and
// the pointer handler interfaces of EventSystems. Taps reach a Button or Toggle as OnPointerClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}
}

namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public class PointerEventData { }
}

namespace UnityEngine.UI {
	public abstract class Graphic : Behaviour {
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic {
		public string text { get; set; } = "";
	}

	public class Image : Graphic { }

	public class Selectable : Behaviour {
		public bool interactable { get; set; } = true;

		/// <summary>interactable, and every enabled CanvasGroup on this object and its parents interactable.</summary>
		public bool IsInteractable() {
			if (!interactable) return false;
			for (var t = transform; t != null; t = t.parent)
				foreach (var g in t.gameObject.GetComponents<CanvasGroup>()) if (g.enabled && !g.interactable) return false;
			return true;
		}

		internal bool Clickable => go.activeInHierarchy && enabled && IsInteractable();
	}

	public class Button : Selectable, IPointerClickHandler {
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		/// <summary>Invokes onClick while the button is active in the hierarchy, enabled and interactable.</summary>
		public void OnPointerClick(PointerEventData eventData) {
			if (Clickable) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler {
		public class ToggleEvent : UnityEvent<bool> { }

		bool on;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

		/// <summary>Setting a different value raises onValueChanged with it.</summary>
		public bool isOn {
			get => on;
			set {
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}

		/// <summary>Flips isOn under the same conditions as Button.</summary>
		public void OnPointerClick(PointerEventData eventData) {
			if (Clickable) isOn = !isOn;
		}
	}

	public class Slider : Selectable {
		float min, max = 1, val;

		public float minValue { get => min; set { min = value; this.value = val; } }
		public float maxValue { get => max; set { max = value; this.value = val; } }

		/// <summary>Clamped to minValue..maxValue.</summary>
		public float value { get => val; set => val = Mathf.Clamp(value, min, max); }
	}
}
