/*
 * Runs the game scene: Awake links the player, weapon, cloth and inventory parts, and Start loads
 * saved state, gives a first game its starter stock and tools, and subscribes to two external
 * events. During play, every inventory change goes through LootTheItem and ConsumeItem, so the
 * backpack, hot panel and recipe windows stay in step. Loot moves from nearby colliders and chests
 * into the backpack, and food and clothing change PlayerData. SetPause is the one switch for time
 * scale, game state, joystick visibility and music, and most window paths call it. Leaving for the
 * menu or replaying first wipes saved data through the saver, then loads a scene.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UnityEngine.Events;

using AdvertisingPack;
using AnalyticsPack;

/// <summary>
/// Awake reads PlayerData with GetComponent on this same object, so the attribute keeps that lookup
/// from returning null.
/// </summary>
[RequireComponent (typeof (PlayerData))]

public class GameController : MonoBehaviour
{
	private static GameController _instance;

	/// <summary>
	/// Lazy lookup: the first read searches the scene with FindObjectOfType and caches the result;
	/// while no controller exists it returns null and searches again on the next read.
	/// </summary>
	public static GameController Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<GameController>();
			}
			
			return _instance;
		}
	}
	
	[Header("Счетчик позитива")]
	public float totalCount;
	
	/// <summary>
	/// ShowDelta turns this object off and on again and fills its Text with a signed value.
	/// </summary>
	public GameObject deltaText;

	[Header("Аниматоры")]
	public Animator cameraAnimator;
	
	[Header("Звуки")]
	public AudioSource soundEat;
	public AudioSource soundFry;
	public AudioSource soundWoodCut;
	public AudioSource soundStoneCut;
	public AudioSource soundRadiation;
	public AudioSource soundMain;
	public AudioSource soundMenu;
	public AudioSource soundStep;
	
	[Header("Список лутабельных объектов")]
	public List<Collider> lootsInRange;
		
	[Header("Контроллеры")]
	public PlayerController playerController;
	public WeaponController weaponController;
	public ClothController clothController;
	public MissionController missionController;
	public PlayerData playerData;
	public GameSaver saver;
	[HideInInspector]public Transform playerTransform;
	/// <summary>
	/// Awake looks this up by the object name "WaterProDaytime"; the scene must contain that object
	/// or the .transform access in Awake fails.
	/// </summary>
	[HideInInspector]public Transform waterTransform;
	/// <summary>
	/// Cached in Awake from InventoryBackpack.Instance; every loot and consume path reads and
	/// changes counts through it.
	/// </summary>
	private InventoryBackpack inventoryBackpack;
	
	[Header("Префабы ботов")]
	public GameObject deathParticlePrefab;
	public GameObject deathArrowPrefab;
	
	[Header("GUI")]
	public GameObject ScreenWin;
	public GameObject ScreenLose;
	public GameObject ScreenGameGUI;
	
	public GameObject tutor;
	public GameObject intro;
	public GameObject joy;
	public Image joystickImage;
	public GameObject btnLoot;
	
	public Pointer pointer;
	
	bool tutorOpened;
	
	public GameObject CookButton;
	public bool canCook;
	public GameObject marketwindow;
	public GameObject skillwindow;
    public GameObject missionwindow;
	public GameObject inventorywindow;
    public GameObject craftwindow;
	public GameObject inventoryPanel;
	public GameObject boxPanel;
	public GameObject playingPanel;
	
	public SimpleFader simpleFader;
	
	public GameObject roughSleep;
	public GameObject crystalSpritePrefab;
	public HealthBarResources healthBarForResources;
	public SkinnedMeshRenderer[] hands;
	
	[Header("Кулдаун крафта и сбора")]
	public float pickCooldown = 1.5f;
	public float craftCooldown = 2f;

	[Header("Voxel")]
	public GameObject restartWorld;
	public GameObject freeRestart;

	/// <summary>
	/// Start shows this object or freeRestart, never both, depending on the ad checks there.
	/// </summary>
	public GameObject reward2;
	
	
	[Header("Prefabs")]
	public GameObject[] trees;
	public GameObject[] rocks;
	public GameObject[] bushes;
	public GameObject[] flowers;
	public GameObject[] bots;
	public GameObject[] fishs;
	
	
	[Header("Крафт объектов")]
	public Creator creator;
	public BuildSaver buildsaver;	
	
	[Header("UIControllers")]
	public CooldownController cooldown;
	public GameObject windowPlaying;
	
	[Header("Сообщения")]
	public LootJournal lootJournal;
	/// <summary>
	/// Holds the outcome of the latest LootTheItem(ItemType, ...) call; CraftItem and LootTheItem()
	/// read it right after their own calls to decide whether to continue.
	/// </summary>
	public bool canloot = false;
		
	[Header("Сон День Ночь")]
	public DayNightSurvival daynight;
	public GameObject textSleeping;
	public Image faderBlack1;
	public Image faderBlack2;
	public GameObject btnSleep;

	[Header("Одежда")]
	public ArmoryItemSprite Head;
	public ArmoryItemSprite Body;
	public ArmoryItemSprite Lags;
	public ArmoryItemSprite Hands;
	public ArmoryItemSprite Steps;
	public ArmoryItemSprite Bag;
	
	/// <summary>
	/// Item-count thresholds for wood, stone and leaf; Start keeps only those not yet reached,
	/// sorted ascending, and LootTheItem removes the smallest once the held count reaches it.
	/// </summary>
	public List<int> topsWoods;
	public List<int> topsStones;
	public List<int> topsLeafs;

	
	[Header("Debug")]
	public float startWorldTimer;
	public bool isCheatItem = false;
	
	/// <summary>
	/// playerData must be assigned before it is handed to playerController, because the controller
	/// gets the reference and not a lookup.
	/// </summary>
	void Awake()
	{
		playerData = GetComponent<PlayerData>();
		playerController.playerData = playerData;
		inventoryBackpack = InventoryBackpack.Instance;
		playerTransform = playerController.transform;
		waterTransform = GameObject.Find("WaterProDaytime").transform;

		creator = FindObjectOfType<Creator>();
		
		Analytics.Instance.events.StartLevel(1, -1); 
	}
	
	void Start () {
	   // GameStart

		bool isNewGame = false;
		// The flag that RestartWithAds sets is only removed here; nothing else in Start reads its
		// value.
		if(PlayerPrefs.HasKey("ADSonStart")) {
			PlayerPrefs.DeleteKey("ADSonStart");

		}
		saver.LoadAll();	

		// Saved counts live under "item" plus the numeric ItemType value, and a missing key reads
		// as 0; these reads come after LoadAll so they see the loaded state.
		var countWood = PlayerPrefs.GetInt("item" + (int)ItemType.Wood);
		var countStone = PlayerPrefs.GetInt("item" + (int)ItemType.Stone);
		var countLeaf = PlayerPrefs.GetInt("item" + (int)ItemType.Leaf);

		// Example: topsWoods {50, 10, 100} with 40 wood saved becomes {50, 100}, so First() in
		// LootTheItem is always the next unreached threshold.
		topsWoods = topsWoods.Where(x => x > countWood).OrderBy(x => x).ToList();
		topsStones = topsStones.Where(x => x > countStone).OrderBy(x => x).ToList();
		topsLeafs = topsLeafs.Where(x => x > countLeaf).OrderBy(x => x).ToList();
		
		
		// isNewGame is true only when "gameStart" is missing or 0, and the flag is set at once so
		// later launches load instead.
		if(PlayerPrefs.GetInt("gameStart",0)==0){
			PlayerPrefs.SetInt("gameStart",1);
			isNewGame = true;
		}
		
		
		if(isNewGame){
			
			// Each starter item is granted 1000 times in hidden mode, so the journal gets no text
			// and the threshold checks in LootTheItem are skipped.
			LootTheItem(ItemType.Bookcase1, 1000, true);						
			LootTheItem(ItemType.Bookcase2, 1000, true);
			LootTheItem(ItemType.Bookcase3, 1000, true);
			LootTheItem(ItemType.Pavilion3, 1000, true);
			LootTheItem(ItemType.Pavilion2, 1000, true);
			LootTheItem(ItemType.Pavilion1, 1000, true);
			LootTheItem(ItemType.StreetLight1, 1000, true);
			LootTheItem(ItemType.StreetLight2, 1000, true);
			LootTheItem(ItemType.StreetLight3, 1000, true);						
			LootTheItem(ItemType.Table1, 1000, true);						
			LootTheItem(ItemType.Table2, 1000, true);
			LootTheItem(ItemType.Table3, 1000, true);								
			LootTheItem(ItemType.Stool21, 1000, true);						
			LootTheItem(ItemType.Stool22, 1000, true);
			LootTheItem(ItemType.Stool23, 1000, true);						
			LootTheItem(ItemType.LampOnTheWall1, 1000, true);						
			LootTheItem(ItemType.LampOnTheWall2, 1000, true);
			LootTheItem(ItemType.LampOnTheWall3, 1000, true);												
			LootTheItem(ItemType.Lamp1, 1000, true);						
			LootTheItem(ItemType.Lamp2, 1000, true);						
			LootTheItem(ItemType.Lamp3, 1000, true);						
			LootTheItem(ItemType.Stone1, 1000, true);						
			LootTheItem(ItemType.Stone2, 1000, true);
			LootTheItem(ItemType.Stone3, 1000, true);												
			LootTheItem(ItemType.Bush11, 1000, true);						
			LootTheItem(ItemType.Bush12, 1000, true);
			LootTheItem(ItemType.Bush13, 1000, true);												
			LootTheItem(ItemType.Bush21, 1000, true);						
			LootTheItem(ItemType.Bush22, 1000, true);
			LootTheItem(ItemType.Bush23, 1000, true);												
			LootTheItem(ItemType.Bench1, 1000, true);						
			LootTheItem(ItemType.Bench2, 1000, true);
			LootTheItem(ItemType.Bench3, 1000, true);						
			LootTheItem(ItemType.Tree11, 1000, true);						
			LootTheItem(ItemType.Tree12, 1000, true);
			LootTheItem(ItemType.Tree13, 1000, true);												
			LootTheItem(ItemType.Tree21, 1000, true);						
			LootTheItem(ItemType.Tree22, 1000, true);
			LootTheItem(ItemType.Tree23, 1000, true);												
			LootTheItem(ItemType.Tree31, 1000, true);						
			LootTheItem(ItemType.Tree32, 1000, true);
			LootTheItem(ItemType.Tree33, 1000, true);												
			LootTheItem(ItemType.DoorFrame1, 1000, true);						
			LootTheItem(ItemType.DoorFrame2, 1000, true);
			LootTheItem(ItemType.DoorFrame3, 1000, true);												
			LootTheItem(ItemType.Armchair1, 1000, true);						
			LootTheItem(ItemType.Armchair2, 1000, true);
			LootTheItem(ItemType.Armchair3, 1000, true);												
			LootTheItem(ItemType.Sofa1, 1000, true);						
			LootTheItem(ItemType.Sofa2, 1000, true);
			LootTheItem(ItemType.Sofa3, 1000, true);						
			LootTheItem(ItemType.CoffeeTable1, 1000, true);						
			LootTheItem(ItemType.CoffeeTable2, 1000, true);
			LootTheItem(ItemType.CoffeeTable3, 1000, true);												
			LootTheItem(ItemType.Nightstand1, 1000, true);						
			LootTheItem(ItemType.Nightstand2, 1000, true);
			LootTheItem(ItemType.Nightstand3, 1000, true);												
			LootTheItem(ItemType.ExtendedCurtains1, 1000, true);						
			LootTheItem(ItemType.ExtendedCurtains2, 1000, true);
			LootTheItem(ItemType.ExtendedCurtains3, 1000, true);												
			LootTheItem(ItemType.ClosedCurtains1, 1000, true);						
			LootTheItem(ItemType.ClosedCurtains2, 1000, true);
			LootTheItem(ItemType.ClosedCurtains3, 1000, true);																							
			LootTheItem(ItemType.Carpet11, 1000, true);						
			LootTheItem(ItemType.Carpet12, 1000, true);						
			LootTheItem(ItemType.Carpet13, 1000, true);						
			LootTheItem(ItemType.Carpet21, 1000, true);						
			LootTheItem(ItemType.Carpet22, 1000, true);						
			LootTheItem(ItemType.Carpet23, 1000, true);						
			LootTheItem(ItemType.Cupboard1, 1000, true);						
			LootTheItem(ItemType.Cupboard2, 1000, true);						
			LootTheItem(ItemType.Cupboard3, 1000, true);						
			LootTheItem(ItemType.Stool11, 1000, true);						
			LootTheItem(ItemType.Stool12, 1000, true);						
			LootTheItem(ItemType.Stool13, 1000, true);						
			LootTheItem(ItemType.Flower11, 1000, true);						
			LootTheItem(ItemType.Flower12, 1000, true);						
			LootTheItem(ItemType.Flower13, 1000, true);						
			LootTheItem(ItemType.Flower21, 1000, true);						
			LootTheItem(ItemType.Flower22, 1000, true);						
			LootTheItem(ItemType.Flower23, 1000, true);						
			LootTheItem(ItemType.Vase11, 1000, true);						
			LootTheItem(ItemType.Vase12, 1000, true);						
			LootTheItem(ItemType.Vase13, 1000, true);						
			LootTheItem(ItemType.Vase21, 1000, true);						
			LootTheItem(ItemType.Vase22, 1000, true);						
			LootTheItem(ItemType.Vase23, 1000, true);						
			LootTheItem(ItemType.TableLamp1, 1000, true);						
			LootTheItem(ItemType.TableLamp2, 1000, true);						
			LootTheItem(ItemType.TableLamp3, 1000, true);						
			LootTheItem(ItemType.Mirror1, 1000, true);						
			LootTheItem(ItemType.Mirror2, 1000, true);						
			LootTheItem(ItemType.Mirror3, 1000, true);						
			LootTheItem(ItemType.OldTV1, 1000, true);						
			LootTheItem(ItemType.OldTV2, 1000, true);						
			LootTheItem(ItemType.OldTV3, 1000, true);						
			LootTheItem(ItemType.TV1, 1000, true);						
			LootTheItem(ItemType.TV2, 1000, true);						
			LootTheItem(ItemType.TV3, 1000, true);						
			LootTheItem(ItemType.Picture11, 1000, true);						
			LootTheItem(ItemType.Picture12, 1000, true);						
			LootTheItem(ItemType.Picture13, 1000, true);						
			LootTheItem(ItemType.Picture21, 1000, true);						
			LootTheItem(ItemType.Picture22, 1000, true);						
			LootTheItem(ItemType.Picture23, 1000, true);						
			LootTheItem(ItemType.DoorFrame11, 1000, true);						
			LootTheItem(ItemType.DoorFrame12, 1000, true);						
			LootTheItem(ItemType.DoorFrame13, 1000, true);	

			// Each tool is granted once, only if the backpack does not already hold it.
			if(!InventoryBackpack.Instance.HaveItem(ItemType.Axe))
			    {LootTheItem(ItemType.Axe, 1, true);}
			if(!InventoryBackpack.Instance.HaveItem(ItemType.PickAxe))
			    {LootTheItem(ItemType.PickAxe, 1, true);}
			if(!InventoryBackpack.Instance.HaveItem(ItemType.Knife))
			    {LootTheItem(ItemType.Knife, 1, true);}
			if(!InventoryBackpack.Instance.HaveItem(ItemType.FishingPole))
			    {LootTheItem(ItemType.FishingPole, 1, true);}
            

			// Each tool goes onto the hot panel; if the lookup or AddItem throws, the catch loots
			// one more of that tool and tries once more with no further catch.
			try{InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[ItemType.Axe]);}catch{LootTheItem(ItemType.Axe, 1, true);InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[ItemType.Axe]);}						
			try{InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[ItemType.PickAxe]);}catch{LootTheItem(ItemType.PickAxe, 1, true);InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[ItemType.PickAxe]);}						
			try{InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[ItemType.Knife]);}catch{LootTheItem(ItemType.Knife, 1, true);InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[ItemType.Knife]); }						
			try{InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[ItemType.FishingPole]);}catch{LootTheItem(ItemType.FishingPole, 1, true);InventoryHotPanel.Instance.AddItem(InventoryBackpack.Instance.itemsDictionary[ItemType.FishingPole]);}
			
		}
		
		// Runs on every start, new or loaded, so the axe is always the first weapon selected.
		Equip(ItemType.Axe);

		// A new game is saved right away so the starter stock survives a restart; LoadMission only
		// sets the "tutor_" flag.
		if(isNewGame)
		{
			saver.SaveAll();
			LoadMission();	
		} 
		

		// r2 becomes true only when ads are enabled and the "reward2" rate is above zero;
		// otherwise freeRestart is shown instead.
		bool r2 = false;

		if(TDewA51753661EV7805CtFWqdIaCRhGW.IsAdsEnabled())
			if(TDewA51753661EV7805CtFWqdIaCRhGW.GetRate("reward2") > 0)
				r2 = true;

		reward2.SetActive(r2);
		freeRestart.SetActive(!r2);

		Analytics.Instance.currentMenu = Menu.GameWindow;

		// Both handlers are attached through the type names and removed in OnDestroy; the pairs
		// must match, or the events keep calling a destroyed controller after the scene changes.
		WljwFRGz180fzN3804EGzMfN6712XSOLId.OnAddMoney += GiveMeTheMoney;

		jcQ2771pVjz3799WPwLvKN678nJgJtnWMwo.Interstitial.OnImpression += OnAdsStartShow;
	}

	/// <summary>
	/// val is ignored: each call flips isCheatItem and adds 10 wood, stone and leaf visibly, so the
	/// threshold checks in LootTheItem run.
	/// </summary>
	void GiveMeTheMoney(int val) {
		isCheatItem = !isCheatItem;
		LootTheItem(ItemType.Wood, 10, false);
		LootTheItem(ItemType.Stone, 10, false);
		LootTheItem(ItemType.Leaf, 10, false);
	}

	/// <summary>
	/// Reports the impression together with the current menu, which Start sets to GameWindow.
	/// </summary>
	private void OnAdsStartShow() {
		Analytics.Instance.events.Impression(Analytics.Instance.currentMenu);
	}

	private void OnDestroy() {
		WljwFRGz180fzN3804EGzMfN6712XSOLId.OnAddMoney -= GiveMeTheMoney;
		jcQ2771pVjz3799WPwLvKN678nJgJtnWMwo.Interstitial.OnImpression -= OnAdsStartShow;
	}

	public void ShowJumpButton(bool value) {
		// The player object must carry a SwimmingController, which owns the jump button.
		playerController.GetComponent<SwimmingController>().JumpButton.SetActive(value);
	}
	
	void FixedUpdate()
	{
		// Stats advance at the physics rate; while SetPause holds timeScale at 0, FixedUpdate does
		// not run, so stats stay frozen.
		playerData.UpdateStats();
	}
	
	public void PrepareToMenu()
	{
		// The scene load is passed as the callback, so it runs only once DeleteAll has finished
		// and the saved game is wiped before the menu opens.
		saver.DeleteAll(ToMenu);
	}
	
	void ToMenu()
	{
		SceneManager.LoadScene ("menu");
	}
	
	public void PrepareToReplay()
	{
		// Same order as PrepareToMenu: saved data is deleted first, then the "game" scene is
		// reloaded through the callback.
		saver.DeleteAll(Replay);
	}
	
	void Replay()
	{
		SceneManager.LoadScene ("game");
	}
	
	public void GimmeMoney(int money)
	{
		// A negative value lowers scores; the market, if one is in the scene, refreshes its items
		// so it shows the new total.
		playerData.scores += money;
		
		MarketContainer mc = FindObjectOfType<MarketContainer>();
		
		if(mc)
			mc.UpdateItems();
	}
	
	public void ShowDelta(float val)
	{
		// Turning the object off and then on restarts anything it runs on enable, even when it was
		// already visible.
		if(deltaText)
			deltaText.SetActive(false);
		
		if(deltaText)
			deltaText.SetActive(true);
		
		// Builds the sign by hand: 5 gives "+5" and -2.5 gives "-2.5".
		if(val>=0)
			deltaText.GetComponent<Text>().text = "+" + val;
		else
			deltaText.GetComponent<Text>().text = "-" + (-val);
	}
	
	public void CloseMarketWindow()
	{
		marketwindow.SetActive (false);
		ShowJOY();
		windowPlaying.SetActive(true);
		
		// SetPause(false) also calls ShowJOY, so the joystick is shown twice on this path with the
		// same result.
		SetPause(false);
	}
	
	public void ResetResources()
	{
		ResourceObject[] resources = FindObjectsOfType<ResourceObject>();
		
		foreach(ResourceObject ro in resources)
		{
			// Every ResourceObject that FindObjectsOfType returns in the scene is set to 1 before
			// the restart panel closes and play resumes.
			ro.Set(1);
		}
		
		restartWorld.SetActive(false);
		ScreenGameGUI.SetActive(true);
		
		SetPause(false);
		
	}

	public void Debug_Print(string text)
	{
		print(text);
	}

	public void Debug_LevelUp()
	{
		// Adds exactly the XP still missing for the next level: with 80 of 100 it adds 20.
		playerData.PlayerXPAdd(playerData.playerXPtogetLVL - playerData.playerXP);
	}
	
	void Update()
	{
		
	}

	public void BtnRoughSleep() {
		// The cooldown calls OnRoughWakeUp after 3 seconds, while the coroutine spends 0.3 units
		// of day time over the same span.
		cooldown.StartCooldown(OnRoughWakeUp, 3f, true);
		StartCoroutine(FastTimeSpend(3f, 0.3f));
	}

	private IEnumerator FastTimeSpend(float seconds, float timeSpend) {
		// The time is added in 20 equal steps: 3 seconds and 0.3 give 0.015 time every 0.15
		// seconds, each step updated at once through UpdateTime.
		for(int i = 0; i < 20; i++) {
			daynight.AddTime(timeSpend / 20f);
			daynight.UpdateTime();
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(seconds/20f));
		}
	}

	


	public void OnRoughWakeUp() {
		// Max energy is set to half its ceiling first (100 gives 50), then energy is asked to
		// refill to energyMax.
		Instance.playerData.ChangeMaxEnergy(Instance.playerData.maxEnergyMax * 0.5f);
		Instance.playerData.ChangeEnergy(Instance.playerData.energyMax);
		roughSleep.SetActive(false);
	}
		
	public IEnumerator offsave(){
		
		// Only waits four scaled seconds; WaitForSeconds stalls while timeScale is 0.
		yield return new WaitForSeconds(4f);
	}
	
	public void RecurrectPlayer()
	{
		// Every stat goes back to its maximum, and lastHealth matches healthCurrent so the red
		// effect and health tracking restart from full.
		playerData.healthCurrent = playerData.healthMax;
		playerData.lastHealth = playerData.healthMax;
		playerData.maxEnergyCurrent = playerData.maxEnergyMax;
		playerData.energyCurrent = playerData.energyMax;
		playerData.waterCurrent = playerData.waterMax;
		playerData.oxygenCurrent = playerData.oxygenMax;
		playerData.fulnessCurrent = playerData.fulnessMax;
		
		playerData.redEffectAnimator.SetFloat("Health", playerData.healthCurrent);	
		
		ShowJOY();
		
		
		// Time is resumed directly rather than through SetPause, so gameState, music and step
		// volume stay as they were.
		Time.timeScale = 1.0f;
		
		playerController.isActive = true;
				
		
		ScreenLose.SetActive(false);
		Debug.Log("RELOAD");
	}
	
	public void RestartWithAds()
	{
		// Only sets the flag; the next Start deletes it.
		PlayerPrefs.SetInt("ADSonStart", 1);
	}
	
	
	// crafting complete
	
	public void CraftItem(CraftingRecipe craftingRecipe)
	{
		// The result is added first; the ingredients are consumed only when that loot succeeded,
		// which canloot reports.
		Analytics.Instance.events.SurvivalCraft((int)craftingRecipe.result);

		LootTheItem(craftingRecipe.result, craftingRecipe.resultCount);
		
		if(canloot)
		{
		
			// Ingredients are copied into Loot entries with minCount equal to maxCount, so for
			// building recipes ModifyLoot can change the amounts without touching the recipe
			// itself.
			List<Loot> list = new List<Loot>();
			for(int i = 0; i < craftingRecipe.ingredients.Length; i++) {
					Loot loot = new Loot();
					loot.item = craftingRecipe.ingredients[i].type;
					loot.minCount = craftingRecipe.ingredients[i].count;
					loot.maxCount = loot.minCount;
					list.Add(loot);
				}

			if(craftingRecipe.recList==RecipeList.Buildings)
				SkillController.Instance.ModifyLoot(list, Skills.Building, false); 
			
			foreach(Loot loot in list)
				ConsumeItem(loot.item, loot.minCount);
		}
		
	}
	
	
	public void UseItem(int type)
	{
		// Int overload so UI events can pass an ItemType as a number.
		CreateItem((ItemType) type);
	}

	GameObject CreateObject(ItemType it, GameObject go, Quaternion q, Vector3 voffset, Vector3 position, bool isBuild = false, int type = -1)
	{
		// With a prefab, the copy is built and Creator updates it for the item's build mode, then
		// it is parked at y -1000 until Creator places it.
		if(go != null)
		{
			isBuild = true;
			go = Instantiate(go,
											 position + playerController.transform.forward,
											 go.transform.rotation);
			creator.UpdateObj2(go, ItemsSetup.Instance.itemsDictionary[it].buildMode);
		} else {isBuild = false;}

		go.transform.rotation = q;
		if(isBuild)
		{
			go.transform.position = new Vector3(0, -1000, 0);
			// Any type of 0 or more opens Creator's confirm and cancel buttons and both sliders
			// for this object and item type.
			if(type >= 0)
			{
				creator.obj = go;
				creator.btnCreator.SetActive(true);
				creator.btnCreatorCancel.SetActive(true);
				creator.horizontalSlider.SetActive(true);
				creator.verticalSlider.SetActive(true);
				creator.objtype = it;
			}
		} else 
		{
			// The non-build path spends one unit of the item instead of opening placement.
			ConsumeItem(it);
		}
		CloseInventory();
		return go;
	}

	public void CreateItem(ItemType type)
	{
		RaycastHit hit;
		ItemStats stats = ItemsSetup.Instance.GetStats(type);



		// Placement needs ground under the player: without a downward hit nothing is created and
		// no item is spent.
		if(Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
		{
			CreateObject(stats.type, stats.prefab, stats.prefab.transform.rotation, new Vector3(0, 0, 0), hit.point, true, 1);
		}

	}
	
	
	public void AddResources()
	{
	}
	
	
	// LOOT ITEM
	
	public void ProcessLoot(Collider other, bool isEnter)
	{
		bool flag = true;
		
		{
			// The button shows on every enter and hides on any exit, even while other colliders
			// are still in lootsInRange.
			btnLoot.SetActive(isEnter && flag ? true : false);
			
			
			if(isEnter)
			{
				if(!lootsInRange.Contains(other))
				{
					lootsInRange.Add(other);
				}
			} else 
			{
				if(lootsInRange.Contains(other))
				{
					lootsInRange.Remove(other);
				}
			}
		}
	}
	
	
	public void WantToLootTheItem()
	{
		// The cooldown controller calls LootTheItem() once pickCooldown has run out.
		cooldown.StartCooldown(LootTheItem, pickCooldown, true);
	}
	
	public void LootTheItem()
	{
		// Null entries left by destroyed colliders are ignored; with no live entry the button
		// hides and the list is cleared.
		if(lootsInRange.Count(l=>l!=null) > 0)
		{
			
			LootItem li = null;
			Collider other = lootsInRange.FirstOrDefault(l => l!=null);
			
			li = other.GetComponent<LootItem>();
			
			
			if(li!=null)
			{
				
				GimmeMoney(li.money);
				// Money and XP are zeroed after being granted, so looting the same object again
				// gives neither a second time.
				li.money = 0;
				playerData.PlayerXPAdd(li.xp);
				li.xp=0;
				if(li.addSkill)SkillController.Instance.AddStep(Skills.Squirrel, 1);
				
			// A chest pauses the game and opens the box panel, copying the chest's loot into
			// BoxPack instead of the backpack.
			if(other.GetComponent<Chest>() != null)
			{
					SetPause(true);
					boxPanel.SetActive(true);
					playingPanel.SetActive(false);
					Loot2backpack(other.GetComponent<Chest>());
				
					btnLoot.SetActive(false);
				
			} else 
			{
					playingPanel.SetActive(true);
					
					// skillModified makes the skill adjustment apply only once per LootItem, even
					// across repeated attempts after a full inventory.
					if(!li.skillModified)
					{
						SkillController.Instance.ModifyLoot(li.loot, li.skill, true);
						li.skillModified = true;
					}

					bool hasSpace = true;
					int i = 0;

					

					// count is fixed before the loop, and i moves on only past entries that do not
					// fit, so after TakeItem(i) the next pass reads index i again: with two
					// entries that both fit, both passes read li.loot[0].
					for(int count = li.loot.Count, j = 0; j < count; j++) 
					{
						Loot loot = li.loot[i];

						// An entry is skipped only when space is short and the item is not held
						// yet; an item already held is always taken because LootTheItem adds it to
						// the stack.
						if(inventoryBackpack.FreeSpaceForItem(loot.item) < loot.minCount && !inventoryBackpack.HaveItem(loot.item))
						{	
							hasSpace = false;
							i++;
						} else
						{
							LootTheItem(loot.item, loot.minCount);
							li.TakeItem(i);
							Analytics.Instance.events.SurvivalFindItem((int)loot.item);
						}
					}

					// If any entry was skipped, the button stays and the object remains in range
					// for another try.
					if(hasSpace)
					{
						btnLoot.SetActive(false);
					}else
					{
						print("Inventory is full");
						LootJournal.Instance.AddText("Inventory is full");
					}
				}
				
			}
			
			// canloot holds the result of the last LootTheItem call made above; a collider without
			// a LootItem makes no such call, so it is dropped whatever canloot holds.
			if(canloot || li == null)
			{
				if(li == null && lootsInRange.Contains(other))
				{
					lootsInRange.Remove(other);
				}
				if(lootsInRange.Count <= 0)
				{
					btnLoot.SetActive(false);
				}
			}
			
		}else {
				btnLoot.SetActive(false);
				lootsInRange.Clear();
		}
		
	}

	public void LootTheItem(int type)
	{
		// Adds one unit, and only when the backpack reports free space for that type.
		if(InventoryBackpack.Instance.FreeSpaceForItem((ItemType)type) > 0){
			LootTheItem((ItemType)type);
		}
	}
	
	public void LootTheItem(ItemType type, int count = 1, bool hidden = false)
	{
		// Zero or negative counts return at once and leave canloot unchanged.
		if (count <= 0) return;

		inventoryBackpack.gridLayoutGroup.enabled = true;
		int allcount = count;

		// An item already held is accepted whatever the free space, and allcount is the new total:
		// 7 held plus 3 gives 10 for the hot panel.
		if (inventoryBackpack.HaveItem(type))
		{
			allcount = inventoryBackpack.GetItemCount(type) + count;
			canloot = true;
		}
		else
			if (InventoryBackpack.Instance.FreeSpaceForItem(type) >= count)
			{
				canloot = true;
			}
			else
			{
				print("Inventory is full");
				lootJournal.AddText("My inventory is full");
				canloot = false;
				allcount = 0;
			}
		if (canloot)
		{
			// The backpack gets the added amount while the hot panel gets the total, as the two
			// calls expect.
			inventoryBackpack.UpdateItemCount(type, count);
			InventoryHotPanel.Instance.UpdateItemCount(type, allcount);

			if(RecipeDetails.Instance)
				RecipeDetails.Instance.UpdateCount();

			if(RecipesWindow.Instance)
				RecipesWindow.Instance.UpdateAvailability();

			// Thresholds are checked only for visible loot, and at most one per call: with
			// topsWoods {10, 20}, 9 held and 15 added, 10 is removed and 20 waits for the next
			// visible wood loot.
			if (!hidden) {
				lootJournal.AddText(ItemsSetup.Instance.GetName(type) 
				+ " +" + count, ItemsSetup.Instance.GetItemSprite(type));
				int cnt = inventoryBackpack.GetItemCount(type);
				int val = int.MinValue;

				switch(type) {
					case ItemType.Wood:
						val = topsWoods.Count <= 0 ? int.MinValue : topsWoods.First();
						if(val != int.MinValue && val <= cnt) {
							lootJournal.AddText("New item available!");
							topsWoods.Remove(val);
						}
					break;
					case ItemType.Stone:
						val = topsStones.Count <= 0 ? int.MinValue : topsStones.First();
						if(val != int.MinValue && val <= cnt) {
							lootJournal.AddText("New item available!");
							topsStones.Remove(val);
						}
					break;
					case ItemType.Leaf:
						val = topsLeafs.Count <= 0 ? int.MinValue : topsLeafs.First();
						if(val != int.MinValue && val <= cnt) {
							lootJournal.AddText("New item available!");
							topsLeafs.Remove(val);
						}
					break;
				}
			}
		}
	}
	
	
	public void Loot2backpack(Chest item){
		
		// BoxPack keeps the chest as its source and takes its capacity before the backpack items
		// are gathered into the box view.
		BoxPack.Instance.loot = item;
		
		BoxPack.Instance.maxSize = item.maxCapacitySize;
		
		InventoryBackpackBox.Instance.GatherAllitem();
		
		ItemType[] items = new ItemType[item.loot.Count];
		int[] counts = new int[item.loot.Count];
		
		// Only minCount is copied for each entry; maxCount is not read here.
		for(int i = 0; i < item.loot.Count; i++) {
			items[i] = item.loot[i].item;
			counts[i] = item.loot[i].minCount;
		}

		Loot2backpack(items, counts);
	}
	
	
	
	public void Loot2backpack(ItemType[] type, int[] count){
		// The grid layout is enabled before the counts change so the box slots get laid out.
		BoxPack.Instance.gridLayoutGroup.enabled = true;
		
		BoxPack.Instance.UpdateItemCount(type, count);
	}
	
	public void poot2backpack(){
		List<ItemType> lit = new List<ItemType>();
		List<int> lcnt = new List<int>();
		
		// Box contents are collected over every ItemType value and written back into the chest
		// before anything is cleared.
		foreach(ItemType it in Enum.GetValues(typeof(ItemType)))
		{
			if(BoxPack.Instance.HaveItem(it))
			{
				lit.Add(it);
				lcnt.Add(BoxPack.Instance.GetItemCount(it));
			}
		}
		poot2backpack(lit, lcnt);
		
		// The box and box-side backpack are then cleared only for types listed in itemsDictionary.
		foreach(ItemType it in ItemsSetup.Instance.itemsDictionary.Keys)
		{
			if(BoxPack.Instance.HaveItem(it))
				BoxPack.Instance.RemoveItem(it, BoxPack.Instance.GetItemCount(it));
		}
		
		foreach(ItemType it in ItemsSetup.Instance.itemsDictionary.Keys)
		{
			if(InventoryBackpackBox.Instance.HaveItem(it))
				InventoryBackpackBox.Instance.RemoveItem(it, InventoryBackpackBox.Instance.GetItemCount(it));
		}
	}
	
	public void poot2backpack(List<ItemType> type, List<int> count){
		
		// Replaces the chest's loot with one entry per type, minCount equal to maxCount; the lists
		// must be the same length, and an empty result calls SelfDistruction on the chest.
		BoxPack.Instance.loot.loot = new List<Loot>();
		
		for(int i = 0; i < type.Count; i++) {
			BoxPack.Instance.loot.loot.Add(new Loot());
			BoxPack.Instance.loot.loot[i].item = type[i];
			BoxPack.Instance.loot.loot[i].minCount = count[i];
			BoxPack.Instance.loot.loot[i].maxCount = count[i];
		}
		
		if(BoxPack.Instance.loot.loot.Count == 0) BoxPack.Instance.loot.SelfDistruction();
	}
	
	// LOOT ITEM
	
	public void UpdateItems()
	{
		
	}
	
	// USE ITEM
	
	public void ConsumeItem(int type)
	{
		ConsumeItem((ItemType) type);
	}

	public void ConsumeItem(ItemType type, int count) {
		// Removes one unit at a time; a count of 0 or less does nothing.
		for(int i = 0; i < count; i++) {
			ConsumeItem(type);
		}
	}

	public bool ConsumeItem(ItemType type)
	{
		// Returns false and changes nothing when the item is not held.
		if(inventoryBackpack.HaveItem(type) && inventoryBackpack.GetItemCount(type) > 0)
		{
			int count = inventoryBackpack.GetItemCount(type);
			
			// count is the amount left after removal: one equipped axe goes to 0, and the weapon
			// falls back to Fists.
			count--;
			inventoryBackpack.RemoveItem(type, 1);
			InventoryHotPanel.Instance.RemoveItem(type, 1);

			if(RecipeDetails.Instance)
				RecipeDetails.Instance.UpdateCount();

			if(RecipesWindow.Instance)
				RecipesWindow.Instance.UpdateAvailability();
			
			if(count == 0 && weaponController.currentWeaponType == type)
			{
				Equip(ItemType.Fists);
			}

			return true;
		} 
		return false;
		
	}

	public void Equip(ItemType type) {
		weaponController.ChangeWeaponTo(type);
	}
	
	public void Eat(ItemType type) {
		ItemStats stats = ItemsSetup.Instance.GetStats(type);
		
		// Only FoodStats items are eaten, and stats change and the sound plays only when a unit
		// was actually consumed.
		if(stats is FoodStats) {
			FoodStats fStats = (stats as FoodStats);

			if(ConsumeItem(type)) {
				playerData.ChangeStats(fStats);
				
				soundEat.Play();
			}

			
		}
	}
	
	public void UpdateWear(ClothesStats clothes) {
		// Head is the fallback for a slot the switch does not list.
		ArmoryItemSprite details = Head;

		switch(clothes.slot) {
			case Slot.head: 	details = Head; 	break;
			case Slot.body:	 	details = Body; 	break;
			case Slot.hand:		details = Hands; 	break;
			case Slot.lags:		details = Lags; 	break;
			case Slot.steps:	details = Steps; 	break;
			case Slot.bag:		details = Bag; 		break;
		}

		details.sprite = clothes.inventoryItemSprite;

		details.Type = clothes.type;
		details.UpdateSprites();
	}
	
	public void Wear(ItemType type) {
		ItemStats stats = ItemsSetup.Instance.GetStats(type);
		
		if(stats is ClothesStats) {
			ClothesStats cStats = (stats as ClothesStats);

			// An occupied slot can be replaced only for a bag with a larger BagSlotAdd; the old
			// bag is consumed and its bonuses subtracted, and any other occupied slot leaves the
			// call with no effect.
			if(clothController.weared.ContainsKey(cStats.slot)) {
				if(cStats.slot == Slot.bag){
					Cloth oldBag = clothController.weared[Slot.bag];
					if(oldBag.Stats.BagSlotAdd < cStats.BagSlotAdd) {
						ConsumeItem(oldBag.Stats.type);
						clothController.RemoveCloth(cStats);
						playerData.ChangeMaxStats(-oldBag.Stats.AddHealth, -oldBag.Stats.AddEnergy, 
										-oldBag.Stats.AddWarm, -oldBag.Stats.WarmCoaf, 0f, -oldBag.Stats.BagSlotAdd);

						UpdateWear(cStats);
		
					}
				}


			}

			// weared is read again here, so the new item is consumed and worn only if its slot is
			// free by now.
			if(!clothController.weared.ContainsKey(cStats.slot) && ConsumeItem(type)) {
				clothController.WearCloth(cStats);
				UpdateWear(cStats);
				playerData.ChangeMaxStats(cStats.AddHealth, cStats.AddEnergy, cStats.AddWarm, cStats.WarmCoaf, 0f, cStats.BagSlotAdd);
			}
		}
	}

	public void LoadWear(ItemType type) {
		ItemStats stats = ItemsSetup.Instance.GetStats(type);
		
		if(stats is ClothesStats) {
			ClothesStats cStats = (stats as ClothesStats);

			// Restores worn clothing without taking it from the backpack, then refreshes the empty
			// slot buttons.
			if(!clothController.weared.ContainsKey(cStats.slot)) {

				clothController.WearCloth(cStats);
				UpdateWear(cStats);
				playerData.ChangeMaxStats(cStats.AddHealth, cStats.AddEnergy, cStats.AddWarm, cStats.WarmCoaf, 0f, cStats.BagSlotAdd);

				inventoryBackpack.UpdateEmptyButtons();
			}
		}
	}
	
	// USE ITEM
	
	public void SwitchIntro(bool on)
	{
		// on pauses, shows the game GUI and hides the intro; off makes the joystick's first child
		// image fully transparent.
		SetPause (on);
		ScreenGameGUI.SetActive(on);
		intro.SetActive(!on);
		
		Color c = Color.white;
		
		if(!on)
			c.a = 0;
		
		joy.transform.GetChild(0).GetComponent<Image>().color = c;
	}
	
	public void CloseInventory()
	{
		// Each open panel closes separately and unpauses the game, so with both open
		// SetPause(false) runs twice.
		if(inventoryPanel.activeSelf)
		{
			playingPanel.SetActive(true);
			inventoryPanel.SetActive(false);
			SetPause(false);
			
		} 
		
		if(boxPanel.activeSelf)
		{
			playingPanel.SetActive(true);
			boxPanel.SetActive(false);
			SetPause(false);
		}
		
	}
	
	public void OpenTutor()
	{
		// The "tutor" key makes the tutorial appear only on the first call ever; later calls just
		// unpause.
		tutorOpened = PlayerPrefs.HasKey("tutor");
		
		if(tutorOpened){
			SetPause(false);
		}else
		{
			tutor.SetActive(true);
			SetPause(true);
			tutorOpened = true;
			PlayerPrefs.SetString("tutor", "true");
		}
	}
	
	public void HideJOY()
	{
		joy.GetComponent<Canvas>().enabled = false;
		joystickImage.enabled = false;
	}
	
	public void ShowJOY()
	{
		joy.GetComponent<Canvas>().enabled = true;
		joystickImage.enabled = true;
	}
	
	public void LoadMission(){
		PlayerPrefs.SetInt("tutor_", 1);
	}

	public void LoadMenu()
	{
		// Saves money, increments the exit counter and restores time scale; LoadScene finishes on
		// the next frame, so the last line still runs.
		PlayerPrefs.SetInt ("money", playerController.money);
		PlayerPrefs.SetInt("ADS_EXITTOMENU", PlayerPrefs.GetInt("ADS_EXITTOMENU", 0) + 1);		
		SceneManager.LoadScene("menu");
		Time.timeScale = 1.0f;
	}
	
	public void SetPause(bool on)
	{
		if (on)
		{
			Time.timeScale = 0.0f;
			playerData.gameState = GameState.Pause;
			HideJOY();
			soundMenu.Play();
			soundMain.Pause();
			// Step volume is scaled by 0.1 and then by 10, so calls must alternate: 0.5 goes to
			// 0.05 and back, while two pauses in a row leave 0.005 after one resume.
			soundStep.volume *= 0.1f;
		} else
		{
			Time.timeScale = 1.0f;
			playerData.gameState = GameState.Play;
			ShowJOY();
			soundMenu.Pause();
			soundMain.Play();
			soundStep.volume *= 10;
		}
	}
	
	public void DeleteFileAt(string filename) {
		// All file helpers resolve names under Application.persistentDataPath.
		File.Delete(Application.persistentDataPath + "/" + filename);
	}
	
	public Texture2D LoadTextureFromFile(string filename){
			
		Texture2D tex = new Texture2D(1,1);  //texture size will get overridden by loadImage anyway
		// A missing file destroys the 1x1 placeholder and returns null; otherwise LoadImage
		// replaces its size and pixels with the file's image.
		if(File.Exists(Application.persistentDataPath + "/" + filename))
		{

			byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + filename);
			
			tex.LoadImage(bytes);
			
		}else
		{
			Destroy(tex);
			tex = null;
		}
		return tex;
	}
	
	public void SaveTextureToFile(Texture2D texture, string filename){
		
		// Writes the texture as PNG bytes and overwrites any file of the same name.
		File.WriteAllBytes(Application.persistentDataPath + "/" + filename, texture.EncodeToPNG());

	}
	
	public static Transform FindTransform(Transform parent, string name)
	{
		// Depth-first search that checks the parent first and then children in order, returning
		// the first match or null if none is found.
		if (parent.name == name) return parent;

		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = FindTransform(parent.GetChild(i), name);
			if (child) return child;
		}

		return null;
	}
}
