// Stand-in for Unity Standard Assets' CrossPlatformInputManager: the virtual axes of the on-screen
// joystick, which the host sets. UnityEngine.Input holds the keyboard's axes, apart from these.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		/// An axis never set reads 0.
		public static float GetAxis(string name)
		{
			float value;
			return s_Axes.TryGetValue(name, out value) ? value : 0f;
		}

		internal static void SetAxis(string name, float value) { s_Axes[name] = value; }
	}
}
