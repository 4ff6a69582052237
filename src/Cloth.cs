/*
 * Pairs a garment's current durability with the stats it was built from.
 */
using UnityEngine;

public class Cloth {
	public float Durability;
	public ClothesStats Stats;
}
