// Stand-in for the Unity engine: UnityEngine.Events and UnityEngine.EventSystems (only the event trigger parts).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 _arg0);

	public abstract class UnityEvent<T0> {
		List<UnityAction<T0>> FCalls = new List<UnityAction<T0>>();

		/// <summary>
		/// Listeners are only stored in this stub and nothing ever calls them, unlike Unity's
		/// UnityEvent, which calls them on Invoke.
		/// </summary>
		public void AddListener(UnityAction<T0> _call){
			FCalls.Add(_call);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData {
	}

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

	public class EventTrigger : MonoBehaviour {
		public List<Entry> triggers = new List<Entry>();

		public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData> {
		}

		public class Entry {
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}
	}
}
