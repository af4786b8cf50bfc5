// Stand-in for Unity's UI, event and input-event modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the component state that src/ reads and writes. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
		public Color color = Color.white;
		Sprite overridden;

		// What the image shows: the override when one is set, else its sprite.
		public Sprite overrideSprite { get => overridden ?? sprite; set => overridden = value; }
		public RectTransform rectTransform => (RectTransform)transform;

		public void SetNativeSize () {
			if (overrideSprite) rectTransform.sizeDelta = new Vector2 (overrideSprite.rect.width, overrideSprite.rect.height);
		}
	}

	public class Selectable : Component {
		public enum Transition { None, ColorTint }
		public bool interactable = true;
		public Transition transition = Transition.ColorTint;
	}

	public class Button : Selectable {
		// Listeners added at run time are not copied by Instantiate, as in Unity.
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}

	public class ScrollRect : Component {
		public RectTransform content;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) => listeners.Add (call);

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray ()) call ();
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
	}

	public interface IBeginDragHandler {
		void OnBeginDrag (PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag (PointerEventData eventData);
	}

	public interface IEndDragHandler {
		void OnEndDrag (PointerEventData eventData);
	}
}

namespace UnityEngine.SocialPlatforms {
}
