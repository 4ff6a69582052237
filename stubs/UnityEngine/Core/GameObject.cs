// Stand-in for the Unity engine's GameObject: name, tag, layer, active state with the Awake/OnEnable/
// OnDisable messages, components, and the scene searches.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		[SerializeField] string m_Tag = "Untagged";
		[SerializeField] int m_Layer;
		[SerializeField] bool m_IsActive = true;
		internal bool m_DontDestroy;
		/// A prefab or other asset: kept out of the scene, never updated, never found.
		internal bool m_IsAsset;
		internal int m_Serial;

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_GameObject = this;
			m_Components.Add(t);
			PlayerLoop.Register(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }

		public string tag
		{
			get { return m_Tag; }
			// This stub accepts any string, while Unity throws a UnityException when the tag is
			// not defined in the project.
			set { m_Tag = value; }
		}

		public int layer
		{
			get { return m_Layer; }
			set { m_Layer = value; }
		}

		public bool activeSelf { get { return m_IsActive; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_IsActive) return false;
				return !m_Destroyed;
			}
		}

		internal bool IsAsset { get { return transform.root.gameObject.m_IsAsset; } }

		public void SetActive(bool value)
		{
			if (m_IsActive == value) return;
			m_IsActive = value;
			PlayerLoop.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type) == null) AddComponent(rc.m_Type);
			if (componentType == typeof(RectTransform) && !(transform is RectTransform))
			{
				transform.BecomeRect();
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			PlayerLoop.ComponentAdded(c);
			return c;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			object c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)c;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return transform.GetComponentInChildren<T>();
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in transform.m_Children.ToArray())
				foreach (GameObject go in child.m_GameObject.SelfAndDescendants())
					yield return go;
		}

		/// The first active object in the loaded scenes with that name; "a/b" looks for b under a.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in PlayerLoop.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--)
				{
					t = t.m_Parent;
					match = t != null && t.name == path[i];
				}
				if (match) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws a UnityException.
			return PlayerLoop.SceneObjects().Where(go => go.activeInHierarchy && go.m_Tag == tag).ToArray();
		}
	}
}
