/*
 * Saves and restores one game session through PlayerPrefs keys, plus one fog-of-war texture file
 * handled by the game controller. SaveAll writes player stats, position, weapons, bots, clothes,
 * skills, missions, inventory, worn slots, map points and the fog mask, each under a fixed key.
 * LoadAll reads the same keys back with defaults and rebuilds scene objects such as bots. Start
 * must have run first, since both methods rely on the controller references it caches. Update
 * drives the periodic autosave while isSaving is set, and runs the delayed replay callback that
 * DeleteAll arms after wiping the stored data.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameSaver : MonoBehaviour
{
	GameController gm;
	PlayerData pd;
	WeaponController weaponController;
	ClothController clothController;
	SkillController skillController;
	/// <summary>
	/// Autosave runs only while this is true; the timer does not advance otherwise.
	/// </summary>
	public bool isSaving;
	float timer;
	/// <summary>
	/// Autosave interval in seconds of scaled game time; with 180, a save fires every three minutes
	/// of play.
	/// </summary>
	public float saveEvery = 180;
	/// <summary>
	/// Callback stored by DeleteAll and invoked from Update once the replay delay has passed.
	/// </summary>
	UnityEngine.Events.UnityAction replayAction;
	/// <summary>
	/// Bots spawned by LoadAll; SaveAll writes one position and type per entry, so a bot not in
	/// this list is not saved.
	/// </summary>
	public List<BotController> botList = new List<BotController> ();
	public StatBar savingBar;
	
	/// <summary>
	/// Countdown for the replay callback: a negative value means idle, and DeleteAll sets it to 0
	/// to start counting.
	/// </summary>
	float timeBeforeReplay = -1;
	
	/// <summary>
	/// Rebuilds the session from PlayerPrefs, falling back to starting values for any missing key.
	/// Order matters in places: worn clothing and armor are applied before health is rescaled from
	/// its stored percentage, and the four starting tools are granted before the hot panel looks
	/// them up.
	/// </summary>
	public void LoadAll ()
	{
		print ("LOAD ALL");
		// PLAYER DATA
		pd.playerXP = PlayerPrefs.GetInt ("playerXP", 0);
		pd.playerLVL = PlayerPrefs.GetInt ("playerLVL", 1);
		// XP thresholds are derived from the level, not stored. At level 4 the next threshold is
		// (int)(4·√4)·15 = 8·15 = 120, and the previous one is (int)(3·√3)·15 = 5·15 = 75, because
		// the cast truncates 5.196 before the multiplication.
		pd.playerXPtogetLVL = (int)(pd.playerLVL * Mathf.Sqrt (pd.playerLVL)) * 15;
		pd.playerXPtogetLVLprev = (int)((pd.playerLVL - 1) * Mathf.Sqrt (pd.playerLVL - 1)) * 15;
		pd.PlayerXPAdd (0);
		pd.scores = PlayerPrefs.GetInt ("scores", 0);
		
		// DAY TIME 
		float t = PlayerPrefs.HasKey ("daytime") ? PlayerPrefs.GetFloat ("daytime", 1f) : GameObject.Find ("DayNightSurvival").GetComponent<DayNightSurvival> ().offsetDayInGrad;
		// A fresh game starts on day 1, with the time of day taken from the DayNightSurvival start
		// offset; UpdateTime then applies both values.
		GameController.Instance.daynight.currentDay = PlayerPrefs.HasKey ("Day") ? PlayerPrefs.GetInt ("Day") : 1;
		GameController.Instance.daynight.stime = t;
		GameController.Instance.daynight.UpdateTime ();
		
		// INVENTORY
		
		InventoryBackpack.Instance.maxSize = PlayerPrefs.GetInt ("InventoryMaxSize", InventoryBackpack.Instance.maxSize);
		// Each item type is passed to LootTheItem with its stored count, hidden, so types without
		// a key are still passed with a count of 0.
		foreach (ItemType it in Enum.GetValues(typeof(ItemType))) {
			LoadItem (it, true);
		}
		
		// WEAPON
		for (int c=0; c<weaponController.weapons.Length; c++) {
			// Weapons are keyed by array position, so reordering the weapons array shifts saved
			// durability onto other weapons; a missing key means full durability.
			weaponController.weapons [c].durability = PlayerPrefs.GetFloat ("WeaponDurability" + c, weaponController.weapons [c].durabilityMax);
			weaponController.weapons [c].isEnchanted = PlayerPrefs.GetInt ("WeaponEnchanted" + c, 0) == 1 ? true : false;
		}
		
		// CLOTH
		int i = 0;
		// Cloth keys are positions in the dictionary's enumeration, so they match SaveAll only
		// while both loops enumerate the clothes in the same order.
		foreach (Cloth cl in clothController.clothes.Values) {
			cl.Durability = PlayerPrefs.GetFloat ("ClothDurability" + i, cl.Stats.DurabilityMax);
			i++;
		}
		
		// BOT JIHANIK
		int count = PlayerPrefs.GetInt ("BotCount", 0);
		botList = new List<BotController> ();
		for (int c = 0; c < count; c++) {
			
			ItemType it = (ItemType)PlayerPrefs.GetInt ("Bot" + c + "t", 0);
			
				
			// Each bot's position was saved as truncated integers joined by '/', for example
			// "12/3/-40". The default "0/0/0" puts a bot with no position key at the origin.
			// Spawned bots get a random yaw rather than a saved one.
			string[] s = PlayerPrefs.GetString ("Bot" + c, "0/0/0").Split ('/');
			Vector3 v = new Vector3 (int.Parse (s [0]), int.Parse (s [1]), int.Parse (s [2]));
			GameObject go; 
		
			go = Instantiate (ItemsSetup.Instance.GetStats (it).prefab, v, Quaternion.identity);
					
			go.transform.localRotation = Quaternion.Euler (0, UnityEngine.Random.Range (0, 359), 0);
			
			go.GetComponent<BotController> ().botType = it;
		
			// SKIN BOT
			if ((int)ItemType.Girl1 <= (int)it && (int)it <= (int)ItemType.Runner1) {
				var sk = go.GetComponentInChildren<RandomMaterial> ();
				sk.target.material = sk.mats [(int)it - (int)ItemType.Girl1];
				
			}
		
			
			
			botList.Add (go.GetComponent<BotController> ());
		}
		// SKIN PLAYER
		
		ItemType skin = (ItemType)PlayerPrefs.GetInt ("currentSkin", (int)ItemType.Biker2);
		var skinPrefab = ItemsSetup.Instance.GetStats (skin).prefab;
		var sk2 = skinPrefab.GetComponentInChildren<RandomMaterial> ();
		// The player's hands take their material from the chosen skin prefab, using the same
		// offset from Girl1; the default skin is Biker2.
		var mat = sk2.mats [(int)skin - (int)ItemType.Girl1];
		foreach (var item in GameController.Instance.hands) {
			item.material = mat;
		}
		
		
		// OTHER
		GameController.Instance.totalCount = PlayerPrefs.GetFloat ("totalCount", 0);
		// SKILLS
		foreach (var item in skillController.skills) {
			item.level = PlayerPrefs.GetInt ("skill" + item.skillType + "Level", 0);
			item.steps = PlayerPrefs.GetInt ("skill" + item.skillType + "Step", 0);
		}
		skillController.availibleSkills = PlayerPrefs.GetInt ("AvailibleSkills", 0);
		skillController.healthCounter = PlayerPrefs.GetFloat ("skillHealthCounter", 0);
		skillController.energyCounter = PlayerPrefs.GetFloat ("skillEnergyCounter", 0);
		skillController.starveCounter = PlayerPrefs.GetFloat ("skillStarveCounter", 0);
		
		// MISSIONS
		var missionControl = GameController.Instance.missionController;
		missionControl.currentMission = PlayerPrefs.GetInt ("CurrentMission");
		for (int m = 0; m < missionControl.missions.Count; m++) {
			var mis = missionControl.missions [m];
			for (int s = 0; s < mis.subMissions.Count; s++) {
				mis.subMissions [s].doneChecks = PlayerPrefs.GetInt ("Mission" + m + "_sm" + s);
				// A submission counts toward doneSubmissions only when its restored checks equal
				// the needed count exactly.
				if (mis.subMissions [s].doneChecks == mis.subMissions [s].needChecks) {
					mis.doneSubmissions++;
				}
			}
		}

		pd.lastHealth = pd.healthCurrent; 
		pd.maxEnergyCurrent = PlayerPrefs.GetInt ("MaxEnergy", 100);
		pd.energyCurrent = PlayerPrefs.GetInt ("Energy", 100);
		pd.fulnessCurrent = PlayerPrefs.GetInt ("Fullnes", 100);
		pd.warm2Current = PlayerPrefs.GetInt ("Warm2", 0);
		
		// PRESONAL POS
		if (PlayerPrefs.HasKey ("PPX") && PlayerPrefs.HasKey ("PPY") && PlayerPrefs.HasKey ("PPZ") && PlayerPrefs.HasKey ("PRX") && PlayerPrefs.HasKey ("PRY") && PlayerPrefs.HasKey ("PRZ")) {
			// Position is restored only when all six keys exist. Values were truncated to integers
			// on save, so a saved x of 12.7 comes back as 12. The height gains 0.3 here and
			// another 1 when applied, placing the player 1.3 units above the stored point.
			Vector3 ppos = new Vector3 (PlayerPrefs.GetInt ("PPX"), PlayerPrefs.GetInt ("PPY") + 0.3f, PlayerPrefs.GetInt ("PPZ"));
			Vector3 prot = new Vector3 (PlayerPrefs.GetInt ("PRX"), PlayerPrefs.GetInt ("PRY"), PlayerPrefs.GetInt ("PRZ"));
			
			GameObject.Find ("FPSController").transform.position = ppos + new Vector3 (0, 1f, 0);
			GameObject.Find ("FPSController").transform.rotation = Quaternion.Euler (prot);
		}
		
		
		
		// For every slot that has a key, the stored item type name is resolved back to a type and
		// worn through LoadWear.
		foreach (Slot slot in Enum.GetValues(typeof(Slot))) {
			if (PlayerPrefs.HasKey (slot.ToString ())) {
				gm.LoadWear (ItemsSetup.Instance.GetType (PlayerPrefs.GetString (slot.ToString ())));
			}
		}
		

		clothController.UpdateArmor ();
		
		// Health is stored as a whole percentage and rescaled with healthMax as it stands after
		// wear and armor are applied: a stored 50 with a healthMax of 150 gives 0.5·150 = 75.
		float f = PlayerPrefs.GetInt ("Health", 100) * 0.01f;
		f *= pd.healthMax;
		pd.healthCurrent = f;
		
		// This second read sets the final backpack size; when no key exists, it falls back to 120
		// rather than to the size set by the earlier read.
		InventoryBackpack.Instance.maxSize = PlayerPrefs.GetInt ("InventoryMaxSize", 120);
		
		
		foreach (var fp in FindObjectsOfType<FlyingStarPoint>()) {
			// Each star point's map type is keyed by its ident; a point keeps its current type
			// when nothing is stored.
			fp.mapaPoint.ChangeTo ((MapPointHolder.MapPointType)PlayerPrefs.GetInt ("StarPoint" + fp.ident, (int)fp.mapaPoint.type));
			fp.UpdateState ();
		}
		FindObjectOfType<FogOfWar> ().LoadMask (gm.LoadTextureFromFile ("fogOfWar"));
		
		if (!InventoryBackpack.Instance.HaveItem (ItemType.Axe))
			GameController.Instance.LootTheItem (ItemType.Axe, 1, true);
		
		if (!InventoryBackpack.Instance.HaveItem (ItemType.PickAxe))
			GameController.Instance.LootTheItem (ItemType.PickAxe, 1, true);
		
		if (!InventoryBackpack.Instance.HaveItem (ItemType.Knife))
			GameController.Instance.LootTheItem (ItemType.Knife, 1, true);
		
		if (!InventoryBackpack.Instance.HaveItem (ItemType.FishingPole))
			GameController.Instance.LootTheItem (ItemType.FishingPole, 1, true);
		
		
		// These lookups index the backpack dictionary directly, so they depend on all four tools
		// being present, which the checks above grant when missing.
		InventoryHotPanel.Instance.AddItem (InventoryBackpack.Instance.itemsDictionary [ItemType.Axe]);
		InventoryHotPanel.Instance.AddItem (InventoryBackpack.Instance.itemsDictionary [ItemType.PickAxe]);
		InventoryHotPanel.Instance.AddItem (InventoryBackpack.Instance.itemsDictionary [ItemType.Knife]);
		InventoryHotPanel.Instance.AddItem (InventoryBackpack.Instance.itemsDictionary [ItemType.FishingPole]);
	}
	
	
	/// <summary>
	/// The hidden flag is passed to LootTheItem unchanged; a missing key gives a count of 0.
	/// </summary>
	void LoadItem (ItemType it, bool hidden)
	{
		int i = PlayerPrefs.HasKey ("item" + (int)it) ? PlayerPrefs.GetInt ("item" + (int)it, 0) : 0;
		gm.LootTheItem (it, i, hidden);
	}
	
	/// <summary>
	/// Writes the session under the same keys LoadAll reads; Update also calls it every saveEvery
	/// seconds while autosave is on.
	/// </summary>
	public void SaveAll ()
	{
		print ("SAVE ALL");
		// TIME
		Vector3 ppos = GameObject.Find ("FPSController").transform.position;
		Vector3 prot;
		
		prot = GameObject.Find ("FPSController").transform.rotation.eulerAngles;
		
		// The casts truncate toward zero, so a position of -3.8 saves as -3 and a yaw of 359.9
		// degrees saves as 359.
		PlayerPrefs.SetInt ("PPX", (int)ppos.x);
		PlayerPrefs.SetInt ("PPY", (int)ppos.y);
		PlayerPrefs.SetInt ("PPZ", (int)ppos.z);
		PlayerPrefs.SetInt ("PRX", (int)prot.x);
		PlayerPrefs.SetInt ("PRY", (int)prot.y);
		PlayerPrefs.SetInt ("PRZ", (int)prot.z);
		PlayerPrefs.SetInt ("Day", gm.daynight.currentDay);
		PlayerPrefs.SetInt ("scores", pd.scores);
		
		PlayerPrefs.SetInt ("playerXP", pd.playerXP);
		PlayerPrefs.SetInt ("playerLVL", pd.playerLVL);
		
		
		PlayerPrefs.SetFloat ("daytime", GameObject.Find ("DayNightSurvival").GetComponent<DayNightSurvival> ().stime);
		// STATS INTERFACE
		float hpInPercent = pd.healthCurrent * 100;
		hpInPercent /= pd.healthMax;
		
		PlayerPrefs.SetInt ("Health", (int)hpInPercent);
		PlayerPrefs.SetInt ("Energy", (int)pd.energyCurrent);
		PlayerPrefs.SetInt ("MaxEnergy", (int)pd.maxEnergyCurrent);
		PlayerPrefs.SetInt ("Fullnes", (int)pd.fulnessCurrent);
		PlayerPrefs.SetInt ("Warm2", (int)pd.warm2Current);
		
		PlayerPrefs.SetInt ("InventoryMaxSize", InventoryBackpack.Instance.maxSize);
		
		
		for (int i=0; i<weaponController.weapons.Length; i++) {
			PlayerPrefs.SetFloat ("WeaponDurability" + i, weaponController.weapons [i].durability);
			PlayerPrefs.SetInt ("WeaponEnchanted" + i, weaponController.weapons [i].isEnchanted ? 1 : 0);
		}
		
		
		// Destroyed bots are left out, so every counted slot is written.
		botList.RemoveAll (b => b == null);
		PlayerPrefs.SetInt ("BotCount", botList.Count);
		for (int c = 0; c < botList.Count; c++) {
			string s = string.Empty;
		
			if (botList [c] != null) {
				
			
				var tr = botList [c].transform;
			
				// Bot slot c stores its type under "Bot{c}t" and its position as "x/y/z" integers,
				// the format LoadAll splits on '/'.
				s = (int)tr.position.x + "/" + (int)tr.position.y + "/" + (int)tr.position.z;
			
				PlayerPrefs.SetInt ("Bot" + c + "t", (int)botList [c].botType);
				PlayerPrefs.SetString ("Bot" + c, s);
			
			}
		}
		int clothIndex = 0;
		// Cloth durability is written by enumeration position, mirroring the loop in LoadAll.
		foreach (Cloth cl in clothController.clothes.Values) {
			
			PlayerPrefs.SetFloat ("ClothDurability" + clothIndex, cl.Durability);
			clothIndex++;
		}
		
		foreach (var item in skillController.skills) {
			PlayerPrefs.SetInt ("skill" + item.skillType + "Level", item.level);
			PlayerPrefs.SetInt ("skill" + item.skillType + "Step", item.steps);
		}
		
		PlayerPrefs.SetInt ("AvailibleSkills", SkillController.Instance.availibleSkills);
		PlayerPrefs.SetFloat ("skillHealthCounter", skillController.healthCounter);
		PlayerPrefs.SetFloat ("skillEnergyCounter", skillController.energyCounter);
		PlayerPrefs.SetFloat ("skillStarveCounter", skillController.starveCounter);
		
		var missionControl = GameController.Instance.missionController;
		PlayerPrefs.SetInt ("CurrentMission", missionControl.currentMission);
		for (int m = 0; m < missionControl.missions.Count; m++) {
			var mis = missionControl.missions [m];
			for (int s = 0; s < mis.subMissions.Count; s++) {
				PlayerPrefs.SetInt ("Mission" + m + "_sm" + s, mis.subMissions [s].doneChecks);
			}
		}
		
		
		
		// INVENTORY
		
		PlayerPrefs.SetFloat ("totalCount", GameController.Instance.totalCount);

		// Every item type gets a key through SaveItem, including types with none in the backpack.
		foreach (ItemType it in Enum.GetValues(typeof(ItemType))) {
			SaveItem (it);
		}
		
		
		// Worn slots store the item type name. Empty slots have their key deleted, so LoadAll does
		// not re-equip stale clothing.
		foreach (Slot slot in Enum.GetValues(typeof(Slot))) {
			if (clothController.weared.ContainsKey (slot)) {
				PlayerPrefs.SetString (slot.ToString (), clothController.weared [slot].Stats.type.ToString ());			
			} else {
				PlayerPrefs.DeleteKey (slot.ToString ());			
			}
		}
		

		foreach (var fp in GameObject.FindObjectsOfType<FlyingStarPoint>()) {
			PlayerPrefs.SetInt ("StarPoint" + fp.ident, (int)fp.mapaPoint.type);
		}
		// The fog-of-war mask goes to a file rather than to PlayerPrefs; LoadAll reads it back by
		// the same name.
		gm.SaveTextureToFile (FindObjectOfType<FogOfWar> ().mask, "fogOfWar");

		var hotp = InventoryHotPanel.Instance;
		int fastAccessCount = 0;
		// Hot panel entries are saved by enumeration position with their item type, followed by
		// the total count.
		foreach (var item in hotp.itemsDictionary) {
			PlayerPrefs.SetInt ("FastAccess" + fastAccessCount, (int)item.Key);
			fastAccessCount++;			
		}
		
		PlayerPrefs.SetInt ("FastAccessCount", fastAccessCount);
		
	}
	
	
	/// <summary>
	/// Writes the backpack count for the type, or 0 when the type is absent or its count is not
	/// positive, so LoadAll always finds an explicit value.
	/// </summary>
	void SaveItem (ItemType it)
	{
		int i;
		if (InventoryBackpack.Instance.HaveItem (it) && InventoryBackpack.Instance.GetItemCount (it) > 0) {
			i = InventoryBackpack.Instance.GetItemCount (it);
		} else {
			
			i = 0;
		}
		PlayerPrefs.SetInt ("item" + (int)it, i);
	}
	
	/// <summary>
	/// Clears all stored progress, deletes the fog-of-war file and arms the replay countdown. The
	/// given action runs from Update about 0.7 seconds later in unscaled time, and then timeScale
	/// is reset to 1.
	/// </summary>
	public void DeleteAll (UnityEngine.Events.UnityAction action)
	{
		replayAction = action;
		PlayerPrefs.DeleteAll ();
		
		PlayerPrefs.DeleteKey ("PPX");
		PlayerPrefs.DeleteKey ("PPY");
		PlayerPrefs.DeleteKey ("PPZ");
		PlayerPrefs.DeleteKey ("PRX");
		PlayerPrefs.DeleteKey ("PRY");
		PlayerPrefs.DeleteKey ("PRZ");
		
		PlayerPrefs.DeleteKey ("L1PX");
		PlayerPrefs.DeleteKey ("L1PY");
		PlayerPrefs.DeleteKey ("L1PZ");
		PlayerPrefs.DeleteKey ("L1RX");
		PlayerPrefs.DeleteKey ("L1RY");
		PlayerPrefs.DeleteKey ("L1RZ");
		
		PlayerPrefs.DeleteKey ("L2PX");
		PlayerPrefs.DeleteKey ("L2PY");
		PlayerPrefs.DeleteKey ("L2PZ");
		PlayerPrefs.DeleteKey ("L2RX");
		PlayerPrefs.DeleteKey ("L2RY");
		PlayerPrefs.DeleteKey ("L2RZ");
		
		PlayerPrefs.DeleteKey ("L3PX");
		PlayerPrefs.DeleteKey ("L3PY");
		PlayerPrefs.DeleteKey ("L3PZ");
		PlayerPrefs.DeleteKey ("L3RX");
		PlayerPrefs.DeleteKey ("L3RY");
		PlayerPrefs.DeleteKey ("L3RZ");
		
		PlayerPrefs.DeleteKey ("L4PX");
		PlayerPrefs.DeleteKey ("L4PY");
		PlayerPrefs.DeleteKey ("L4PZ");
		PlayerPrefs.DeleteKey ("L4RX");
		PlayerPrefs.DeleteKey ("L4RY");
		PlayerPrefs.DeleteKey ("L4RZ");
		
		PlayerPrefs.DeleteKey ("L5PX");
		PlayerPrefs.DeleteKey ("L5PY");
		PlayerPrefs.DeleteKey ("L5PZ");
		PlayerPrefs.DeleteKey ("L5RX");
		PlayerPrefs.DeleteKey ("L5RY");
		PlayerPrefs.DeleteKey ("L5RZ");
		
		
		PlayerPrefs.DeleteKey ("Day");
		PlayerPrefs.DeleteKey ("scores");
		PlayerPrefs.DeleteKey ("playerXP");
		PlayerPrefs.DeleteKey ("playerLVL");
		
		
		PlayerPrefs.DeleteKey ("Health");
		PlayerPrefs.DeleteKey ("Energy");
		PlayerPrefs.DeleteKey ("MaxEnergy");
		PlayerPrefs.DeleteKey ("Fullnes");
		PlayerPrefs.DeleteKey ("Warm");
		
		PlayerPrefs.DeleteKey ("tutor");
		
		GameController.Instance.DeleteFileAt ("fogOfWar");

		foreach (var item in Enum.GetValues(typeof(ItemType))) {
			ClearItem ((ItemType)item);
		}
		
		foreach (Slot slot in clothController.weared.Keys) {
			PlayerPrefs.DeleteKey (slot.ToString ());
		}
	
		foreach (var item in skillController.skills) {
			PlayerPrefs.DeleteKey ("skill" + item.skillType + "Level");
			PlayerPrefs.DeleteKey ("skill" + item.skillType + "Step");
		}
		
		// After the wipe, "t" is the one key this method writes back, set to 1.
		PlayerPrefs.SetInt ("t", 1);
		
		timeBeforeReplay = 0;
	}
	
	void ClearItem (ItemType it)
	{
		PlayerPrefs.DeleteKey ("item" + (int)it);
	}
	
	/// <summary>
	/// Caches controllers from the GameController singleton; LoadAll, SaveAll and DeleteAll use
	/// these fields, so Start must run before any of them.
	/// </summary>
	void Start ()
	{
		gm = GameController.Instance;
		pd = gm.playerData;
		weaponController = gm.weaponController;
		clothController = gm.clothController;
		skillController = SkillController.Instance;
	}
	
	/// <summary>
	/// Loads the scene at build index 1 and restores normal time flow.
	/// </summary>
	public void Reload ()
	{
		Application.LoadLevel (1);
		Time.timeScale = 1;
	}
	
	void Update ()
	{
		// Scaled deltaTime is used, so autosave pauses while timeScale is 0. After a save, the
		// builds save runs and the progress bar coroutine starts.
		if (isSaving) {
			timer += Time.deltaTime;
			if (timer >= saveEvery) {
				timer = 0;
				Debug.LogWarning ("AutoSaving...");
				SaveAll ();
				BuildSaver.Instance.SaveAllBuilds ();
				StartCoroutine (SavingBar ());
			}
		}
		if (timeBeforeReplay >= 0) {
			// Unscaled time lets this countdown finish even while the game is paused with
			// timeScale 0.
			timeBeforeReplay += Time.unscaledDeltaTime;
			if (timeBeforeReplay > 0.7f) {
				replayAction.Invoke ();
				Time.timeScale = 1;
				timeBeforeReplay = -1;
			}
		}
	}
	
	/// <summary>
	/// Fills the saving bar over about one second, in 50 steps of 0.02 seconds showing values 0 to
	/// 49, then hides it. It only updates the display and does not wait on the save.
	/// </summary>
	IEnumerator SavingBar ()
	{
		
		float time = 1;
		int steps = 50;
		savingBar.gameObject.SetActive (true);
		savingBar.SetMax (steps);
		savingBar.SetMin (0);
		
		for (int i = 0; i < steps; i++) {
			savingBar.SetCurrent (i);
			yield return new WaitForSeconds (time / steps);
		}
		
		savingBar.gameObject.SetActive (false);
	}
	
	
	
}
