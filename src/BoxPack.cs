/*
 * Adds or removes counts of item types in the box panel. Each type is grouped into one stack
 * parent, and each of its parts holds up to countInStack items. An existing stack takes the whole
 * change when its parts have room, or when the extra parts it needs fit into the free slots;
 * otherwise only the amount that fills the current parts is moved. A new type gets a stack only
 * while a slot is free, and every call then refreshes the count text and the empty buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxPack : InventoryPanel
{
    private static BoxPack _instance;

    public static BoxPack Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<BoxPack>();
            return _instance;
        }
    }

    public LootItem loot;

    /// <summary>
    /// The two arrays are paired by index, so count needs at least as many entries as type.
    /// </summary>
    public void UpdateItemCount(ItemType[] type, int[] count)
    {
        for (var i = 0; i < type.Length; i++)
            UpdateItemCount(type[i], count[i]);
    }

    public void UpdateItemCount(ItemType type, int count)
    {
        int movedItems;
        UpdateItemCount(type, count, out movedItems);
    }

    public bool UpdateItemCount(ItemType type, int count, out int movedItems)
    {
        InventoryItemParent itemParent;

        var canLoot = false;

        var freePackSpace = maxSize - currentSize;

        if (itemsDictionary.ContainsKey(type))
        {
            itemParent = itemsDictionary[type];
            movedItems = count;

            var haveSpaceInCurrentStack = itemParent.itemStats.countInStack * itemParent.parts.Count >= (itemParent.count + count);
            if (haveSpaceInCurrentStack)
                canLoot = true;
            else
            {
                // This is the overflow past the existing parts: 2 parts of 10 holding 18, plus 5,
                // give 3, which needs ceil(3/10) = 1 more slot.
                var haveBoxesOfWrongType = itemParent.count + count - itemParent.itemStats.countInStack * itemParent.parts.Count;
                var neededBoxesToAdd = Mathf.CeilToInt((float)haveBoxesOfWrongType / itemParent.itemStats.countInStack);

                canLoot = neededBoxesToAdd + currentSize <= maxSize;

                if (!canLoot)
                {
                    // When the extra parts don't fit, the move is cut to what the current parts
                    // can still hold, which is 5 - 3 = 2 in that example.
                    canLoot = true;
                    movedItems = count - haveBoxesOfWrongType;
                }
            }

            if (canLoot)
            {
                // A stack that the change empties is removed and destroyed here, yet its count is
                // still changed afterwards.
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
            canLoot = true;
            itemParent = Instantiate(itemPrefab).GetComponent<InventoryItemParent>();
            itemParent.type = type;

            var stats = ItemsSetup.Instance.GetStats(type);

            itemParent.count = count;
            itemParent.gameObject.name = stats.itemName + itemParent.gameObject.name;

            itemParent.itemSprite = ItemsSetup.Instance.GetItemSprite(type);
            itemParent.itemStats = stats;

            AddItemButton(itemParent);
            itemParent.UpdateChildrens();
            itemParent.usingType = ItemUsingType.Loot;

            movedItems = count;
        }
        else
        {
            // With no stack and no free slot, nothing moves and false is returned.
            movedItems = 0;
            canLoot = false;
        }

        UpdateCountText();
        UpdateEmptyButtons();
        return canLoot;
    }
}
