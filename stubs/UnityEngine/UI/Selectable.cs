// Stand-in for part of the Unity engine's UI (UnityEngine.UI): Selectable, ColorBlock, Button, Slider and Scrollbar.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		[SerializeField] Color m_NormalColor;
		[SerializeField] Color m_HighlightedColor;

		public Color normalColor
		{
			get { return m_NormalColor; }
			set { m_NormalColor = value; }
		}

		public Color highlightedColor
		{
			get { return m_HighlightedColor; }
			set { m_HighlightedColor = value; }
		}

		internal static ColorBlock defaultColorBlock
		{
			get
			{
				ColorBlock c = new ColorBlock();
				c.m_NormalColor = Color.white;
				c.m_HighlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f);
				return c;
			}
		}
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] bool m_Interactable = true;

		public ColorBlock colors
		{
			get { return m_Colors; }
			set { m_Colors = value; }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		internal bool IsInteractable() { return m_Interactable; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Slider : Selectable, IPointerDownHandler, IDragHandler
	{
		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] float m_Value;

		internal float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; this.value = m_Value; }
		}

		internal float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; this.value = m_Value; }
		}

		internal bool wholeNumbers
		{
			get { return m_WholeNumbers; }
			set { m_WholeNumbers = value; this.value = m_Value; }
		}

		/// Kept between minValue and maxValue, and whole when wholeNumbers is set.
		public float value
		{
			get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				m_Value = m_WholeNumbers ? Mathf.Round(v) : v;
			}
		}

		void IPointerDownHandler.OnPointerDown(PointerEventData eventData) { Follow(eventData); }

		void IDragHandler.OnDrag(PointerEventData eventData) { Follow(eventData); }

		/// As Unity's slider: the pointer's place along the slider's width, left to right, sets the value.
		void Follow(PointerEventData eventData)
		{
			RectTransform rt = transform as RectTransform;
			if (!IsActive() || !IsInteractable() || rt == null) return;
			float width = rt.sizeDelta.x * transform.lossyScale.x;
			if (width <= 0) return;
			value = Mathf.Lerp(m_MinValue, m_MaxValue, (eventData.position.x - transform.position.x) / width + rt.pivot.x);
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Scrollbar : Selectable
	{
		[SerializeField] float m_Size = 0.2f;

		public float size
		{
			get { return m_Size; }
			set { m_Size = Mathf.Clamp01(value); }
		}
	}
}
