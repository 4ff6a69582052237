// Stand-in for part of the Unity engine's UnityEngine.EventSystems: event dispatch and what the input module sends.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	internal static class ExecuteEvents
	{
		/// The components of the object that would get the event: those implementing T, a behaviour
		/// only while it is active and enabled.
		internal static List<T> Handlers<T>(GameObject target) where T : class, IEventSystemHandler
		{
			List<T> list = new List<T>();
			if (target == null) return list;
			foreach (Component c in target.m_Components.ToArray())
			{
				if (!(c is T) || c.m_Destroyed) continue;
				Behaviour b = c as Behaviour;
				if (b != null && !(b.enabled && target.activeInHierarchy)) continue;
				list.Add((T)(object)c);
			}
			return list;
		}

		/// Sends the event to every handler on the object; true when there was one. A handler's
		/// exception is logged and the others still run, as in Unity.
		internal static bool Execute<T>(GameObject target, PointerEventData eventData, Action<T, PointerEventData> functor) where T : class, IEventSystemHandler
		{
			List<T> handlers = Handlers<T>(target);
			foreach (T h in handlers)
			{
				try { functor(h, eventData); }
				catch (Exception e) { PlayerLoop.LogException(e); }
			}
			return handlers.Count > 0;
		}

		/// The object itself or the nearest parent that handles T.
		internal static GameObject GetEventHandler<T>(GameObject root) where T : class, IEventSystemHandler
		{
			for (Transform t = root == null ? null : root.transform; t != null; t = t.m_Parent)
				if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
			return null;
		}

		/// Sends the event to the nearest object up the hierarchy that handles it, and returns that object.
		internal static GameObject ExecuteHierarchy<T>(GameObject root, PointerEventData eventData, Action<T, PointerEventData> functor) where T : class, IEventSystemHandler
		{
			GameObject handler = GetEventHandler<T>(root);
			if (handler != null) Execute(handler, eventData, functor);
			return handler;
		}
	}

	/// What the input module sends when a finger taps or drags over UI objects. The pointer is over
	/// the object given (no raycast); its position is that object's position.
	internal static class PointerInput
	{
		/// A tap: down, up, click (when the press and release hit the same handler).
		internal static void Click(GameObject target)
		{
			PointerEventData data = new PointerEventData(target.transform.position);
			GameObject press = Press(target, data);
			ExecuteEvents.Execute<IPointerUpHandler>(press, data, (h, d) => h.OnPointerUp(d));
			if (press != null && press == ExecuteEvents.GetEventHandler<IPointerClickHandler>(target))
				ExecuteEvents.Execute<IPointerClickHandler>(press, data, (h, d) => h.OnPointerClick(d));
		}

		/// A drag from one object onto another: press on the first, begin drag and drag to the second,
		/// release there: up, drop (before end drag, as Unity sends them), end drag.
		internal static void Drag(GameObject from, GameObject to)
		{
			PointerEventData data = new PointerEventData(from.transform.position);
			GameObject press = Press(from, data);
			GameObject drag = ExecuteEvents.GetEventHandler<IDragHandler>(from);
			if (drag != null) ExecuteEvents.Execute<IBeginDragHandler>(drag, data, (h, d) => h.OnBeginDrag(d));
			data.position = to.transform.position;
			if (drag != null) ExecuteEvents.Execute<IDragHandler>(drag, data, (h, d) => h.OnDrag(d));
			ExecuteEvents.Execute<IPointerUpHandler>(press, data, (h, d) => h.OnPointerUp(d));
			if (drag != null)
			{
				ExecuteEvents.ExecuteHierarchy<IDropHandler>(to, data, (h, d) => h.OnDrop(d));
				ExecuteEvents.Execute<IEndDragHandler>(drag, data, (h, d) => h.OnEndDrag(d));
			}
		}

		static GameObject Press(GameObject target, PointerEventData data)
		{
			GameObject press = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
			return press ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
		}
	}
}
