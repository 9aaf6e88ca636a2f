// Stand-in for Unity's UI system: images, texts, buttons and their click events, and the event
// system that tells which UI object the player has selected.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { }

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	// A click does nothing while the button is not interactable.
	public class Button : Behaviour, IPointerClickHandler
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) onClick.Invoke();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; private set; }
		public GameObject currentSelectedGameObject { get; private set; }
		/// <summary>
		/// In this stub the call only stores the object. Unity's SetSelectedGameObject also sends
		/// deselect and select events to the old and the new object.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		void OnEnable() { current = this; }
	}
}
