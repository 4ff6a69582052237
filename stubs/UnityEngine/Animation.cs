// Stand-in for part of the Unity engine: Animator and the legacy Animation (they keep parameters and clip names).
using System.Collections.Generic;

namespace UnityEngine
{
	public class TrackedReference
	{
		internal TrackedReference() { }

		public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null); }
	}

	public sealed class AnimationState : TrackedReference
	{
		internal readonly string name;

		internal AnimationState(string name) { this.name = name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, int> m_Integers = new Dictionary<string, int>();
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		readonly HashSet<string> m_SetTriggers = new HashSet<string>();
		/// Every SetTrigger call, in order.
		internal readonly List<string> triggerLog = new List<string>();

		public void SetFloat(string name, float value) { m_Floats[name] = value; }

		public void SetInteger(string name, int value) { m_Integers[name] = value; }

		internal void SetBool(string name, bool value) { m_Bools[name] = value; }

		public void SetTrigger(string name)
		{
			m_SetTriggers.Add(name);
			triggerLog.Add(name);
		}

		internal float GetFloat(string name)
		{
			float v;
			return m_Floats.TryGetValue(name, out v) ? v : 0f;
		}

		internal int GetInteger(string name)
		{
			int v;
			return m_Integers.TryGetValue(name, out v) ? v : 0;
		}

		internal bool GetBool(string name)
		{
			bool v;
			return m_Bools.TryGetValue(name, out v) && v;
		}

		/// A trigger stays set until something consumes it (ResetTrigger), as a transition would.
		internal bool GetTrigger(string name) { return m_SetTriggers.Contains(name); }

		internal void ResetTrigger(string name) { m_SetTriggers.Remove(name); }
	}

	public sealed class Animation : Behaviour
	{
		/// The names of the clips this Animation holds (filled by the host, as the inspector would).
		[SerializeField] internal List<string> clipNames = new List<string>();
		/// The default clip Play() plays; when empty, the first clip.
		[SerializeField] internal string clip;
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		/// The clip last started by Play or CrossFade.
		internal string current;

		public AnimationState this[string name]
		{
			get
			{
				if (!clipNames.Contains(name)) return null;
				AnimationState state;
				if (!m_States.TryGetValue(name, out state)) m_States[name] = state = new AnimationState(name);
				return state;
			}
		}

		public bool Play()
		{
			string name = string.IsNullOrEmpty(clip) ? (clipNames.Count > 0 ? clipNames[0] : null) : clip;
			if (name == null) return false;
			current = name;
			return true;
		}

		public void CrossFade(string animation)
		{
			if (clipNames.Contains(animation)) current = animation;
		}
	}
}
