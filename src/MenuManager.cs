/*
 * Main-menu controller. It reports interstitial ad impressions to analytics, wipes saved
 * preferences when the settings menu asks, loads scenes and opens URLs, with its event handlers
 * tied to the object's lifetime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AnalyticsPack;
using AdvertisingPack;

public class MenuManager : MonoBehaviour {

    void Start() {
        SettingsMenu.OnClearPrefs += ClearAll;
        Adds.Interstitial.OnImpression += OnAdsStartShow;
    }

    void OnAdsStartShow() => Analytics.Instance.events.Impression(Menu.MainMenu);

    private void OnDestroy() {
        // Unsubscribes both static events so they stop calling into this destroyed object.
        SettingsMenu.OnClearPrefs -= ClearAll;
        Adds.Interstitial.OnImpression -= OnAdsStartShow;
    }

    public void ClearAll()
    {
        PlayerPrefs.DeleteAll();
        // The key "t" is written back right after the wipe, so it is the one preference that
        // survives a clear.
        PlayerPrefs.SetInt("t", 1);
    }

	public void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
