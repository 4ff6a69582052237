/*
 * Every spawntime seconds, adds a fresh copy of each Loot entry in loots to the LootItem that
 * RequireComponent guarantees on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LootItem))]
public class ResourceGenerator : MonoBehaviour
{

	
	public List<Loot> loots;	
	private float spawnTimer;
	public float spawntime =5f;
	// Use this for initialization
	void Start ()
	{		
		spawnTimer = spawntime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		spawnTimer-=Time.deltaTime;
		if (spawnTimer<0)
		{
			// Resets the timer instead of carrying over the overshoot.
			spawnTimer = spawntime;
			AddResources();
		}
	}


	public void AddResources(){

		LootItem loot = GetComponent<LootItem>();
		for(int i=0;i<loots.Count;i++)		
		{
			
			loot.AddLoot(loots[i].GetCopy());
		}
	}
}
