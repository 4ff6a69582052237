// Stand-in for the Unity engine's Instantiate: a deep copy of an object and its children with every
// component. Fields are copied by Unity's serialization rule (public or [SerializeField], not static,
// readonly or [NonSerialized]; serializable classes, structs, arrays and lists deep-copied), and a
// reference to an object inside the copied hierarchy points at its copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Builds the copy in two passes: Shell first creates every object and component of the
	/// hierarchy and maps each original to its copy, then CopyFields fills the fields, so a
	/// reference to any mapped object points at its copy. PlayerLoop.s_Loading stays set while the
	/// copy is built and is put back even if building throws; PlayerLoop.Refresh runs once, on the
	/// finished copy.
	/// </summary>
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool loading = PlayerLoop.s_Loading;
			PlayerLoop.s_Loading = true;
			GameObject clone;
			try
			{
				clone = Shell(source, map);
				foreach (KeyValuePair<Object, Object> kv in map.ToArray()) CopyFields(kv.Key, kv.Value, map, 0);
				clone.name = source.name + "(Clone)";
				Transform t = clone.transform, st = source.transform;
				if (parent != null)
				{
					t.m_Parent = parent;
					parent.m_Children.Add(t);
				}
				else
				{
					t.localPosition = st.position;
					t.localRotation = st.rotation;
				}
				if (position.HasValue) t.position = position.Value;
				if (rotation.HasValue) t.rotation = rotation.Value;
			}
			finally { PlayerLoop.s_Loading = loading; }
			PlayerLoop.Refresh(clone);
			return map[original];
		}

		static GameObject Shell(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			map[source] = go;
			foreach (Component c in source.m_Components)
			{
				if (c.m_Destroyed) continue;
				if (c is Transform)
				{
					if (c is RectTransform) go.transform.BecomeRect();
					map[c] = go.transform;
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
				PlayerLoop.ComponentAdded(copy);
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject cc = Shell(child.m_GameObject, map);
				cc.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(cc.transform);
			}
			return go;
		}

		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (s_Fields.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!Serializable(f.FieldType)) continue;
					list.Add(f);
				}
			fields = list.ToArray();
			s_Fields[type] = fields;
			return fields;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return !t.GetGenericArguments()[0].IsArray && !t.GetGenericArguments()[0].IsGenericType && Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
			if (t.IsGenericType) return false;
			return (t.Attributes & TypeAttributes.Serializable) != 0 || t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && t.IsValueType;
		}

		/// What Unity's serializer gives a new component: no serialized string, array, list or
		/// serializable class is null.
		internal static void FillDefaults(object target, int depth = 0)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t) || t.IsValueType || depth > 7) continue;
				object value;
				if (t == typeof(string)) value = "";
				else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) continue;
				else
				{
					value = Activator.CreateInstance(t, true);
					if (!(value is IList)) FillDefaults(value, depth + 1);
				}
				f.SetValue(target, value);
			}
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, depth));
		}

		static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			// A serializable class field that is null stays null in the copy, unlike Unity, whose
			// serializer gives the copy a new instance.
			if (value == null) return null;
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return value;
			if (depth > 10) return null;
			if (t.IsArray)
			{
				Array a = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), t.GetElementType(), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				Type e = t.GetGenericArguments()[0];
				foreach (object item in (IList)value) list.Add(Copy(item, e, map, depth + 1));
				return list;
			}
			if (t.IsValueType && Fields(t).All(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))) return value;
			object result = t.IsValueType ? RuntimeHelpers.GetObjectValue(value)
				: t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
				? RuntimeHelpers.GetUninitializedObject(t)
				: Activator.CreateInstance(t, true);
			CopyFields(value, result, map, depth + 1);
			return result;
		}
	}
}
