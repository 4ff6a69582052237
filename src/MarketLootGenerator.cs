/*
 * On Start, picks size distinct random entries from loots, copies them and rolls each copy's
 * quantity. It then passes the list to the BuyResource on the same object and refreshes it.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BuyResource))]
public class MarketLootGenerator : MonoBehaviour {
    public List<Loot> loots;
    public int size;
    
    // Use this for initialization
	void Start () {
        GenerateNew();
    }
	
	public void GenerateNew () {
        List<Loot> newLoots = new List<Loot>();

        List<Loot> toTake = new List<Loot>( loots );

        // size must not exceed loots.Count; otherwise toTake empties and toTake[next] throws.
        for(int i = 0; i < size; i++) {
            int next = Random.Range( 0, toTake.Count );

            // The copy keeps the templates in loots unchanged by the quantity roll below.
            Loot temp = new Loot();
            temp.item = toTake[next].item;
            temp.minCount = toTake[next].minCount;
            temp.maxCount = toTake[next].maxCount;
            temp.chance = toTake[next].chance;

            newLoots.Add( temp );
            toTake.RemoveAt( next );
        }

        foreach(Loot l in newLoots) {
            int newRandomCount = l.minCount;
            // Each unit above minCount is added with chance percent; with min 2, max 5 and chance
            // 50, three rolls give a result from 2 to 5. Range(0, 100) yields 0 to 99, so chance
            // 100 always adds.
            for(int i = l.minCount + 1; i <= l.maxCount; i++) {
                if ( Random.Range( 0, 100 ) < l.chance )
                    newRandomCount++;
            }
            // The count is fixed by setting min and max equal and chance to zero.
            l.minCount = newRandomCount;
            l.maxCount = newRandomCount;
            l.chance = 0;
        }

        GetComponent<BuyResource>().loots = newLoots;
        GetComponent<BuyResource>().UpdateItem();
        
    }
}
