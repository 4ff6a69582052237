// Stand-in for part of the Unity engine's UnityEngine.EventSystems: EventTrigger and EventTriggerType.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4
	}

	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates;

		public List<Entry> triggers
		{
			// Gives null until a list is set, unlike Unity, which creates an empty list on first
			// read.
			get { return m_Delegates; }
			set { m_Delegates = value; }
		}

		/// Runs the entries of that type, over the entries there were when the event began.
		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			for (int i = 0, imax = triggers.Count; i < imax; ++i)
			{
				Entry ent = triggers[i];
				if (ent.eventID == id && ent.callback != null) ent.callback.Invoke(eventData);
			}
		}

		void IPointerDownHandler.OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }

		void IPointerUpHandler.OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
	}
}
