/*
 * Shows one market entry that is unlocked either by owning enough of a resource or, when it lists
 * no resource cost, by watching ads. The remaining ad count lives in item.ads; ads watched are
 * saved in PlayerPrefs under MarketAds_ plus the item name and subtracted on the next Init. Any
 * money-added event also counts as one ad. UpdateUI marks the entry sold and swaps in the select
 * button. Select then applies the purchase according to which ItemType range the type falls in.
 */
using AnalyticsPack;
using UnityEngine;
using UnityEngine.UI;

public class MarketItem : MonoBehaviour {
    public FieldMarket item;
    public bool sold;
    [Header ("References")]
    public Text itemName;
    public Image result;
    public GameObject select;
    public GameObject price;
    public Image priceImage;
    public Text priceText;
    public GameObject reward;
    public Text rewardText;
    public ItemType type;
    public int builtNum;


    /// <summary>
    /// True when all four resource costs are zero, meaning the entry is paid for with ads instead
    /// of resources.
    /// </summary>
    public bool ForReward () {
        return (this.item.leafs == 0 && this.item.stones == 0 && this.item.woods == 0 && this.item.fishs == 0) ? true : false;
    }
    public void Init (FieldMarket it) {
        this.item = it;
        this.type = ItemType.None;
        // Enum.Parse throws when it.name is not an ItemType member; a name mapping to None
        // destroys the entry below.
        this.type = (ItemType) System.Enum.Parse (typeof (ItemType), it.name);

        if (this.type == ItemType.None) {
            print ("destroy item " + it.name);
            Destroy (this.gameObject);
            return;
        }
        this.itemName.text = it.itemName;
        this.result.sprite = ItemsSetup.Instance.GetItemSprite (this.type);

        if (!AdsConfig.IsAdsEnabled ()) {
            this.item.ads = 0;
        }
        // With a zero reward rate the entry is selectable at once and needs no ads.
        if (AdsConfig.GetRate ("reward1", false) == 0) {
            this.select.SetActive (true);
            this.item.ads = 0;
        } else {
            this.select.SetActive (false);
            if (this.ForReward ()) {
                this.price.SetActive (false);
                this.reward.SetActive (true);
                // Reward entries need one ad, except Boy1 and Girl1, which need none.
                this.item.ads = 1;
                if (this.type == ItemType.Boy1 || this.type == ItemType.Girl1) {
                    this.item.ads = 0;
                }
            } else {
                this.price.SetActive (true);
                this.reward.SetActive (false);
            }
            // Ads already watched in earlier sessions are subtracted: one required and one stored
            // leaves 0, so UpdateUI marks it sold.
            this.item.ads -= PlayerPrefs.GetInt ("MarketAds_" + it.name, 0);

        }

        this.UpdateUI ();
    }
    private void Start () {
        // Each money-added event decrements the remaining ads; OnDestroy removes this handler.
        MoneyEvents.OnAddMoney += this.GiveMeTheMoney;
    }
    void GiveMeTheMoney (int val) {
        this.item.ads -= 1;
        this.UpdateUI ();
    }
    private void OnDestroy () {
        MoneyEvents.OnAddMoney -= this.GiveMeTheMoney;
    }
    private void OnEnable () {
        this.UpdateUI ();
    }
    public void OpenNoMoney () {
        NoMoneyWindow.Instance.OpenWindow (this);
    }

    public void TapEarnedShop () {
        FlurryManager.Instance.pSetEventStr ("Tap Reward Shop");
    }

    public void UpdateUI () {
        if (this.ForReward ()) {
            // A reward entry counts as sold once its remaining ads reach zero.
            if (this.item.ads == 0) {
                this.sold = true;
                this.reward.SetActive (false);
                this.select.SetActive (true);
            }
        } else {
            // The price shows the first non-zero cost in the order wood, stone, leaf, fish: with
            // woods 5 and stones 3 it shows wood as "count / 5" and checks no stone.
            ItemType obm = ItemType.None;
            int qtt = 0;
            if (this.item.woods > 0) {
                obm = ItemType.Wood;
                qtt = item.woods;
            } else if (this.item.stones > 0) {
                obm = ItemType.Stone;
                qtt = item.stones;

            } else if (this.item.leafs > 0) {
                obm = ItemType.Leaf;
                qtt = item.leafs;
            } else if (this.item.fishs > 0) {
                obm = ItemType.Fish;
                qtt = item.fishs;
            }

            this.priceImage.sprite = ItemsSetup.Instance.GetItemSprite (obm);
            this.priceText.text = InventoryBackpack.Instance.GetItemCount (obm) + " / " + qtt;
            // Having enough in the backpack only marks the entry sold; no resources are taken
            // here.
            if (InventoryBackpack.Instance.GetItemCount (obm) >= qtt) {
                this.sold = true;
                this.price.SetActive (false);
                this.select.SetActive (true);
            }
        }
    }
    public void AfterAds () {
        Analytics.Instance.events.BuyItem (item.page + 1, (int) type);
        this.item.ads -= 1;
        // Persists the watched count that Init subtracts when the entry is built again.
        int q = PlayerPrefs.GetInt ("MarketAds_" + item.name, 0) + 1;
        PlayerPrefs.SetInt ("MarketAds_" + item.name, q);
        this.UpdateUI ();
    }

