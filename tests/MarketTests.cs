/*
 * Checks the market in the game scene through Play. Pages are opened with "click Shop" and tabs,
 * and items are reached by page and item name to press Select or Reward. Results are read from
 * text dumps, analytics log lines, PlayerPrefs and the objects spawned in front of the player. Ad
 * rewards are completed within the same command run, so the unlocks can be checked at once and,
 * for the saved ones, again from a second Play on the same save folder.
 */
using System.Collections.Generic;
using System.Linq;
using AnalyticsPack;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The market: its pages filled from the balance book when the game scene loads, selecting items by
/// type, ad-unlocked items, skins, buying resources and free resources for an ad.
/// </summary>
public class MarketTests
{
	/// <summary>
	/// Distance from the spawned object to the point 2 units in front of the player. The tests
	/// expect 0 to 0.1.
	/// </summary>
	static float Ahead(GameController gc, Component c)
	{
		return Vector3.Distance(gc.playerTransform.position + gc.playerTransform.forward * 2, c.transform.position);
	}

	[Fact]
	public void PagesShowHaveAndNeedTurnToSelectAndSwitchAndTheShopOpensThroughTheAdManager()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			string log = play.Run("click Shop", "show MarketPage0");
			// Opening the shop logs the tap with the current menu, pauses interval ads and
			// switches the analytics menu.
			Assert.Contains("Analytics event TapShop menu=GameWindow", log);
			Assert.Contains("AdManager: interval ads paused", log);
			Assert.Equal(Menu.ShopWindow, Analytics.Instance.currentMenu);
			// Price text reads "have / need", so with no wood it shows 0 of 10.
			Assert.Contains("Name: \"Bookcase\"\n  Content/MarketItem(Clone)/Price/PriceImage: image Wood\n  Content/MarketItem(Clone)/Price/PriceText: \"0 / 10\"", log);
			gc.LootTheItem(ItemType.Wood, 9);
			string shown = play.Run("click MarketTab1", "show MarketWindow");
			Assert.Contains("MarketPage1/Content/MarketItem(Clone): image FishingTackle1", shown);
			Assert.DoesNotContain("MarketPage0", shown);
			Assert.Contains("MarketTab0: image TabInactive", shown);
			Assert.Contains("MarketTab1: image TabActive", shown);
			shown = play.Run("click MarketTab0", "show MarketPage0/Bookcase1", "show MarketPage0/Table1");
			// After 9 wood are looted, returning to the tab redraws the price as "9 / 10".
			Assert.Contains("Price/PriceText: \"9 / 10\"", shown);
			Assert.Contains("MarketPage0/Table1:\n  image Table1\n  Name: \"Table\"\n  Select/Caption: \"Select\"", shown);
			log = play.Run("click CloseMarket");
			Assert.Contains("AdManager: interval ads started", log);
			Assert.Equal(Menu.GameWindow, Analytics.Instance.currentMenu);
			Assert.False(gc.marketwindow.activeSelf);
			Assert.True(gc.windowPlaying.activeSelf);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void SelectPlacesABuildSpawnsAnAnimalOrAFishInWaterAndEquipsARod()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			gc.LootTheItem(ItemType.Wood, 15);
			gc.LootTheItem(ItemType.Leaf, 10);
			gc.LootTheItem(ItemType.Fish, 3);
			// Selecting a build hands it to the creator and closes the market.
			play.Run("goto 0 1 97", "click Shop", "click MarketPage0/Bench1/Select");
			Assert.Equal("Bench1(Clone)", play.Find<Creator>().obj.name);
			Assert.False(gc.marketwindow.activeSelf);

			play.Run("click Shop", "click MarketTab3", "click MarketPage3/BotChicken/Select");
			// The animal joins the saver's bot list and stands 2 units ahead of the player.
			BotController bot = gc.saver.botList.Single();
			Assert.Equal(ItemType.BotChicken, bot.botType);
			Assert.InRange(Ahead(gc, bot), 0, 0.1f);
			Assert.False(gc.marketwindow.activeSelf);

