using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InventoryBackpack : InventoryPanel
{
    private static InventoryBackpack _instance;

    public static InventoryBackpack Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<InventoryBackpack>();
            return _instance;
        }
    }

    /// <summary>
    /// Backed by a settable field so worn bags can change the slot count at runtime.
    /// </summary>
    public override int maxSize
    {
        get => _maxSize;
        set => _maxSize = value;
    }

    #region Update item counts

    public void UpdateItemCount(ItemType type, int count)
    {
        // Zero or negative counts only refresh the UI, so the inner removal branch can never run.
        if (count > 0)
        {
            InventoryItemParent itemParent;
            if (itemsDictionary.ContainsKey(type))
            {
                itemParent = itemsDictionary[type];
                if (count <= 0)
                {
                    itemsDictionary.Remove(type);
                    Destroy(itemParent.gameObject);
                }
                // Adds to the existing stack rather than replacing its count.
                itemParent.count += count;
                itemParent.UpdateChildrens();
            }
            else
            {
                itemParent = Instantiate(itemPrefab).GetComponent<InventoryItemParent>();
                itemParent.type = type;

                var stats = ItemsSetup.Instance.GetStats(type);
                itemParent.count = count;
                itemParent.gameObject.name = stats.itemName + itemParent.gameObject.name;
                itemParent.itemSprite = ItemsSetup.Instance.GetItemSprite(type);
                itemParent.itemStats = stats;

                AddItemButton(itemParent);
                itemParent.UpdateChildrens();
                // Backpack stacks take the usage type from item stats, unlike box stacks which are
                // marked loot.
                itemParent.usingType = stats.usingType;
            }
        }
        UpdateUI();
    }

    public override int FreeSpaceForItem(ItemType type)
    {
        var freePackSpace = maxSize - currentSize;    // Почистили слоты, сколько места есть

        if (HaveItem(type))
        {
            var haveStack = itemsDictionary[type];

            var itemSpace = (haveStack.itemStats.countInStack * haveStack.parts.Count) - haveStack.count; // скока есть место в загозранном слоте
            // Free units are whole free slots times stack size plus room left in the partly filled
            // slot, e.g. 2 free slots of 20 and 5 units spare gives 45.
            return freePackSpace * haveStack.itemStats.countInStack + itemSpace; // места на полные плюс места в загрозннои слоту  =  общии место для предмета
        }
        else
        {
            // Without a stack, only free slots count, e.g. 3 slots of 10 give 30.
            var slotSpace = ItemsSetup.Instance.GetStats(type).countInStack * freePackSpace; // если нету то - количество непочиченых слотов перемножить на размер предмета

            return slotSpace;
        }
    }
    #endregion Update item counts
    #region Update all cruistal 

    public void CheckAllCrystals()
    {
        var itemParents = itemsDictionary.Values.ToList();
        // Every part of every stack rechecks its crystal state.
        for (var i = 0; i < itemParents.Count; i++)
            for (var j = 0; j < itemParents[i].parts.Count; j++)
                itemParents[i].parts[j].CheckCrystal();
    }
    #endregion Update all cruistal 
    #region Update ALL item count when load inventory
    public void UpdateItemsCount()
    {
        // Every saved count is scanned, whether or not its type already has a stack in the pack.
        var range = GameController.Instance.playerData.counterGathered.Count;
        var needUpdateItems = new List<ItemType>();
        for (var i = 0; i < range; i++)
        {
            if (GameController.Instance.playerData.counterGathered[i] > 0)
            {
                needUpdateItems.Add((ItemType)i);
            }
        }
        var allPackItemTypes = items.Select(ii => ii.type).ToList();
        // Types with a saved count but no stack in the panel.
        var allLoadItemTypes = needUpdateItems.Except(allPackItemTypes).ToList();           // Берем данны с структуры save file

        // Stacks whose shown count differs from the saved count; saved counts are indexed by the
        // ItemType value.
        var toUpdate = items.Where(ii => GameController.Instance.playerData.counterGathered[(int)ii.type] != ii.count).Select(ii => ii.type).ToList();
        // выбираем то что имеет разницу
        toUpdate.AddRange(allLoadItemTypes);
        // все что что не имеет вскрытого на слоте 

        foreach (ItemType type in toUpdate)
        {
            var count = GameController.Instance.playerData.counterGathered[(int)type];
            // The stack is replaced by one holding the saved count.
            RemoveItem(type, GetItemCount(type));
            UpdateItemCount(type, count); // Обновить с загрузкой 
        }
        UpdateUI();
    }
    #endregion Update ALL item count when load inventory
}
