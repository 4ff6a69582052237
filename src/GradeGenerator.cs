/*
 * Generates random loot lists by item grade. On first access, Instance finds the scene's
 * GradeGenerator and sorts every ItemType known to ItemsSetup into map, low, normal and rare
 * lists. GenerateLoot takes the slot counts and percent chances for a grade from GetChance and
 * rolls each slot. For each success, GenLoot picks a random item from that tier's list with a
 * random stack size.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GradeGenerator : MonoBehaviour {

	private static GradeGenerator _instance;
	
	[SerializeField]
	List<ItemType> mapGradeItems;
	[SerializeField]
	List<ItemType> lowGradeItems;
	[SerializeField]
	List<ItemType> normalGradeItems;
	[SerializeField]
	List<ItemType> rareGradeItems;
	Dictionary<ItemType, ItemStats> items;
	
	public GradeGenerator ()
	{
		
	}

	
	/// <summary>
	/// Finds the scene instance on first access and fills its grade lists once. It expects a
	/// GradeGenerator to exist in the scene, since the result of FindObjectOfType is used straight
	/// away.
	/// </summary>
	public static GradeGenerator Instance {
		get {
			
			if (_instance == null) {
				_instance = (GradeGenerator)FindObjectOfType (typeof(GradeGenerator));
				_instance.CollectItems ();
			}
			return _instance;
		}
	}


    /// <summary>
    /// Maps a grade to its slot counts, stack ranges and percent chances. A grade with no case
    /// returns an all-zero Chance, so GenerateLoot yields an empty list for it.
    /// </summary>
    Chance GetChance(itemsGrade grade)
	{
		Chance res = new Chance();

		switch (grade) {
			case itemsGrade.Map:
				res.countLSlot = 1;
		     	res.countLObjmin = 2;
    		 	res.countLObjmax = 8;
    		 
    		 	res.countNSlot = 1;
    		 	res.countNObjmin = 1;
    		 	res.countNObjmax = 2;
    		 
   			 	res.countRSlot = 1;
    			res.countRObjmin = 1;
    			res.countRObjmax = 2;
    		
    			res.LowK = 50f;
   			 	res.NormalK = 15f;
    			res.Rare = 5f;

			break;
			case itemsGrade.Low:
				res.countLSlot = 2;
		     	res.countLObjmin = 2;
    		 	res.countLObjmax = 8;
    		 
    		 	res.countNSlot = 1;
    		 	res.countNObjmin = 1;
    		 	res.countNObjmax = 2;
    		 
   			 	res.countRSlot = 0;
    			res.countRObjmin = 0;
    			res.countRObjmax = 0;
    		
    			res.LowK = 100f;
   			 	res.NormalK = 25f;
    			// A chance of -1 can never pass the roll, and this grade also has no rare slots.
    			res.Rare = -1f;
			break;
			case itemsGrade.Normal:
				res.countLSlot = 2;
		     	res.countLObjmin = 2;
    		 	res.countLObjmax = 8;
    		 
    		 	res.countNSlot = 1;
    		 	res.countNObjmin = 1;
    		 	res.countNObjmax = 2;
    		 
   			 	res.countRSlot = 1;
    			res.countRObjmin = 1;
    			res.countRObjmax = 2;
    		
    			res.LowK = 100f;
   			 	res.NormalK = 75f;
    			res.Rare = 10f;
			break;
			case  itemsGrade.Rare:
				res.countLSlot = 2;
		     	res.countLObjmin = 2;
    		 	res.countLObjmax = 8;
    		 
    		 	res.countNSlot = 2;
    		 	res.countNObjmin = 1;
    		 	res.countNObjmax = 2;
    		 
   			 	res.countRSlot = 1;
    			res.countRObjmin = 1;
    			res.countRObjmax = 2;
    		
    			res.LowK = 100f;
   			 	res.NormalK = 75f;
    			res.Rare = 50f;
			break;
		}
		return res;
	} 
	
	/// <summary>
	/// Items missing from the ItemsSetup dictionary, or with a grade outside these four, are left
	/// out. The serialized lists are replaced with fresh ones.
	/// </summary>
	void CollectItems()
	{
		items = ItemsSetup.Instance.itemsDictionary;
		mapGradeItems = new List<ItemType>();
		lowGradeItems = new List<ItemType>();
		normalGradeItems = new List<ItemType>();
		rareGradeItems = new List<ItemType>();
		
		foreach (ItemType it in Enum.GetValues(typeof(ItemType))) {
			if(items.ContainsKey(it)){
				if(items[it].Grade == itemsGrade.Map){
					mapGradeItems.Add(it);
				}
				else if(items[it].Grade == itemsGrade.Low){
					lowGradeItems.Add(it);
				}
				else if(items[it].Grade == itemsGrade.Normal){
					normalGradeItems.Add(it);
				}
				else if(items[it].Grade == itemsGrade.Rare){
					rareGradeItems.Add(it);
				}
			}
		}
 	}
	
	
	/// <summary>
	/// The list must not be empty. minCount equals maxCount, so each loot entry holds a fixed
	/// count.
	/// </summary>
	public Loot GenLoot(int min, int max, List<ItemType> list)
	{
		Loot loot = new Loot();
		loot.item = list[UnityEngine.Random.Range(0, list.Count)];
		loot.name = loot.item.ToString();
		// The integer Random.Range excludes its upper bound, so max + 1 lets a range of 1 to 2 yield
		// 1 or 2 and a range of 2 to 8 yield 2 to 8.
		loot.maxCount = UnityEngine.Random.Range(min, max + 1);
		loot.minCount = loot.maxCount;
		    
		return loot;
	}


    public List<Loot> GenerateLoot(itemsGrade grade)
	{
		List<Loot> lootlist = new List<Loot>();
		
		Chance c = GetChance(grade);
				
		 for (int i = 0; i < c.countLSlot; i++) {
        	 // Random.Range(0, 100) yields 0 to 99, so a chance K passes on K + 1 of 100 outcomes:
        	 // 100 always passes, 50 passes 51 times in 100, and a negative chance never passes.
        	 // For the Map grade, this means one low slot at 51%, one normal slot at 16% and one
        	 // rare slot at 6%.
        	 if (UnityEngine.Random.Range(0,100) <= c.LowK) {
           		 lootlist.Add(GenLoot(c.countLObjmin, c.countLObjmax,lowGradeItems));
         	 }   
        }
        
		for (int i = 0; i < c.countNSlot; i++) {
    	     if (UnityEngine.Random.Range(0,100) <= c.NormalK) {
        		 lootlist.Add(GenLoot(c.countNObjmin, c.countNObjmax,normalGradeItems));
        	}        
        }
        
		for (int i = 0; i < c.countRSlot; i++) {
			if (UnityEngine.Random.Range(0,100) <= c.Rare) {
                lootlist.Add(GenLoot(c.countRObjmin, c.countRObjmax,rareGradeItems));
             }
        }
		return lootlist;
	}


	/// <summary>
	/// Percent chances, slot counts and stack ranges for the low (L), normal (N) and rare (R)
	/// tiers, read by GenerateLoot.
	/// </summary>
	struct Chance
	{
		public float LowK;
        public int countLSlot;
        public int countLObjmin;
        public int countLObjmax;
        
        
        public float NormalK;
        public int countNSlot;
        public int countNObjmin;
        public int countNObjmax;
        
        public float Rare;
        public int countRSlot;
        public int countRObjmin;
        public int countRObjmax;
	} 

}
