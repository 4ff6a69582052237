// Stand-in for part of the Unity engine: UnityEvent and UnityAction, with runtime and persistent listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Unity's PersistentListenerMode also has EventDefined, which hands the event's own argument
	/// to the listener; this stub has no such mode, so a persistent listener here gets either no
	/// argument or its stored static one.
	/// </summary>
	internal enum PersistentListenerMode
	{
		Void,
		Object,
		Int,
		Float,
		String,
		Bool
	}

	/// One listener set up in the inspector: a target, a method name and the static argument, if any.
	[Serializable]
	internal class PersistentCall
	{
		/// <summary>
		/// Unity's PersistentCall also keeps a call state (off, editor and runtime, or runtime
		/// only) and skips calls set to off; this stub keeps none, so every persistent call that
		/// has a target and a method name runs.
		/// </summary>
		[SerializeField] internal Object m_Target;
		[SerializeField] internal string m_MethodName;
		[SerializeField] internal PersistentListenerMode m_Mode = PersistentListenerMode.Void;
		[SerializeField] internal Object m_ObjectArgument;
		[SerializeField] internal int m_IntArgument;
		[SerializeField] internal float m_FloatArgument;
		[SerializeField] internal string m_StringArgument;
		[SerializeField] internal bool m_BoolArgument;

		/// The method Unity would bind: public or not, instance or static, on the target's type or a base.
		internal MethodInfo FindMethod()
		{
			Type[] types;
			switch (m_Mode)
			{
				case PersistentListenerMode.Object: types = null; break;
				case PersistentListenerMode.Int: types = new[] { typeof(int) }; break;
				case PersistentListenerMode.Float: types = new[] { typeof(float) }; break;
				case PersistentListenerMode.String: types = new[] { typeof(string) }; break;
				case PersistentListenerMode.Bool: types = new[] { typeof(bool) }; break;
				default: types = Type.EmptyTypes; break;
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = m_Target.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name != m_MethodName) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (types == null)
					{
						if (ps.Length == 1 && typeof(Object).IsAssignableFrom(ps[0].ParameterType)
							&& (m_ObjectArgument == null || ps[0].ParameterType.IsInstanceOfType(m_ObjectArgument)))
							return m;
						continue;
					}
					if (ps.Length != types.Length) continue;
					bool match = true;
					for (int i = 0; i < ps.Length && match; i++)
						match = ps[i].ParameterType == types[i];
					if (match) return m;
				}
			}
			return null;
		}

		internal object[] Arguments()
		{
			switch (m_Mode)
			{
				case PersistentListenerMode.Object: return new object[] { m_ObjectArgument };
				case PersistentListenerMode.Int: return new object[] { m_IntArgument };
				case PersistentListenerMode.Float: return new object[] { m_FloatArgument };
				case PersistentListenerMode.String: return new object[] { m_StringArgument };
				case PersistentListenerMode.Bool: return new object[] { m_BoolArgument };
				default: return new object[0];
			}
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		readonly List<Delegate> m_Calls = new List<Delegate>();

		internal UnityEventBase() { }

		public int GetPersistentEventCount()
		{
			return m_PersistentCalls.Count;
		}

		/// Removes the listeners added at run time; the persistent ones stay, as in Unity.
		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		internal void AddPersistentListener(Object target, string methodName)
		{
			AddPersistent(target, methodName, PersistentListenerMode.Void);
		}

		internal void AddPersistentListener(Object target, string methodName, int argument)
		{
			AddPersistent(target, methodName, PersistentListenerMode.Int).m_IntArgument = argument;
		}

		internal void AddPersistentListener(Object target, string methodName, float argument)
		{
			AddPersistent(target, methodName, PersistentListenerMode.Float).m_FloatArgument = argument;
		}

		internal void AddPersistentListener(Object target, string methodName, string argument)
		{
			AddPersistent(target, methodName, PersistentListenerMode.String).m_StringArgument = argument;
		}

		internal void AddPersistentListener(Object target, string methodName, bool argument)
		{
			AddPersistent(target, methodName, PersistentListenerMode.Bool).m_BoolArgument = argument;
		}

		internal void AddPersistentListener(Object target, string methodName, Object argument)
		{
			AddPersistent(target, methodName, PersistentListenerMode.Object).m_ObjectArgument = argument;
		}

		internal PersistentCall AddPersistent(Object target, string methodName, PersistentListenerMode mode)
		{
			PersistentCall call = new PersistentCall { m_Target = target, m_MethodName = methodName, m_Mode = mode };
			m_PersistentCalls.Add(call);
			return call;
		}

		internal void AddCall(Delegate call)
		{
			m_Calls.Add(call);
		}

		/// Removes every runtime listener with the same target and method, as Unity does.
		internal void RemoveCall(Delegate call)
		{
			m_Calls.RemoveAll(c => c.Target == call.Target && c.Method == call.Method);
		}

		/// Persistent calls first, then the runtime listeners as they stood when Invoke began. A call
		/// whose target object is missing or destroyed is skipped (Unity's InvokableCall does the same);
		/// a target on an inactive object or a disabled behaviour is still called.
		internal void InvokeCalls(Action<Delegate> invokeCall)
		{
			foreach (PersistentCall pc in m_PersistentCalls.ToArray())
			{
				if (pc.m_Target == null || string.IsNullOrEmpty(pc.m_MethodName)) continue;
				MethodInfo method = pc.FindMethod();
				if (method == null) continue;
				try
				{
					method.Invoke(method.IsStatic ? null : pc.m_Target, pc.Arguments());
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			foreach (Delegate call in m_Calls.ToArray())
			{
				Object target = call.Target as Object;
				if (!ReferenceEquals(target, null) && target == null) continue;
				invokeCall(call);
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			AddCall(call);
		}

		public void RemoveListener(UnityAction call)
		{
			RemoveCall(call);
		}

		public void Invoke()
		{
			InvokeCalls(call => ((UnityAction)call)());
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			AddCall(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			RemoveCall(call);
		}

		/// <summary>
		/// Invoke is public in Unity but internal in this stub, so only code in the same assembly
		/// can raise a one-argument event.
		/// </summary>
		internal void Invoke(T0 arg0)
		{
			InvokeCalls(call => ((UnityAction<T0>)call)(arg0));
		}
	}
}
