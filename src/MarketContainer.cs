/*
 * Manages a paged market panel. CreateMarketItem spawns an item from the prefab under its page's
 * content transform and records it in a per-page list. Clear destroys a page's recorded items.
 * ChangePage swaps the visible page and its button sprite. The buttons, contents and pages arrays
 * share one page index, and UpdateItems refreshes every recorded item whenever the object is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MarketContainer: MonoBehaviour {
    static MarketContainer _instance;
    public static MarketContainer Instance { 
        get {
            // Finds the scene instance on first access and caches it; if none exists it stays null
            // and the search repeats on each access.
            if (_instance == null) {
                _instance = GameObject.FindObjectOfType<MarketContainer>();
            }
            return _instance;
        }
    }
    public Image[] buttons;
    public Transform[] contents;
    public GameObject[] pages;

    public GameObject marketItemPrefab;
    public int numPage;
    public List<List<MarketItem>> list;

    [Header("sprites")]
    public Sprite buttonActive;
    public Sprite buttonInactive;
    int currentPage = 0;

	public void CreateMarketItem(FieldMarket fm)
	{
		GameObject go = Instantiate (marketItemPrefab);
		go.transform.SetParent (contents[fm.page]);
		go.transform.localScale = Vector3.one;
		MarketItem m = go.GetComponent<MarketItem> ();
		m.Init (fm);

        // One list is built per entry in pages, so fm.page must be below pages.Length.
        if (list == null)
        {
            list = new List<List<MarketItem>>();
            for (int i = 0; i < pages.Length; i++)
            {
                list.Add(new List<MarketItem>());
            }
        }
        list[fm.page].Add(m);
	}

    //Destroy all saved (List<MarketItem>) marketItems of the page
    public void Clear(int page)
    {
        // Does nothing before any item has been created.
        if (list != null)
        {
            for (int i = 0; i < list[page].Count; i++)
            {
                Destroy(list[page][i].gameObject);
            }
            list[page].Clear();
        }
    }

	public void ChangePage(int page){
		buttons [currentPage].sprite = buttonInactive;
		pages [currentPage].SetActive (false);
        numPage = page;
		buttons [page].sprite = buttonActive;
		pages [page].SetActive (true);
		currentPage = page;
	}

    void Start()
    {
        foreach (GameObject go in pages)
        {
            go.SetActive(false);
        }
        ChangePage(0);
    }

    void OnEnable()
    {
        UpdateItems();
    }

    public void UpdateItems()
    {
        if (list != null)
        {
            foreach (List<MarketItem> page in list)
            {
                foreach (MarketItem item in page)
                {
                    item.UpdateUI();
                }
            }
        }
    }
}
