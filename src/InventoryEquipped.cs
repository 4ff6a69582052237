/*
 * Equipment panel that accepts only Equip items dragged from the backpack, keeps one item per item
 * class by replacing any same-class item, and switches the weapon to the dropped item's type after
 * a successful drop.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryEquipped : InventoryPanel {
    // Used for singleton template
    static InventoryEquipped _instance;
    public static InventoryEquipped Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<InventoryEquipped>();
            }
            return _instance;
        }
    }
    public override void OnDrop(PointerEventData eventData) {
        // The weapon switch runs after the base add, only when AddItem accepted the dragged item.
        base.OnDrop(eventData);
        // itemBeingDragged is still set here because OnEndDrag, which clears it, runs after
        // OnDrop.
        if (InventoryItem.itemBeingDragged != null && InventoryItem.itemBeingDragged.parentInventory == this) {
            GameController.Instance.weaponController.ChangeWeaponTo(InventoryItem.itemBeingDragged.type);
        }
    }
    
    public override bool HaveItem(ItemType type) {
        return itemsDictionary.ContainsKey(type);
    }

    public override void AddItem(InventoryItemParent incomingItem)
    {
        if (incomingItem.usingType == ItemUsingType.Equip && incomingItem.parentInventory is InventoryBackpack) {
            // A same-class item that is already equipped is removed and destroyed first, which
            // frees the class slot for the new one.
            if (itemsDictionary.Values.Any(i=>i.itemStats.itemClass==incomingItem.itemStats.itemClass)) {
                InventoryItemParent oldItem = itemsDictionary.Values.First(i => i.itemStats.itemClass == incomingItem.itemStats.itemClass);
                RemoveItem(oldItem);
            }
            AddItemButton(incomingItem);
        }
    }

    public override void RemoveItem(InventoryItemParent item, int count = 1)
    {
        if (item.parentInventory == this) {
            RemoveItem(item.type, 1);
        }
    }
    /// <summary>
    /// Equipped entries are removed whole; the count is not read.
    /// </summary>
    public override void RemoveItem(ItemType type, int count = 1) {
        if (itemsDictionary.ContainsKey(type)) {
            InventoryItemParent s = itemsDictionary[type];
            itemsDictionary.Remove(type);
            Destroy(s.gameObject);
        }
    }

}
