/*
 * Serializable food stats: the amounts of health, energy, fullness, oxygen, water and warmth that
 * the food restores.
 */
using UnityEngine;

[System.Serializable]
public class FoodStats : ItemStats
{

	[Header("FoodStats")]

	public int healingAmount;
	public int energyAmount;
	public int fulnessAmount;
	public int oxygenAmount;
	public int waterAmount;
	public int warmAmount;
}
