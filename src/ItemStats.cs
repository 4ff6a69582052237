/*
 * Serializable per-item data; countInStack caps the units that one inventory part shows and is
 * 1000 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemStats {
    public string itemName;
    public ItemClass itemClass;
    public ItemType type;
    public itemsGrade Grade;
    public ItemUsingType usingType;
    public float damageWeapon;
    public GameObject prefab;
    public buildMode buildMode;
    public Sprite inventoryItemSprite;
    public int countInStack = 1000;
    public bool showCount = true;
}
