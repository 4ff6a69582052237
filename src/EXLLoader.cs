/*
 * Downloads a spreadsheet book once, keeps its Market, Stats, Animals and Skins sheets in memory,
 * and pushes them into the scene each time the scene with build index 1 loads. Awake starts the
 * fetch only from a lone instance, keeps that object across scene loads and locks the start
 * button; BookLoaded unlocks it once the sheets are read. The Read methods then rebuild the market
 * categories, set player movement values and store object health in PlayerPrefs. Each Read method
 * catches and logs its own exceptions, so one failing sheet does not stop the others.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using UnityEngine.SceneManagement;

public class EXLLoader : MonoBehaviour {
    [Serializable]
    struct FieldSkin {
        public string name;
        public float value;
    }

    [Serializable]
    struct FieldStat {
        public string name;
        public float value;
    }

    /// <summary>
    /// Filled only by BookLoaded on success; until then they are null and the Read methods end in
    /// their catch blocks.
    /// </summary>
    FieldMarket[] marketData;
    FieldMarket[] botsData;
    FieldMarket[] skinsData;
    FieldStat[] statsData;

    public Button startGame;

    static bool isLoaded;
    static bool isSuccess;
    
    [UnityEngine.SerializeField] GameObject loadingDataPanel;
    
    [HideInInspector]
    public string cloudId = "";

	void Awake () {
        if (!CytarexCrossPromo.isLoaded)
            loadingDataPanel.SetActive(true);

        cloudId = EXoLoaderController.currentBookId;

        // Only when this is the single EXLLoader present does it fetch and persist; a copy created
        // while another exists does neither.
        if (FindObjectsOfType<EXLLoader>().Length == 1) {
            EXoLoaderController.Init();
            EXoLoaderController.FetchBook(cloudId, BookLoaded);
            DontDestroyOnLoad(gameObject);
            startGame.interactable = false;
        }
    }

    private void OnLevelWasLoaded() {
        if (SceneManager.GetActiveScene().buildIndex == 1) {
            ReadMarket();
            ReadStats();
            ReadBots();
            ReadSkins();
        }
    }

    /// <summary>
    /// Callback for FetchBook; on failure nothing changes, so the start button stays disabled and
    /// the panel keeps the state Awake gave it.
    /// </summary>
    void BookLoaded(string id, bool success) {
        if (success) {
            startGame.interactable = true;
            marketData = EXoLoaderController.ReadSheet<FieldMarket>(cloudId, "Market");
            statsData = EXoLoaderController.ReadSheet<FieldStat>(cloudId, "Stats");
            botsData = EXoLoaderController.ReadSheet<FieldMarket>(cloudId, "Animals");
            skinsData = EXoLoaderController.ReadSheet<FieldMarket>(cloudId, "Skins");
            Debug.Log("<b><color=blue>Таблица Статов загружена</color></b>");
            loadingDataPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the three resource lists, rebuilds market categories 0 to 2 and collects every
    /// positive wood, stone and leaf amount. Must run before ReadBots, which appends to these lists
    /// instead of resetting them.
    /// </summary>
    void ReadMarket() {
        var gi = GameController.Instance;
        gi.topsWoods = new System.Collections.Generic.List<int> { };
        gi.topsStones = new System.Collections.Generic.List<int> { };
        gi.topsLeafs = new System.Collections.Generic.List<int> { };
        try {

            var mc = FindObjectOfType<MarketContainer>();
            mc.Clear(0);
            mc.Clear(1);
            mc.Clear(2);

            for (int i = 0; i < marketData.Length; i++) {
                mc.CreateMarketItem(marketData[i]);
                if (marketData[i].woods > 0) {
                    gi.topsWoods.Add( marketData[i].woods );
                }
                if (marketData[i].stones > 0) {
                    gi.topsStones.Add( marketData[i].stones );
                }
                if (marketData[i].leafs > 0) {
                    gi.topsLeafs.Add( marketData[i].leafs );
                }
            }
            // GroupBy followed by Key drops duplicates while keeping first-seen order: [5, 3, 5]
            // becomes [5, 3].
            gi.topsWoods = gi.topsWoods.GroupBy(x => x).Select(x => x.Key).ToList();
            gi.topsStones = gi.topsStones.GroupBy(x => x).Select(x => x.Key).ToList();
            gi.topsLeafs = gi.topsLeafs.GroupBy(x => x).Select(x => x.Key).ToList();
        } catch (Exception e) {
            print("Что-то не загрузилось в магазине :с");
            print(e);
        }
    }

    void ReadBots() {
        var gi = GameController.Instance;
        try {
            var mc = FindObjectOfType<MarketContainer>();
            // Bots fill category 3, and their amounts are merged into the lists ReadMarket built,
            // then deduplicated again.
            mc.Clear(3);
            for (int i = 0; i < botsData.Length; i++) {
                mc.CreateMarketItem(botsData[i]);
                if (botsData[i].woods > 0) {
                    gi.topsWoods.Add(botsData[i].woods);
                }
                if (botsData[i].stones > 0) {
                    gi.topsStones.Add(botsData[i].stones);
                }
                if (botsData[i].leafs > 0) {
                    gi.topsLeafs.Add(botsData[i].leafs);
                }
            }
            gi.topsWoods = gi.topsWoods.GroupBy(x => x).Select(x => x.Key).ToList();
            gi.topsStones = gi.topsStones.GroupBy(x => x).Select(x => x.Key).ToList();
            gi.topsLeafs = gi.topsLeafs.GroupBy(x => x).Select(x => x.Key).ToList();
        } catch (Exception e) {
            print("Что-то не загрузилось в магазине :с");
            print(e);
        }
    }

    void ReadSkins() {
        try {
            var mc = FindObjectOfType<MarketContainer>();
            mc.Clear(4);
            for (int i = 0; i < skinsData.Length; i++) {
                mc.CreateMarketItem(skinsData[i]);
            }
        } catch (Exception e) {
            print("Что-то не загрузилось в скинах :с");
            print(e);
        }
    }

    /// <summary>
    /// Reads five rows by position and applies each only if its name matches, so a reordered row is
    /// skipped rather than misapplied. Health values are truncated to int, so 12.7 stores 12;
    /// bushHealth is saved under the key leafH.
    /// </summary>
    void ReadStats() {
        var str = "";
        try {
            FieldStat jH = statsData[0];
            FieldStat speed = statsData[1];
            FieldStat tH = statsData[2];
            FieldStat rH = statsData[3];
            FieldStat bH = statsData[4];
            // str records progress for the catch log: with fewer than five rows it stays empty,
            // and "12" means the failure came after the movement values were set.
            str += "1";
            UnityStandardAssets.Characters.FirstPerson.FirstPersonController fps = FindObjectOfType<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
            if (jH.name == "jumpHeight" && fps != null) {
                fps.m_JumpSpeed = jH.value;
            }
            if (speed.name == "speed" && fps != null) {
                fps.m_RunSpeed = speed.value;
            }
            str += "2";
            if (tH.name == "treeHealth") {
                PlayerPrefs.SetInt("treeH", (int)tH.value);
            }
            str += "3";
            if (rH.name == "rockHealth") {
                PlayerPrefs.SetInt("rockH", (int)rH.value);
            }
            str += "4";
            if (bH.name == "bushHealth") {
                PlayerPrefs.SetInt("leafH", (int)bH.value);
            }
            str += "5";
        } catch (Exception e) {
            print("Что-то не загрузилось в статах :с");
            print(e);
            print(str);
        }
    }

    public void SelectItem(int i) {

    }
}
