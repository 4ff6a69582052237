/*
 * Holds shop item settings keyed by item name, built from an array and read back by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopBalance
{
    public Dictionary<string, ShopItemBalance> items;

    public ShopBalance(ShopItemBalance[] itemsList)
    {
        items = new Dictionary<string, ShopItemBalance>();

        for (int i = 0; i < itemsList.Length; i++)
        {
            AddItem(itemsList[i]);
        }
    }

    public void AddItem(ShopItemBalance item)
    {
        // A later item whose name is already present is ignored, so the first one wins.
        if (!items.ContainsKey(item.name))
        {
            items.Add(item.name, item);
        }
    }

    public ShopItemBalance GetItem(string name)
    {
        if (items.ContainsKey(name))
        {
            return items[name];
        }
        // Unknown names give null rather than an exception.
        return null;
    }
}
