/*
 * Singleton popup offering a reward for watching an ad: it either grants priceValue coins or hands
 * the reward to the MarketItem that opened it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NoMoneyWindow : MonoBehaviour {

    private static NoMoneyWindow _instance;

    public bool opened;
    public int priceValue;
    
    [Header("References")]
    public GameObject panel;

    public Text priceText;
    public Image savedImage;

    public MarketItem mi;

    /// <summary>
    /// Looks the window up on first access and caches it; returns null while no NoMoneyWindow is in
    /// the scene.
    /// </summary>
    public static NoMoneyWindow Instance {
        get {
            if (_instance == null)
                _instance = FindObjectOfType<NoMoneyWindow>();
            return _instance;
        }
    }

    public void AfterWatchADS() {
        GameController.Instance.GimmeMoney(priceValue);
        CloseWindow();
    }

    public void TapRewardShop() {
        FlurryManager.Instance.pSetEventStr("Tap Reward Shop");
    }


    /// <summary>
    /// Opens with price 0, so AfterWatchADS would grant nothing here; this path relies on AfterAds,
    /// which needs mi set.
    /// </summary>
    public void OpenWindow(MarketItem marketItem) {
        mi = marketItem;
        savedImage.sprite = mi.result.sprite;
        OpenWindow(null, 0);
    }

    public void AfterAds() {
        mi.AfterAds();
        FlurryManager.Instance.pSetEventStr("Reward Shop Earned");
        CloseWindow();
    }

    public void OpenWindow(int price) {
        OpenWindow(null, price);
    }

    /// <summary>
    /// Plays an attached Animation only if one exists.
    /// </summary>
    public void OpenWindow(UnityAction after, int price) {
        opened = true;
        priceValue = price;
        panel.SetActive(true);
        if (GetComponent<Animation>()) {
            GetComponent<Animation>().Play();
        }
    }

    public void CloseWindow() {
        panel.SetActive(false);
    }
}