    public void Select () {
        // Dispatch is by numeric ItemType ranges, so the enum order decides which branch handles
        // an item.
        if (this.IsBuild ((int) type)) {
            InventoryBackpack.Instance.itemsDictionary[type].parts[0].Use ();
            GameController.Instance.CloseMarketWindow ();
        } else if (this.IsBot ((int) type)) {
            // Parenting to the player, setting a local offset and identity rotation, then
            // unparenting places the bot 2 units ahead, facing the player's direction.
            GameObject bot = Instantiate (ItemsSetup.Instance.GetStats (type).prefab, GameController.Instance.playerTransform.position, Quaternion.identity);
            bot.transform.SetParent (GameController.Instance.playerTransform);
            bot.transform.localPosition =Vector3.forward * 2;
            bot.transform.localRotation = Quaternion.identity;
            bot.transform.SetParent (null);
            bot.GetComponent<BotController> ().botType = type;
            GameController.Instance.CloseMarketWindow ();
            GameController.Instance.saver.botList.Add (bot.GetComponent<BotController> ());
        } else if (this.IsSkin ((int) type)) {
            DropDownMenu.Instance.OpenWindow (this);
        } else if (this.IsFish ((int) type)) {
            // Fish spawn only while the player's SwimmingController reports being in water.
            if (GameController.Instance.playerController.GetComponent<SwimmingController> ().inWater) {
                GameObject bot = Instantiate (ItemsSetup.Instance.GetStats (type).prefab, new Vector3 (GameController.Instance.playerTransform.position.x, GameController.Instance.playerTransform.position.y, GameController.Instance.playerTransform.position.z), Quaternion.identity);
                bot.GetComponent<BotSimpleFish> ().isInstance = true;
                bot.transform.SetParent (GameController.Instance.playerTransform);
                bot.transform.localPosition =  Vector3.forward * 2;
                bot.transform.SetParent (null);
                // After unparenting, local position equals world position, so this drops the fish
                // 20 units below the spot in front of the player.
                bot.transform.localPosition = new Vector3 (bot.transform.localPosition.x, bot.transform.localPosition.y - 20, bot.transform.localPosition.z);
                bot.transform.localRotation = Quaternion.identity;
                GameController.Instance.CloseMarketWindow ();
            }
        } else if (this.IsFishingPod ((int) type)) {
            // Weapons slot 4 is treated as the fishing pole: its model is swapped for the prefab,
            // every model is hidden, then the new one is shown and its damage set before
            // equipping.
            WeaponController.Instance.weapons[4].weaponModelObject.SetActive (false);
            WeaponController.Instance.weapons[4].weaponModelObject = ItemsSetup.Instance.GetStats (type).prefab;
            foreach (Weapon weap in WeaponController.Instance.weapons) {
                weap.weaponModelObject.SetActive (false);
            }
            WeaponController.Instance.weapons[4].weaponModelObject.SetActive (true);
            WeaponController.Instance.weapons[4].baseDamage = ItemsSetup.Instance.GetStats (type).damageWeapon;
            GameController.Instance.Equip (ItemType.FishingPole);
            GameController.Instance.CloseMarketWindow ();
        }
    }
    /// <summary>
    /// Inclusive range checks on enum values; inserting members inside a range changes their
    /// category.
    /// </summary>
    bool IsBuild (int n) {
        if (n >= (int) ItemType.Bookcase1 && n <= (int) ItemType.DoorFrame13) {
            return true;
        }
        return false;
    }
    bool IsBot (int n) {
        if ((n >= (int) ItemType.BotTiger && n <= (int) ItemType.BotHuman) || (n >= (int) ItemType.BotPonyBrown && n <= (int) ItemType.BotUniRain)) {
            return true;
        }
        return false;
    }
    bool IsSkin (int n) {
        if (n >= (int) ItemType.Girl1 && n <= (int) ItemType.Runner1) {
            return true;
        }
        return false;
    }
    bool IsFish (int n) {
        if (n >= (int) ItemType.Fish11 && n <= (int) ItemType.Fish23) {
            return true;
        }
        return false;
    }
    bool IsFishingPod (int n) {
        if (n >= (int) ItemType.FishingTackle1 && n <= (int) ItemType.FishingTackle3) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Marks the entry sold and grants its listed resource amounts through LootTheItem.
    /// </summary>
    public void Debug_buy () {
        this.sold = true;
        this.item.ads = 0;
        GameController.Instance.LootTheItem (ItemType.Wood, item.woods, true);
        GameController.Instance.LootTheItem (ItemType.Stone, item.stones, true);
        GameController.Instance.LootTheItem (ItemType.Leaf, item.leafs, true);
        GameController.Instance.LootTheItem (ItemType.Fish, item.fishs, true);
        UpdateUI ();
    }
}
