// Stand-in for the advertising SDK the game calls: AdvertisingPack (Adds, and the classes whose
// names the SDK hides) and its global parts AdsConfig, AdSettings, AdManager, MoneyEvents and
// SettingsMenu. No ad is ever shown and nothing is paid. Whether ads are on and the reward rates
// come from the settings file that ships with the project, Resources/ads.txt beside the build
// (plain key=value lines; the setting GAME_ADS_FILE names another file). Impression and money
// events are raised only by a test's own call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace AdvertisingPack
{
	/// The settings file, read afresh on each question, so a changed file counts at once.
	internal static class AdsFile
	{
		internal static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_ADS_FILE");
				return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "Resources", "ads.txt") : path;
			}
		}

		/// Blank lines and lines starting with # are skipped. A missing file has no keys.
		internal static Dictionary<string, string> Read()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			string path = FilePath;
			if (!File.Exists(path)) return values;
			foreach (string line in File.ReadAllLines(path))
			{
				string text = line.Trim();
				int eq = text.IndexOf('=');
				if (eq <= 0 || text[0] == '#') continue;
				values[text.Substring(0, eq).Trim()] = text.Substring(eq + 1).Trim();
			}
			return values;
		}

		/// On when the key ads holds a number above 0.
		internal static bool IsAdsEnabled() { return GetRate("ads", false) > 0; }

		/// The whole number under the key; without one, 1 if defaultOn is set, else 0.
		internal static int GetRate(string key, bool defaultOn)
		{
			string text;
			int rate;
			if (Read().TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out rate))
				return rate;
			return defaultOn ? 1 : 0;
		}
	}

	/// An interstitial placement. None is shown; a test's RaiseImpression stands for one.
	public sealed class InterstitialAd
	{
		internal InterstitialAd() { }

		public event Action OnImpression;

		internal void RaiseImpression()
		{
			Action handler = OnImpression;
			if (handler != null) handler();
		}
	}

	public static class Adds
	{
		public static readonly InterstitialAd Interstitial = new InterstitialAd();
	}

	public static class jcQ2771pVjz3799WPwLvKN678nJgJtnWMwo
	{
		public static readonly InterstitialAd Interstitial = new InterstitialAd();
	}

	public static class TDewA51753661EV7805CtFWqdIaCRhGW
	{
		public static bool IsAdsEnabled() { return AdsFile.IsAdsEnabled(); }

		public static int GetRate(string key, bool defaultOn = false) { return AdsFile.GetRate(key, defaultOn); }
	}

	public static class WljwFRGz180fzN3804EGzMfN6712XSOLId
	{
		public static event Action<int> OnAddMoney;

		internal static void RaiseAddMoney(int amount)
		{
			Action<int> handler = OnAddMoney;
			if (handler != null) handler(amount);
		}
	}
}

public static class AdsConfig
{
	public static bool IsAdsEnabled() { return AdvertisingPack.AdsFile.IsAdsEnabled(); }

	public static int GetRate(string key, bool defaultOn) { return AdvertisingPack.AdsFile.GetRate(key, defaultOn); }
}

public static class AdSettings
{
	public static bool Ads { get { return AdvertisingPack.AdsFile.IsAdsEnabled(); } }
}

/// Interval ads: the state is kept and each change logged; no ad is ever shown.
public sealed class AdManager
{
	static AdManager s_Instance;

	internal bool m_GameScene;
	internal bool m_IntervalRunning;

	AdManager() { }

	public static AdManager Instance
	{
		get
		{
			if (s_Instance == null) s_Instance = new AdManager();
			return s_Instance;
		}
	}

	public void SetGameSceneFlag(bool value)
	{
		m_GameScene = value;
		Debug.Log("AdManager: game scene " + (value ? "on" : "off"));
	}

	public void PauseIntervalAd()
	{
		m_IntervalRunning = false;
		Debug.Log("AdManager: interval ads paused");
	}

	public void StartIntervalAd()
	{
		m_IntervalRunning = true;
		Debug.Log("AdManager: interval ads started");
	}
}

/// Rewarded payouts. Nothing is paid: only a test's RaiseAddMoney raises the event.
public static class MoneyEvents
{
	public static event Action<int> OnAddMoney;

	internal static void RaiseAddMoney(int amount)
	{
		Action<int> handler = OnAddMoney;
		if (handler != null) handler(amount);
	}
}

/// The SDK's settings menu: its clear button (wired by the host to ClearPrefs) raises OnClearPrefs.
public class SettingsMenu : MonoBehaviour
{
	public static event Action OnClearPrefs;

	internal void ClearPrefs()
	{
		Action handler = OnClearPrefs;
		if (handler != null) handler();
	}
}
