/*
 * Routes string event names to analytics calls, tagging each one with the menu the tap came from.
 * The "MM" suffix selects the main menu and the "PW" suffix selects the pause window. Opening and
 * closing the shop, and pausing or resuming, also update Analytics.Instance.currentMenu. The shop
 * cases additionally switch AdManager's game-scene flag and pause or restart its interval ads.
 * Instance finds the scene component on first use and keeps it across scene loads. Names that
 * match no case are logged as errors.
 */
using AnalyticsPack;
using UnityEngine;

// ReSharper disable once CheckNamespace

/// <summary>
/// Перехватчик событий Flurry
/// </summary>
public class FlurryManager : MonoBehaviour
{
    private static FlurryManager _instance;

    public static FlurryManager Instance
    {
        get
        {
            // The scene search runs only while the cached reference is null, so later accesses
            // reuse the same component.
            if (_instance == null)
            {
                _instance = FindObjectOfType<FlurryManager>();
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive. For example, "Tap Play Game MM" becomes
    /// TapPlayGame(Menu.MainMenu), while "tap play game MM" falls to the default error.
    /// </summary>
    public void pSetEventStr(string str)
    {
        switch (str)
        {
            case "Tap Play Game MM":
                Analytics.Instance.events.TapPlayGame(Menu.MainMenu);
                break;
            case "Tap YouTube MM":
                Analytics.Instance.events.TapYouTube(Menu.MainMenu);
                break;
            case "Tap Crosspromo MM":
                Analytics.Instance.events.TapCrosspromo(Menu.MainMenu);
                break;
            case "Tap More Games MM":
                Analytics.Instance.events.TapMoreGames(Menu.MainMenu);
                break;
            case "Tap Rate App MM":
                Analytics.Instance.events.TapRateGame(Menu.MainMenu);
                break;
            case "Tap Privacy Policy MM":
                Analytics.Instance.events.TapPrivacyPolicy(Menu.MainMenu);
                break;
            case "Tap Privacy Policy PW":
                Analytics.Instance.events.TapPrivacyPolicy(Menu.PauseWindow);
                break;

            // currentMenu is set to the shop before the tap is logged, but TapShop is given
            // GameWindow because the tap happens there. Game-scene ads are then switched off and
            // interval ads paused.
            case "Shop":
                Analytics.Instance.currentMenu = Menu.ShopWindow;
                AdManager.Instance.SetGameSceneFlag(false);
                AdManager.Instance.PauseIntervalAd();
                Analytics.Instance.events.TapShop(Menu.GameWindow);
                break;
            // Reverses the shop opening: the game window becomes current, the game-scene flag is
            // set back on and interval ads restart. Nothing is logged for this event.
            case "Close Shop":
                Analytics.Instance.currentMenu = Menu.GameWindow;
                AdManager.Instance.SetGameSceneFlag(true);
                AdManager.Instance.StartIntervalAd();
                break;

            // Pause and resume keep currentMenu in step with the window being entered.
            case "Tap Pause":
                Analytics.Instance.currentMenu = Menu.PauseWindow;
                Analytics.Instance.events.TapPause(Menu.GameWindow);
                break;
            case "Tap Resume PW":
                Analytics.Instance.currentMenu = Menu.GameWindow;
                Analytics.Instance.events.TapResume(Menu.PauseWindow);
                break;
            
            // Unlike the pause-window resume, this case only logs the event and leaves currentMenu
            // as it was.
            case "Tap Resume Shop":
                Analytics.Instance.events.TapResume(Menu.ShopWindow);
                break;

            case "Tap Replay PW":
                Analytics.Instance.events.TapRestart(Menu.PauseWindow);
                break;
            case "Tap Main Menu PW":
                Analytics.Instance.events.TapMainMenu(Menu.PauseWindow);
                break;
            case "Tap More Games PW":
                Analytics.Instance.events.TapMoreGames(Menu.PauseWindow);
                break;
            case "Tap Crosspromo PW":
                Analytics.Instance.events.TapCrosspromo(Menu.PauseWindow);
                break;
            case "Tap YouTube PW":
                Analytics.Instance.events.TapYouTube(Menu.PauseWindow);
                break;
            // This spelling and "Tap Rate App PW" both log TapRateGame for the pause window.
            case "Tap Reviw App PW":
                Analytics.Instance.events.TapRateGame(Menu.PauseWindow);
                break;
            case "Tap Rate App PW":
                Analytics.Instance.events.TapRateGame(Menu.PauseWindow);
                break;

            // Each tap event and its matching earned event pass the same number: 2 for the shop
            // reward and 3 for restoring resources.
            case "Tap Reward Shop":
                Analytics.Instance.events.Reward(Menu.ShopWindow, 2);
                break;
            case "Reward Shop Earned":
                Analytics.Instance.events.CompleteReward(Menu.ShopWindow, 2);
                break;
                
            case "Tap Reward Restore Resources":
                Analytics.Instance.events.Reward(Menu.PauseWindow, 3);
                break;
            
            case "Reward Restore Resources Earned":
                Analytics.Instance.events.CompleteReward(Menu.PauseWindow, 3);
                break;

            default:
                Debug.LogError("Нет события " + str);
                break;
        }
    }
}
