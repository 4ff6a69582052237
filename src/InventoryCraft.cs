/*
 * Craft panel fed by drops: an unseen type takes over the dropped object itself, while a known
 * type raises its stored count by one, capped at the backpack's count, and destroys the dropped
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryCraft : InventoryPanel {

    // Used for singleton template
    static InventoryCraft _instance;
    public static InventoryCraft Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryCraft>();
            }
            return _instance;
        }
    }
    public override bool HaveItem(ItemType type)
    {
        return itemsDictionary.ContainsKey(type);
    }

    public override void AddItem(InventoryItemParent incomingItem)
    {
        // Drops back onto this panel are ignored, so an item is never counted or destroyed by its
        // own panel.
        if (incomingItem.parentInventory == this) return;

        if (itemsDictionary.ContainsKey(incomingItem.type))
        {
            InventoryItemParent itemFromDictionary = itemsDictionary[incomingItem.type];
            // The backpack must hold this type, otherwise the indexer throws KeyNotFoundException.
            InventoryItemParent itemFromBackpack = InventoryBackpack.Instance.itemsDictionary[incomingItem.type];
            // Example: the backpack has 3; a craft count of 2 rises to 3, and a count of 3 stays
            // at 3.
            if (itemFromDictionary.count < itemFromBackpack.count)
            {
                itemFromDictionary.count++;
            }
            Destroy(incomingItem.gameObject);
        }
        else
        {
            incomingItem.transform.SetParent(transform);
            incomingItem.parentInventory = this;
            // Turns raycast blocking back on after it was switched off at drag start, so the item
            // can be dragged again.
            incomingItem.canvasGroup.blocksRaycasts = true;
            itemsDictionary.Add(incomingItem.type, incomingItem);
        }
    }

    public override void RemoveItem(InventoryItemParent item, int count = 1)
    {
        if (item.parentInventory == this)
        {
            RemoveItem(item.type, 1);
        }
    }
    public override void RemoveItem(ItemType type, int count = 1)
    {
        if (itemsDictionary.ContainsKey(type))
        {
            InventoryItem s = itemsDictionary[type];
            // Counts above one lose a unit; the last unit removes the entry and destroys its
            // object.
            if (s.count > 1)
            {
                s.count--;
            }
            else
            {
                itemsDictionary.Remove(type);
                Destroy(s.gameObject);
            }
        }
    }
}
