// Stand-in for part of the Unity engine: Animator and the legacy Animation (they keep parameters and clip names).
using System.Collections.Generic;

namespace UnityEngine
{
	public class TrackedReference
	{
		internal TrackedReference() { }

		public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null); }
	}

	public sealed class AnimationState : TrackedReference { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
		/// Every SetTrigger call, in order.
		internal readonly List<string> triggerLog = new List<string>();

		public void SetFloat(string name, float value) { m_Parameters[name] = value; }

		public void SetInteger(string name, int value) { m_Parameters[name] = value; }

		public void SetTrigger(string name) { triggerLog.Add(name); }
	}

	public sealed class Animation : Behaviour
	{
		/// The names of the clips this Animation holds, the first the default one (as the inspector sets them).
		[SerializeField] internal List<string> clipNames = new List<string>();

		public AnimationState this[string name] { get { return clipNames.Contains(name) ? new AnimationState() : null; } }

		/// Plays the default clip; false when there is none.
		public bool Play() { return clipNames.Count > 0; }

		/// Nothing is drawn, so fading to a clip leaves nothing to keep.
		public void CrossFade(string animation) { }
	}
}
