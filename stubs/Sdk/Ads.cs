// Stand-in for the advertising SDK the game calls: AdvertisingPack (Adds, and the classes whose
// names the SDK hides) and its global parts AdsConfig, AdSettings, AdManager, MoneyEvents and
// SettingsMenu. No ad is ever shown and nothing is paid (only a test's own call raises MoneyEvents).
// Whether ads are on and the reward rates come from the settings file that ships with the project,
// Resources/ads.txt beside the build (plain key=value lines; the setting GAME_ADS_FILE names another
// file).
using System;
using System.IO;
using UnityEngine;

namespace AdvertisingPack
{
	public sealed class InterstitialAd
	{
		public event Action OnImpression;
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
		public static bool IsAdsEnabled() { return AdsConfig.IsAdsEnabled(); }

		public static int GetRate(string key, bool defaultOn = false) { return AdsConfig.GetRate(key, defaultOn); }
	}

	public static class WljwFRGz180fzN3804EGzMfN6712XSOLId
	{
		public static event Action<int> OnAddMoney;
	}
}

/// The settings file, read afresh on each question, so a changed file counts at once.
public static class AdsConfig
{
	/// On when the key ads holds a number above 0.
	public static bool IsAdsEnabled() { return GetRate("ads", false) > 0; }

	/// The whole number under the key; without one, 1 if defaultOn is set, else 0.
	public static int GetRate(string key, bool defaultOn)
	{
		string path = Environment.GetEnvironmentVariable("GAME_ADS_FILE");
		if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "Resources", "ads.txt");
		int rate;
		if (int.TryParse(SecureKeys.KeyProvider.Read(path, key), out rate)) return rate;
		return defaultOn ? 1 : 0;
	}
}

public static class AdSettings
{
	public static bool Ads { get { return AdsConfig.IsAdsEnabled(); } }
}

/// Interval ads: the state is kept and each change logged; no ad is ever shown.
public sealed class AdManager
{
	public static readonly AdManager Instance = new AdManager();

	internal bool m_IntervalRunning;

	AdManager() { }

	public void SetGameSceneFlag(bool value)
	{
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

	internal static void RaiseAddMoney(int amount) { OnAddMoney?.Invoke(amount); }
}

/// The SDK's settings menu: its clear button (wired by the host to ClearPrefs) raises OnClearPrefs.
public class SettingsMenu : MonoBehaviour
{
	public static event Action OnClearPrefs;

	internal void ClearPrefs() { OnClearPrefs?.Invoke(); }
}
