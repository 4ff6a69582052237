/*
 * Sells a fixed bundle of items from a market button. On buy, it checks the player's scores
 * against the cost, then checks backpack space. It then grants each loot entry at its minCount and
 * deducts the cost. Finally it asks a sibling MarketLootGenerator and the scene's MarketContainer
 * to refresh. The labels show only the first loot entry; they are set in Awake and again whenever
 * UpdateItem is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BuyResource : MonoBehaviour
{
    [Header("References")]
    public GameController gc;
    public Image imgRes;
    public Text txtRes;
    public Text txtCount;
    public Text txtCost;
    [Header("Stats")]
    public int cost;
    public List<Loot> loots;    

    void Awake(){
        UpdateItem();
    }

    /// <summary>
    /// Money is checked before space, so a player without enough scores sees the no-money window
    /// even when the backpack is full; scores are deducted only after every item is granted.
    /// </summary>
    public void BuyR()
    {        
        if(!CheckEnoughtMoney())
        {
            NoMoneyWindow.Instance.OpenWindow(cost);
            return;
        }        
        if(CheckInventoryHaveSpace())
        {
            foreach (var item in loots)
            {
                gc.LootTheItem(item.item, item.minCount, false);       
            }
            gc.playerData.scores -= cost;
            
            if(GetComponent<MarketLootGenerator>())
            {
                GetComponent<MarketLootGenerator>().GenerateNew();
            }

            MarketContainer mc = FindObjectOfType<MarketContainer>();
            if(mc)
                mc.UpdateItems();
        }else
        {
            print("Inventory is full");
            LootJournal.Instance.AddText("Your inventory is full");           
        }
    }

    public void UpdateItem()
    {
        // With an empty list the icon, name and count labels keep whatever they had, but the cost
        // label is still written below.
        if(loots.Count > 0)
        {
            imgRes.sprite = ItemsSetup.Instance.GetItemSprite(loots[0].item); 
            txtRes.text = ItemsSetup.Instance.GetName(loots[0].item);
            txtCount.text = "x" + loots[0].minCount;
        }else
        {
            Debug.Log("loots.count <= 0");
        }

        txtCost.text = cost.ToString();
    }

    /// <summary>
    /// Counts one new slot per loot entry unless the backpack already holds that item type.
    /// Example: size 8 of 10 with 3 entries gives 11, too many; if one type is already held, 11
    /// minus 1 is 10, which fits.
    /// </summary>
    bool CheckInventoryHaveSpace()
    {
        int currSize = InventoryBackpack.Instance.currentSize;
        int maxSize = InventoryBackpack.Instance.maxSize;
        bool free = false;
        if(currSize + loots.Count <= maxSize)
        {
            free = true;
        }else
        {
            int haveItemCount = 0;
            for (int i = 0; i < loots.Count; i++)
            {
                if(InventoryBackpack.Instance.HaveItem(loots[i].item))
                {
                    haveItemCount++;
                }
            }
            if(currSize+loots.Count - haveItemCount <= maxSize)
            {
                free = true;
            }else
            {
                free = false;
            }
        }
        return free;
    }

    bool CheckEnoughtMoney()
    {
        bool success = true;
        if(gc.playerData.scores < cost)
        {
            success = false;
        }
        return success;
    }
}
