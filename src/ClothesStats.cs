/*
 * Serializable clothing stats: bonuses to stats and bag slots, resistances, maximum durability and
 * the slot the item is worn in.
 */
using UnityEngine;

[System.Serializable]
public class ClothesStats : ItemStats
{
	[Header("Параметры одежды")]

	public int AddHealth;
    public int AddEnergy;
    public int AddWarm;
	public int BagSlotAdd;
	public float WarmCoaf;
	public float warmResistance;
	public float coldResistance;
	public float damageResistance;
    public float DurabilityMax;

	public Slot slot;
}
