// Stand-in for part of the Unity engine's UI (UnityEngine.UI): ScrollRect, with no layout and no scrolling of its own.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		float m_VerticalNormalizedPosition = 1f;

		public RectTransform content
		{
			get { return m_Content; }
			set { m_Content = value; }
		}

		public RectTransform viewport
		{
			get { return m_Viewport; }
			set { m_Viewport = value; }
		}

		public bool horizontal
		{
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public ScrollRectEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		/// 1 at the top, 0 at the bottom.
		public float verticalNormalizedPosition
		{
			get { return m_VerticalNormalizedPosition; }
			set
			{
				if (value == m_VerticalNormalizedPosition) return;
				m_VerticalNormalizedPosition = value;
				if (IsActive()) m_OnValueChanged.Invoke(new Vector2(0, value));
			}
		}
	}
}
