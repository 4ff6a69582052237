// Stand-in for the cross-promotion SDK (CytarexCrossPromo), whose server cannot be had: on first
// use it loads once, on the next frame, the promo entries from a plain file (the setting
// GAME_CROSSPROMO_FILE names it; default Resources/crosspromo.txt beside the build, which does not
// ship), then reports to its listeners whether that file could be read.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class CytarexCrossPromo
{
	static bool s_Loaded;
	static bool s_Requested;
	static bool s_Success;
	internal static string[] s_Entries;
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

	internal static string FilePath
	{
		get
		{
			string path = Environment.GetEnvironmentVariable("GAME_CROSSPROMO_FILE");
			return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "Resources", "crosspromo.txt") : path;
		}
	}

	static void RequestLoad()
	{
		if (s_Requested) return;
		s_Requested = true;
		PlayerLoop.Post(Load);
	}

	/// One entry a non-blank line.
	static void Load()
	{
		try
		{
			s_Entries = Array.FindAll(File.ReadAllLines(FilePath), line => line.Trim().Length > 0);
			s_Success = true;
		}
		catch (Exception e)
		{
			Debug.Log("CytarexCrossPromo: no promo data (" + e.Message + ")");
			s_Entries = new string[0];
			s_Success = false;
		}
		s_Loaded = true;
		foreach (Action<bool> listener in s_Listeners.ToArray())
		{
			if (!s_Listeners.Contains(listener)) continue;
			try { listener(s_Success); }
			catch (Exception e) { PlayerLoop.LogException(e); }
		}
	}

	/// Forgets the load and the listeners, so the next use loads again (for tests).
	internal static void Reset()
	{
		s_Loaded = false;
		s_Requested = false;
		s_Success = false;
		s_Entries = null;
		s_Listeners.Clear();
	}
}
