/*
 * Serializable drop entry holding an item type, a count range and a 0-100 chance; GetCopy copies
 * every field except name.
 */
using UnityEngine;

[System.Serializable]
public class Loot {
	
	
	public string name;
	public ItemType item;
	public int minCount = 0;
	public int maxCount;
	[Range(0,100)]
	[SerializeField]
	public int chance;
	

	public Loot GetCopy(){		
		Loot l = new Loot();
		l.item = item;
		l.maxCount = maxCount;
		l.minCount = minCount;
		l.chance = chance;		
		return l;
	}

}
