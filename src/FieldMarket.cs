/*
 * Serializable market entry: two names plus integer amounts of woods, stones, leafs, fishs, ads
 * and a page.
 */
using System;

[Serializable]
public struct FieldMarket
{
    public string name;
    public string itemName;
    public int woods;
    public int stones;
    public int leafs;
    public int fishs;
    public int ads;
    public int page;
}
