// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour, and the coroutine yield
// instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject.transform; } }

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		/// <summary>
		/// This stub compares any string; Unity reports an error when the tag is not defined in the
		/// project.
		/// </summary>
		public bool CompareTag(string tag) { return m_GameObject.tag == tag; }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

		/// Searches this object and then its active children, depth first.
		public T GetComponentInChildren<T>() { return InChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return InChildren<T>().ToArray(); }

		IEnumerable<T> InChildren<T>()
		{
			foreach (GameObject go in m_GameObject.SelfAndDescendants())
			{
				if (go != m_GameObject && !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
					if (c is T && !c.m_Destroyed) yield return (T)(object)c;
			}
		}

		/// <summary>
		/// This stub searches parents whether they are active or not, while Unity's
		/// GetComponentInParent without includeInactive skips inactive objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.m_Parent)
			{
				T c = t.m_GameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour) PlayerLoop.Refresh((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;
		internal Action m_Update;
		internal Action m_FixedUpdate;
		internal Action m_LateUpdate;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return PlayerLoop.StartCoroutine(this, routine);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Tree : Component { }

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal int m_ResumeFrame;
		internal float m_ResumeTime = -1;
		internal bool m_EndOfFrame;
		internal Coroutine m_WaitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
