/*
 * Stack entry that shows its count as parts holding at most countInStack units each:
 * UpdateChildrens resizes the parts list to the needed number and gives each part its share.
 * usingType is read from ItemsSetup on first use and copied into every part when it is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryItemParent : InventoryItem {
    [Header("Parent")]
    [HideInInspector]
    public Sprite itemSprite;
    public Transform contentParent;
    public List<InventoryItemPart> parts = new List<InventoryItemPart>();

    ItemUsingType _usingType = ItemUsingType.NotSet;
    public ItemUsingType usingType {
        get {
            if (_usingType == ItemUsingType.NotSet) {
                // NotSet marks the value as not loaded yet.
                _usingType = ItemsSetup.Instance.GetStats(type).usingType;
            }
            return _usingType;
        }
        set { _usingType = value;
            for (int i = 0; i < parts.Count; i++) {
                parts[i].usingType = _usingType;
            }
        }
    }

    public void UpdateChildrens() {
        // Example: a count of 2500 with countInStack 1000 needs ceil(2.5) = 3 parts; a count of 0
        // needs none.
        int number = Mathf.CeilToInt((float)count / itemStats.countInStack);

        InventoryItemPart part;
        if (parts.Count > number) {
            // Parts are removed from the end so the remaining parts keep their order.
            for (int i = 0, e = parts.Count - number; i < e; ++i) {
                InventoryItemPart item = parts[parts.Count - 1];
                parts.RemoveAt(parts.Count - 1);
                Destroy(item.gameObject);
            }
        } else if (parts.Count < number) {
            for (int i = parts.Count; i < number; ++i) {
                GameObject g = Instantiate(InventoryPanel.Instance.itemPrefabPart);
                g.transform.SetParent(contentParent);
                g.transform.localScale = Vector3.one;
                part = g.GetComponent<InventoryItemPart>();
                part.itemImage.sprite = itemSprite;
                part.itemStats = this.itemStats;
                part.usingType = this.usingType;
                part.parent = this;
                part.type = this.type;
                if(parts.Count == 0) {

                } else {
                    // New parts go right after the existing ones, ahead of later siblings such as
                    // empty placeholders.
                    g.transform.SetSiblingIndex(parts[parts.Count - 1].transform.GetSiblingIndex() + 1);
                }
                parts.Add(part);
            }
        }

        for (int i = 0; i < parts.Count; i++) {
            // Parts are filled front to back: 2500 gives 1000, 1000 and 500.
            parts[i].count = Mathf.Min(itemStats.countInStack, count - i * itemStats.countInStack);

            parts[i].UpdateInterface();
        }
    }
}
