// Stand-in for the Unity engine's Object and the inspector attributes: a destroyed object compares
// equal to null, Instantiate deep-copies by Unity's serialization rule, Find* see the loaded scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[SerializeField] string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other == null) return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) PlayerLoop.DestroyLater(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) PlayerLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsNull(go)) return;
			if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
			else go.m_DontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return Find(type).FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Find(typeof(T)).Cast<T>().ToArray();
		}

		static IEnumerable<Object> Find(Type type)
		{
			foreach (GameObject go in PlayerLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) { yield return go; continue; }
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
			}
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation, null);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, null, null, parent);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, position, rotation, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, position, rotation, parent);
		}
	}

	public sealed class SerializeField : Attribute { }

	public sealed class HideInInspector : Attribute { }

	/// <summary>
	/// These three attributes throw their arguments away, whereas Unity's HeaderAttribute,
	/// TooltipAttribute and RangeAttribute keep them in public fields (header, tooltip, min and
	/// max) that can be read by reflection.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	/// Honoured by AddComponent: the required components are added first when missing.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;

		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
