/*
 * Mirrors the backpack in a box panel that shares the backpack's slot limit. The int overload adds
 * counts with a part-fitting rule and reports the outcome through GameController.canloot. On
 * success it forwards the moved amount to the backpack, and the hot panel is given the backpack's
 * resulting count. The bool overload sets a stack's count outright without touching the backpack;
 * GatherAllitem and UpdateItemsCount use it to copy the backpack's stacks or the saved counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InventoryBackpackBox : InventoryPanel
{
    private static InventoryBackpackBox _instance;

    public static InventoryBackpackBox Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<InventoryBackpackBox>();
            return _instance;
        }
    }

    /// <summary>
    /// The backpack's limit is read on every access, so resizing the backpack also resizes the box.
    /// </summary>
    public override int maxSize => InventoryBackpack.Instance.maxSize;
    #region Update Item 
    public void UpdateItemCount(ItemType type, int count)
    {
        var movedItems = 0;
        UpdateItemCount(type, count, out movedItems);
    }

    public void UpdateItemCount(ItemType type, int count, out int movedItems) //Update item with out int
    {
        InventoryItemParent itemParent;

        // Free slots are checked only when the type has no stack yet.
        var freePackSpace = maxSize - currentSize;

        if (itemsDictionary.ContainsKey(type))
        {
            itemParent = itemsDictionary[type];

            // This starts as the full request and is cut below only when the extra parts don't
            // fit.
            movedItems = count;
            var haveSpaceInCurrentStack = itemParent.itemStats.countInStack * itemParent.parts.Count >= (itemParent.count + count);

            if (haveSpaceInCurrentStack)
                GameController.Instance.canloot = true;
            else
            {
                // This is the overflow past the current parts: 3 parts of 5 holding 13, plus 4,
                // give 2, which needs ceil(2/5) = 1 slot.
                var haveBoxesOfWrongType = itemParent.count + count - itemParent.itemStats.countInStack * itemParent.parts.Count;
                var neededBoxesToAdd = Mathf.CeilToInt((float)haveBoxesOfWrongType / itemParent.itemStats.countInStack);

                // The move fits if the extra parts, added to the used slots, stay within the
                // backpack's limit.
                GameController.Instance.canloot = neededBoxesToAdd + currentSize <= maxSize;

                if (!GameController.Instance.canloot)
                {
                    GameController.Instance.canloot = true;
                    // Only the amount that fills the current parts is moved: 4 - 2 = 2 in that
                    // example, which brings the stack to 15.
                    movedItems = count - haveBoxesOfWrongType;
                }
            }

            if (GameController.Instance.canloot)
            {
                if (itemParent.count + movedItems <= 0)
                {
                    itemsDictionary.Remove(type);
                    Destroy(itemParent.gameObject);
                }
                itemParent.count += movedItems;
                itemParent.usingType = ItemUsingType.Loot;
            }
            
            itemParent.UpdateChildrens();
        }
        else if (freePackSpace > 0)
        {
            itemParent = Instantiate(itemPrefab).GetComponent<InventoryItemParent>();
            itemParent.type = type;

            var stats = ItemsSetup.Instance.GetStats(type);
            itemParent.count = count;

            itemParent.gameObject.name = stats.itemName + itemParent.gameObject.name;

            itemParent.itemSprite = ItemsSetup.Instance.GetItemSprite(type);
            itemParent.itemStats = stats;
            itemParent.usingType = ItemUsingType.Loot;

            AddItemButton(itemParent);
            itemParent.UpdateChildrens();
            GameController.Instance.canloot = true;
            movedItems = count;
        }
        else
        {
            movedItems = 0;
            GameController.Instance.canloot = false;
            // A throwaway parent keeps the variable assigned; canloot is false on this path, so
            // the block below skips it.
            itemParent = new InventoryItemParent();
        }
        if (GameController.Instance.canloot)
        {
            // Whatever the box takes is mirrored into the backpack by the same amount, and the hot
            // panel follows the backpack's count.
            InventoryBackpack.Instance.UpdateItemCount(type, movedItems);
            InventoryHotPanel.Instance.UpdateItemCount(type, InventoryBackpack.Instance.GetItemCount(type));
            // This is set after the forwarding, so a stack that took the change ends up marked
            // Poot rather than Loot.
            itemParent.usingType = ItemUsingType.Poot;
        }

        UpdateUI();
    }
    // Update Item bool
    public void UpdateItemCount(ItemType type, int count, bool a)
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
            itemParent.count = count;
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
        }

        // Marks the stack Poot whether it was updated or created.
        itemParent.usingType = ItemUsingType.Poot;

        UpdateUI();
    }

    /// <summary>
    /// Copies each backpack stack except Fists into the box at the backpack's count.
    /// </summary>
    public void GatherAllitem()
    {
        foreach (var item in InventoryBackpack.Instance.itemsDictionary)
            if (item.Key != ItemType.Fists)
                UpdateItemCount(item.Key, item.Value.count, true);

        UpdateUI();
    }
    #endregion Update Item
    #region  Update count and manadger Gameontroller  
    public void UpdateItemsCount()
    {
        // Every saved count is scanned, whether or not its type already has a stack in the box.
        var range = GameController.Instance.playerData.counterGathered.Count;
        var needUpdateItems = new List<ItemType>();
        // Collects the types with a positive saved count; a saved entry's index is its ItemType
        // value.
        for (var i = 0; i < range; i++)
        {
            if (GameController.Instance.playerData.counterGathered[i] > 0)
            {
                needUpdateItems.Add((ItemType)i);
            }
        }
        // These are the types already shown, so Except leaves only the saved types that have no
        // stack yet.
        var allPackItemTypes = items.Select(ii => ii.type).ToList();
        var allLoadItemTypes = needUpdateItems.Except(allPackItemTypes).ToList();           // Берем данны с структуры save file

        // Picks the stacks whose shown count differs from the saved one, for example 3 shown
        // against 5 saved.
        var toUpdate = items.Where(ii => GameController.Instance.playerData.counterGathered[(int)ii.type] != ii.count).Select(ii => ii.type).ToList();
        // выбираем то что имеет разницу
        toUpdate.AddRange(allLoadItemTypes);
        // все что что не имеет вскрытого на слоте 

        foreach (ItemType type in toUpdate)
        {
            var count = GameController.Instance.playerData.counterGathered[(int)type];
            // The bool overload sets the count outright and leaves the backpack alone.
            UpdateItemCount(type, count, true);
        }
        UpdateUI();
    }
    #endregion Update count and manadger Gameontroller
}
