// Stand-in for part of the Unity engine's UnityEngine.EventSystems: EventTrigger and EventTriggerType.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4,
		Drag = 5,
		Drop = 6,
		Scroll = 7,
		UpdateSelected = 8,
		Select = 9,
		Deselect = 10,
		Move = 11,
		InitializePotentialDrag = 12,
		BeginDrag = 13,
		EndDrag = 14,
		Submit = 15,
		Cancel = 16
	}

	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler,
		IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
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
			get
			{
				if (m_Delegates == null) m_Delegates = new List<Entry>();
				return m_Delegates;
			}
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

		void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }

		void IPointerExitHandler.OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }

		void IPointerDownHandler.OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }

		void IPointerUpHandler.OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }

		void IBeginDragHandler.OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }

		void IDragHandler.OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }

		void IEndDragHandler.OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }

		void IDropHandler.OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
	}
}
