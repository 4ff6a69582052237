/*
 * Holds the game's item catalogue: stats for weapons, foods, clothes and other items, plus
 * crafting recipes, all assigned in the Inspector, with lookups by item type or by a type name.
 * One scene instance is found on first use and cached. The lookup table is built from the four
 * arrays on first access to itemsDictionary. Every getter reads from that table. Failed lookups
 * are logged and answered with a fallback, either the enum name or the ItemType.None entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsSetup : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by Instance and reused afterwards.
    /// </summary>
    private static ItemsSetup _instance;

    public ItemStats[] weapons;
    public FoodStats[] foods;

    public ClothesStats[] clothes;
    public ItemStats[] others;

    /// <summary>
    /// Built once on first access to itemsDictionary. It stays null until then.
    /// </summary>
    Dictionary<ItemType, ItemStats> _itemsDictionary;

    public CraftingRecipe[] recipes;

    public static ItemsSetup Instance
    {
        get
        {
            // FindObjectOfType runs only while nothing is cached, so the scene search happens once
            // unless the cached object is destroyed.
            if (_instance == null)
            {
                _instance = FindObjectOfType<ItemsSetup>();
            }

            return _instance;
        }
    }

    public Dictionary<ItemType, ItemStats> itemsDictionary
    {
        get
        {
            if (_itemsDictionary == null)
            {
                // The arrays are merged in a fixed order: weapons, then foods, then others, then
                // clothes. If two entries share a type, Add throws on the later one, so the first
                // entry keeps the key and the duplicate is only logged.
                _itemsDictionary = new Dictionary<ItemType, ItemStats>();

                foreach (ItemStats item in weapons)
                {
                    try
                    {
                        _itemsDictionary.Add(item.type, item);
                    }
                    catch
                    {
                        Debug.LogError("weapon " + item.itemName + " exception");
                    }
                }

                foreach (FoodStats item in foods)
                {
                    try
                    {
                        _itemsDictionary.Add(item.type, item);
                    }
                    catch
                    {
                        Debug.LogError("food " + item.itemName + " exception");
                    }
                }

                foreach (ItemStats item in others)
                {
                    try
                    {
                        _itemsDictionary.Add(item.type, item);
                    }
                    catch
                    {
                        Debug.LogError("otherItem " + item.itemName + " exception");
                    }
                }

                foreach (ClothesStats item in clothes)
                {
                    try
                    {
                        _itemsDictionary.Add(item.type, item);
                    }
                    catch
                    {
                        Debug.LogError("cloth " + item.itemName + " exception");
                    }
                }
            }

            return _itemsDictionary;
        }
    }

    public string GetName(ItemType type)
    {
        try
        {
            // An unknown type makes the indexer throw. The catch logs it and returns the enum's
            // own name, so callers always get some text.
            return itemsDictionary[type].itemName;
        }
        catch
        {
            Debug.LogError("cant find item: " + type + "");
            return type.ToString();
        }
    }

    public ItemStats GetStats(ItemType type)
    {
        try
        {
            return itemsDictionary[type];
        }
        catch
        {
            Debug.LogError("cant find stats for item: " + type + "");
            // The fallback entry is the one registered under ItemType.None.
            return itemsDictionary[ItemType.None];
        }
    }

    /// <summary>
    /// Matches the string against each enum name exactly, case included, and takes the first match.
    /// Any string with no match yields Fists, e.g. "fists" in lower case.
    /// </summary>
    public ItemType GetType(string type)
    {
        ItemType result = ItemType.Fists;
        foreach (ItemType item in System.Enum.GetValues(typeof(ItemType)))
        {
            if (item.ToString() == type)
            {
                result = item;
                break;
            }
        }


        return result;
    }

    public Slot GetSlot(string type)
    {
        // Uses the same exact-name scan as GetType, but an unmatched string falls back to
        // Slot.body.
        Slot result = Slot.body;
        foreach (Slot item in System.Enum.GetValues(typeof(Slot)))
        {
            if (item.ToString() == type)
            {
                result = item;
                break;
            }
        }


        return result;
    }

    /// <summary>
    /// Resolves the name the same way as GetType, so an unknown name returns the Fists prefab.
    /// </summary>
    public GameObject GetPrefab(string type)
    {
        ItemType result = ItemType.Fists;
        foreach (ItemType item in System.Enum.GetValues(typeof(ItemType)))
        {
            if (item.ToString() == type)
            {
                result = item;
                break;
            }
        }


        return GetStats(result).prefab;
    }

    public Sprite GetItemSprite(ItemType type)
    {
        try
        {
            return GetStats(type).inventoryItemSprite;
        }
        catch
        {
            Debug.LogError("cant find sprite for item: " + type + "");
            return GetStats(ItemType.None).inventoryItemSprite;
        }
    }
}
