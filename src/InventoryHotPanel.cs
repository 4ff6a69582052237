/*
 * Quick-access panel that mirrors backpack items rather than taking them: a valid drop builds a
 * new stack from itemPrefab with the same type and count, and UpdateItemCount pushes later count
 * changes into that copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryHotPanel : InventoryPanel {
    // Used for singleton template
    static InventoryHotPanel _instance;
    public static InventoryHotPanel Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<InventoryHotPanel>();
            }
            return _instance;
        }
    }
    public int maxHotItemsCount = 4;

    /// <summary>
    /// Backs maxSize with the inspector field, so empty-slot filling in the base panel uses it.
    /// </summary>
    public override int maxSize { get { return maxHotItemsCount; } set { maxHotItemsCount = value; } }
    private void Awake() {

    }
    public override void AddItem(InventoryItemParent incomingItem) {
        bool isRequiredType = incomingItem.usingType == ItemUsingType.Eat || incomingItem.usingType == ItemUsingType.Use || incomingItem.usingType == ItemUsingType.Equip;
        bool isFromBackpack = incomingItem.parentInventory is InventoryBackpack;
        // This counts stack entries, while currentSize counts parts; with 4 types held, a fifth
        // type is refused.
        bool haveSpace = itemsDictionary.Count < maxSize;
        if (isRequiredType) {
            if (isFromBackpack) {
                // Each type is mirrored once; a repeat drop leaves the existing copy unchanged.
                if (haveSpace && !HaveItem(incomingItem.type)) {
                    InventoryItemParent b = Instantiate(itemPrefab).GetComponent<InventoryItemParent>();
                    b.type = incomingItem.type;
                    ItemStats itemStats = ItemsSetup.Instance.GetStats(b.type);
                    b.count = incomingItem.count;
                    b.gameObject.name = itemStats.itemName + b.gameObject.name;
                    b.itemSprite = ItemsSetup.Instance.GetItemSprite(b.type);
                    b.itemStats = itemStats;
                    AddItemButton(b);
                    b.UpdateChildrens();
                }
            }
        }
        // Placeholders are rebuilt even when the drop was refused.
        UpdateEmptyButtons();
    }

    public void UpdateItemCount(ItemType type, int count)
    {
        if (HaveItem(type))
        {
            InventoryItemParent b = itemsDictionary[type];
            // Unity's null check also catches a stack that was destroyed but is still in the
            // dictionary.
            if (b != null)
            {
                b.count = count;
                b.UpdateChildrens();
            }
        }
        UpdateEmptyButtons();
    }
}
