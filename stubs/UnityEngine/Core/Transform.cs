// Stand-in for the Unity engine's Transform and RectTransform: a parent/child hierarchy with local
// position, rotation and scale composed into world values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		Self = 1
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = Quaternion.Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : Quaternion.Mul(m_Parent.rotation, m_LocalRotation); }
			set { localRotation = m_Parent == null ? value : Quaternion.Mul(Quaternion.Inverse(m_Parent.rotation), value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		/// The world box around a box given in this transform's own space.
		internal Bounds WorldBounds(Vector3 center, Vector3 size)
		{
			Vector3 pos = position, scale = lossyScale, h = size * 0.5f;
			Quaternion rot = rotation;
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = lo * -1f;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
				Vector3 w = pos + rot * Vector3.Scale(scale, corner);
				lo = Vector3.Min(lo, w);
				hi = Vector3.Max(hi, w);
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		internal Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		/// <summary>
		/// A root always reports 0 here and SetSiblingIndex ignores roots, whereas Unity keeps a
		/// sibling order among a scene's root objects.
		/// </summary>
		public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			m_Parent.m_Children.Remove(this);
			m_Parent.m_Children.Insert(Math.Max(0, Math.Min(index, m_Parent.m_Children.Count)), this);
		}

		/// A direct child by name, or a path "a/b" below this transform.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			for (Transform a = p; a != null; a = a.m_Parent)
				if (a == this) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
			}
			PlayerLoop.Refresh(m_GameObject);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(xAngle, yAngle, zAngle, Space.Self); }

		/// About the object's own axes (Space.Self, the only space there is here).
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			localRotation = Quaternion.Mul(m_LocalRotation, Quaternion.Euler(xAngle, yAngle, zAngle));
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = Quaternion.Mul(m_LocalRotation, Quaternion.AngleAxis(angle, axis));
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		/// Turns this plain Transform into a RectTransform in place (AddComponent<RectTransform>()).
		internal void BecomeRect()
		{
			RectTransform r = new RectTransform();
			r.m_GameObject = m_GameObject;
			r.m_Parent = m_Parent;
			r.m_Children = m_Children;
			r.m_LocalPosition = m_LocalPosition;
			r.m_LocalRotation = m_LocalRotation;
			r.m_LocalScale = m_LocalScale;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = r;
			foreach (Transform c in m_Children) c.m_Parent = r;
			m_GameObject.m_Components[0] = r;
			m_Destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		[SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		[SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		[SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		[SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);

		internal RectTransform() { }

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { m_AnchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { m_AnchorMax = value; }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { m_Pivot = value; }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		/// The lower-left corner relative to the anchors; with no layout, the pivot places it.
		public Vector2 offsetMin
		{
			get { return new Vector2(localPosition.x - m_SizeDelta.x * m_Pivot.x, localPosition.y - m_SizeDelta.y * m_Pivot.y); }
			set
			{
				Vector2 max = new Vector2(offsetMin.x + m_SizeDelta.x, offsetMin.y + m_SizeDelta.y);
				m_SizeDelta = new Vector2(max.x - value.x, max.y - value.y);
				localPosition = new Vector3(value.x + m_SizeDelta.x * m_Pivot.x, value.y + m_SizeDelta.y * m_Pivot.y, localPosition.z);
			}
		}

		/// No layout runs, so the rectangle is the size the object was given, around its pivot.
		public Rect rect
		{
			get { return new Rect(-m_SizeDelta.x * m_Pivot.x, -m_SizeDelta.y * m_Pivot.y, m_SizeDelta.x, m_SizeDelta.y); }
		}
	}
}