			play.Run("click Shop", "click MarketTab2", "click MarketPage2/Fish11/Select");
			// A fish selected away from water keeps the market open and spawns nothing, while at
			// (-40, 1, 50) the same select spawns it.
			Assert.True(gc.marketwindow.activeSelf);
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BotSimpleFish>(), f => f.isInstance);
			play.Run("click CloseMarket", "goto -40 1 50", "wait 0.1", "click Shop", "click MarketPage2/Fish11/Select");
			Assert.Equal("Fish11(Clone)", UnityEngine.Object.FindObjectsOfType<BotSimpleFish>().Single(f => f.isInstance).name);
			Assert.False(gc.marketwindow.activeSelf);

			play.Run("click Shop", "click MarketTab1", "click MarketPage1/FishingTackle1/Select");
			// The rod takes weapon slot 4, with the tackle's model and a base damage of 2, and
			// becomes the current weapon.
			Weapon pole = gc.weaponController.weapons[4];
			Assert.Equal("FishingTackle1", pole.weaponModelObject.name);
			Assert.True(pole.weaponModelObject.activeInHierarchy);
			Assert.Equal(2, pole.baseDamage);
			Assert.Equal(ItemType.FishingPole, gc.weaponController.currentWeaponType);
			Assert.False(gc.marketwindow.activeSelf);
		}
	}

	[Fact]
	public void AnAdUnlocksItsItemForGoodAndAMoneyEventLowersTheAdsStillNeeded()
	{
		using (Play first = new Play())
		{
			first.Begin();
			// Reward opens the no-money panel with the item's picture, and watching the ad unlocks
			// the item and stores 1 under MarketAds_Pavilion1.
			string log = first.Run("click Shop", "click MarketPage0/Pavilion1/Reward", "show NoMoneyPanel", "click WatchAd", "show MarketPage0/Pavilion1");
			Assert.Contains("NoMoneyPanel:\n  SavedImage: image Pavilion1", log);
			Assert.Contains("Analytics event BuyItem page=1 item=" + (int)ItemType.Pavilion1 + "\nAnalytics event CompleteReward menu=ShopWindow id=2", log);
			Assert.Contains("MarketPage0/Pavilion1:\n  image Pavilion1\n  Name: \"Pavilion\"\n  Select/Caption: \"Select\"", log);
			Assert.False(first.Named("NoMoneyPanel").activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("MarketAds_Pavilion1"));

			log = first.Run("click MarketTab2", "show MarketPage2/Fish23");
			Assert.Contains("Reward/RewardText", log);
			MoneyEvents.RaiseAddMoney(1);
			// After one money event Fish23 shows Select, and its stored counter reads 0.
			Assert.Contains("Fish23:\n  image Fish23\n  Name: \"Catfish\"\n  Select/Caption", first.Run("show MarketPage2/Fish23"));
			Assert.Equal(0, PlayerPrefs.GetInt("MarketAds_Fish23"));
			first.Quit();

			// A second Play on the same save folder shows the ad unlock kept and Fish23 back
			// behind its reward.
			using (Play second = new Play(first.SaveFolder))
			{
				log = second.Run("click Start", "wait 1", "click Shop", "show MarketPage0/Pavilion1", "click MarketTab2", "show MarketPage2/Fish23");
				Assert.Contains("Pavilion1:\n  image Pavilion1\n  Name: \"Pavilion\"\n  Select", log);
				Assert.Contains("Name: \"Catfish\"\n  Reward/RewardText", log);
			}
		}
	}

	[Fact]
	public void ASkinIsWornByEatingItAndDroppedAsABot()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			string shown = play.Run("click Shop", "click MarketTab4", "click MarketPage4/Boy1/Select", "show SkinMenu");
			Assert.Contains("EatSkin", shown);
			Assert.True(gc.marketwindow.activeSelf);
			play.Run("click EatSkin");
			// Eating the skin puts its material on the hands and saves the skin's type number as
			// currentSkin.
			Assert.Equal("Boy1", gc.hands[0].sharedMaterial.name);
			Assert.Equal((int)ItemType.Boy1, PlayerPrefs.GetInt("currentSkin"));
			Assert.False(play.Named("SkinMenu").activeSelf);
			Assert.False(gc.marketwindow.activeSelf);

			// Dropping a skin spawns a bot wearing that material 2 units ahead of the player.
			play.Run("click Shop", "click MarketPage4/Girl1/Select", "click DropSkin");
			BotController bot = gc.saver.botList.Single();
			Assert.Equal(ItemType.Girl1, bot.botType);
			Assert.Equal("Girl1", bot.GetComponentInChildren<RandomMaterial>().target.sharedMaterial.name);
			Assert.InRange(Ahead(gc, bot), 0, 0.1f);
			Assert.False(gc.marketwindow.activeSelf);
		}
	}

	[Fact]
	public void BuyingResourcesTakesGoldOrOffersAnAdRollsANewOfferAndAFullBackpackTakesOnlyWhatItHolds()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			BuyResource offer = play.Named("BuyOffer").GetComponent<BuyResource>();
			play.Run("click Shop");
			Loot first = offer.loots.Single();
			MarketItem priced = play.Find<MarketContainer>().list.SelectMany(p => p).First(m => m.priceImage.sprite == ItemsSetup.Instance.GetItemSprite(first.item));
			play.Run("click BuyOffer");
			// With no gold, buying opens the no-money panel.
			Assert.True(play.Named("NoMoneyPanel").activeSelf);
			// Gold from the ad pays for the offer exactly, leaving 0 gold. The purchase updates
			// the market's price text and rolls a new offer costing 50.
			play.Run("click WatchAdForGold", "click BuyOffer");
			Assert.False(play.Named("NoMoneyPanel").activeSelf);
			Assert.Equal(first.minCount, Count(first.item));
			Assert.StartsWith(first.minCount + " / ", priced.priceText.text);
			Assert.Equal(0, gc.playerData.scores);
			Assert.NotSame(first, offer.loots.Single());
			Assert.Contains("ResCost: \"50\"", play.Run("show BuyOffer"));

			// Capping the backpack at its current size means only items already held can be added.
			InventoryBackpack.Instance.maxSize = InventoryBackpack.Instance.currentSize;
			gc.playerData.scores = 100;
			offer.loots = new List<Loot> { new Loot { item = ItemType.Iron, minCount = 5 } };
			// Iron is new, so the purchase is refused with the full message and the gold is kept.
			Assert.Contains("Inventory is full", play.Run("click BuyOffer"));
			Assert.Equal(100, gc.playerData.scores);
			Assert.Equal(0, Count(ItemType.Iron));
			offer.loots = new List<Loot> { new Loot { item = first.item, minCount = 5 } };
			play.Run("click BuyOffer");
			// A held item is still added, 5 more, and 50 of the 100 gold is taken.
			Assert.Equal(first.minCount + 5, Count(first.item));
			Assert.Equal(50, gc.playerData.scores);
		}
	}

	[Fact]
	public void AnAdForResourcesLootsFiveOfOneAndRedrawsThePage()
	{
		using (Play play = new Play())
		{
			play.Begin();
			ItemType[] kinds = { ItemType.Wood, ItemType.Stone, ItemType.Leaf, ItemType.Fish };
			play.Run("click Shop");
			// Marking the price texts stale proves that the ad reward redraws the page.
			foreach (MarketItem m in play.Find<MarketContainer>().list[0]) m.priceText.text = "stale";
			string log = play.Run("click FreeResources", "show MarketPage0");
			// Exactly 5 items of one of the four kinds are looted.
			Assert.Equal(5, kinds.Sum(k => Count(k)));
			Assert.DoesNotContain("stale", log);
			Assert.Contains("Analytics event Reward menu=ShopWindow id=2\nAnalytics event CompleteReward menu=ShopWindow id=2", log);
			Assert.DoesNotContain("Нет события", log);
			Assert.Contains("PriceText: \"" + Count(ItemType.Wood) + " / 10\"", log);
		}
	}

	[Fact]
	public void WithAdsOffEveryItemIsSelectableTheRestartIsFreeAndTheAdsSignHides()
	{
		// Run with GAME_ADS_FILE holding "ads=0".
		With("GAME_ADS_FILE", "ads=0\n", () =>
		{
			using Play play = new Play();
			GameController gc = play.Begin();
			string shown = play.Run("click Shop", "show MarketPage0");
			// All six items on page 0 show Select and none shows Reward.
			Assert.Equal(6, shown.Split("Select/Caption").Length - 1);
			Assert.DoesNotContain("Reward", shown);
			Assert.True(gc.freeRestart.activeSelf);
			Assert.False(gc.reward2.activeSelf);
			Assert.False(play.Named("NoAds").activeSelf);
		});
	}
}
