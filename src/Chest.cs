/*
 * Optionally fills its loot by grade before base Start runs, then caps the list at
 * maxCapacitySize.
 */
using UnityEngine;

public class Chest : LootItem
{
	
	[Header("Chest")]
	public int maxCapacitySize = 100;
	
	public bool generate = false;
	public itemsGrade grade;
	protected override void Start() {
		if (generate) loot = GradeGenerator.Instance.GenerateLoot(grade);              
		base.Start();
		if (loot.Count > this.maxCapacitySize){			
			print("too mush items in "+this.name);
			// With 130 items and capacity 100, this removes the 30 entries from index 100 on.
			loot.RemoveRange(maxCapacitySize, loot.Count - maxCapacitySize);
		}
	}
}
