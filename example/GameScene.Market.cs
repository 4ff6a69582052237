using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The market: the Shop button, the market window's pages with their tabs (MarketContainer sits
/// outside the window, so the balance book finds it when the scene loads), the item card that
/// EXLLoader fills the pages with, the no-money window with its rewarded ads, the skin drop-down, a
/// resource offer with its generator, free resources for an ad, and the catalogue entries the
/// balance book names: the rods (models beside the fishing pole's), the fish, and the animals on the
/// lamb's prefab.
/// </summary>
static partial class GameScene
{
	static partial void Market()
	{
		GameController c = Controller;
		GameObject window = c.marketwindow;
		MarketContainer mc = Add<MarketContainer>(Obj("Market", Canvas));
		Data.scoreMarketText = Label(window, "MarketScore");
		mc.marketItemPrefab = MarketCard();
		mc.buttonActive = Art("TabActive");
		mc.buttonInactive = Art("TabInactive");
		mc.pages = new GameObject[5];
		mc.contents = new Transform[5];
		mc.buttons = new Image[5];
		for (int i = 0; i < 5; i++)
		{
			mc.pages[i] = Obj("MarketPage" + i, window);
			mc.contents[i] = Obj("Content", mc.pages[i]).transform;
			(mc.buttons[i] = Button(window, "MarketTab" + i, mc, "ChangePage", i).GetComponent<Image>()).sprite = mc.buttonInactive;
		}
		Wire(Button(window, "CloseMarket", c, "CloseMarketWindow").onClick, Flurry, "pSetEventStr", "Close Shop");
		Switch(Captioned(Playing, "Shop", Flurry, "pSetEventStr", "Shop"), window, true);

		GameObject box = Obj("NoMoneyWindow", Canvas);
		NoMoneyWindow noMoney = Add<NoMoneyWindow>(box, n => n.panel = Hidden("NoMoneyPanel", box));
		noMoney.savedImage = Picture(noMoney.panel, "SavedImage");
		noMoney.priceText = Label(noMoney.panel, "PriceText", "Not enough! Watch an ad?");
		Rewarded(noMoney.panel, "WatchAd", noMoney, "AfterAds");
		Rewarded(noMoney.panel, "WatchAdForGold", noMoney, "AfterWatchADS");
		Captioned(noMoney.panel, "CloseNoMoney", noMoney, "CloseWindow");

		GameObject menu = Obj("DropDownMenu", Canvas);
		Add<RectTransform>(menu);
		DropDownMenu skins = Add<DropDownMenu>(menu, d => d.content = Hidden("SkinMenu", menu));
		skins.eatButton = Captioned(skins.content, "EatSkin", skins, "Eat").gameObject;
		skins.dropButton = Captioned(skins.content, "DropSkin", skins, "Drop").gameObject;
		Captioned(skins.content, "CloseSkinMenu", skins, "CloseWindow");

		GameObject offer = Obj("BuyOffer", window);
		BuyResource buy = Add<BuyResource>(offer, b =>
		{
			b.gc = c;
			b.imgRes = Picture(offer, "ResImage");
			b.txtRes = Label(offer, "ResName");
			b.txtCount = Label(offer, "ResCount");
			b.txtCost = Label(offer, "ResCost");
			b.cost = 50;
			b.loots = Items.Loots("Wood 10");
		});
		Wire(offer.GetComponent<Button>().onClick, buy, "BuyR");
		Add<MarketLootGenerator>(offer, g =>
		{
			g.size = 1;
			g.loots = new[] { ItemType.Wood, ItemType.Stone, ItemType.Leaf, ItemType.Fish }
				.Select(t => new Loot { item = t, minCount = t == ItemType.Fish ? 2 : 10, maxCount = t == ItemType.Fish ? 5 : 20, chance = 50 }).ToList();
		});
		Rewarded(window, "FreeResources", Add<RewardManager>(Obj("RewardManager", window)), "AddResources");

		GameObject pole = Weapons.GetWeapon(ItemType.FishingPole).gameObject;
		for (int i = 0; i < 3; i++)
		{
			ItemType t = ItemType.FishingTackle1 + i;
			GameObject model = Hidden(t.ToString(), pole);
			Add<MeshFilter>(model, m => m.sharedMesh = Asset<Mesh>(t.ToString()));
			Add<MeshRenderer>(model);
			ItemStats rod = Items.Other(t, ItemUsingType.None, 1);
			rod.prefab = model;
			rod.damageWeapon = 2 + i * 2;
		}
		for (ItemType t = ItemType.Fish11; t <= ItemType.Fish23; t++)
		{
			GameObject fish = Items.Other(t, ItemUsingType.None, 1).prefab = Prefab(t.ToString());
			Add<MeshFilter>(fish, m => m.sharedMesh = Asset<Mesh>(fish.name));
			Add<BotSimpleFish>(fish);
		}
		foreach (ItemType t in new[] { ItemType.BotChicken, ItemType.BotPig, ItemType.BotDog, ItemType.BotHorse, ItemType.BotPonyBrown })
			Items.Other(t, ItemUsingType.None, 1).prefab = Animal;

		GameObject skin = Items.Skin, body = skin.transform.Find("Body").gameObject;
		Add<Animator>(body);
		Add<BotController>(skin, b =>
		{
			b.WithAnimation = true;
			b.AnimationObject = body;
			b.AttackingPlace = skin.transform;
			b.followTrigger = Obj("FollowTrigger", skin);
			b.stopFollowTrigger = Obj("StopFollowTrigger", skin);
		});
	}

	/// A market card: the item's picture with its name, its price ("have / need") or the ad that
	/// unlocks it, and Select once it is the player's.
	static GameObject MarketCard()
	{
		GameObject card = Prefab("MarketItem");
		MarketItem m = Add<MarketItem>(card, i =>
		{
			i.result = Add<Image>(card);
			i.itemName = Label(card, "Name");
			i.price = Obj("Price", card);
			i.priceImage = Picture(i.price, "PriceImage");
			i.priceText = Label(i.price, "PriceText");
		});
		m.select = Captioned(card, "Select", m, "Select").gameObject;
		Button reward = Button(card, "Reward", m, "TapEarnedShop");
		Wire(reward.onClick, m, "OpenNoMoney");
		m.reward = reward.gameObject;
		Label(m.reward, "RewardText", "Watch an ad");
		return card;
	}

	/// A rewarded-ad button: the tap is counted, the ad shown, and its reward calls target.method.
	static void Rewarded(GameObject parent, string name, Object target, string method)
	{
		Button b = Captioned(parent, name, Flurry, "pSetEventStr", "Tap Reward Shop");
		RewardedAd ad = Add<RewardedAd>(b.gameObject);
		Wire(b.onClick, ad, "Show");
		Wire(ad.onRewarded, target, method);
	}
}
