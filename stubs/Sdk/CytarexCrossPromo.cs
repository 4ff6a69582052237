// Stand-in for the cross-promotion SDK (CytarexCrossPromo), whose server cannot be had: on first
// use it looks once, on the next frame, for the promo data in a plain file (the setting
// GAME_CROSSPROMO_FILE names it; default Resources/crosspromo.txt beside the build, which does not
// ship), then reports to its listeners whether that file is there.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class CytarexCrossPromo
{
	static bool s_Loaded;
	static bool s_Requested;
	static bool s_Success;
	static readonly List<Action<bool>> s_Listeners = new List<Action<bool>>();

	public static bool isLoaded
	{
		get
		{
			RequestLoad();
			return s_Loaded;
		}
	}

	/// Called once the load ends; added after it, the listener is called on the next frame.
	public static void AddOnLoadListener(Action<bool> listener)
	{
		s_Listeners.Add(listener);
		if (s_Loaded) PlayerLoop.Post(() => { if (s_Listeners.Contains(listener)) listener(s_Success); });
		else RequestLoad();
	}

	public static void RemoveOnLoadListener(Action<bool> listener) { s_Listeners.Remove(listener); }

	static void RequestLoad()
	{
		if (s_Requested) return;
		s_Requested = true;
		PlayerLoop.Post(Load);
	}

	static void Load()
	{
		string path = Environment.GetEnvironmentVariable("GAME_CROSSPROMO_FILE");
		s_Success = File.Exists(string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "Resources", "crosspromo.txt") : path);
		s_Loaded = true;
		foreach (Action<bool> listener in s_Listeners.ToArray()) listener(s_Success);
	}

	/// Forgets the load and the listeners, so the next use loads again (for tests).
	internal static void Reset()
	{
		s_Loaded = false;
		s_Requested = false;
		s_Success = false;
		s_Listeners.Clear();
	}
}
