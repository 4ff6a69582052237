/*
 * Grants a shop reward of five units of one of four resource types picked at random, then
 * refreshes the market's current page and logs an analytics event.
 */
using UnityEngine;

public class RewardManager : MonoBehaviour
{
	#region Singleton
	private static RewardManager _instance;

	public static RewardManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = GameObject.FindObjectOfType<RewardManager>();
			
			return _instance;
		}
	}
	#endregion

	#region Fields
	public FieldMarket item;
	#endregion

	#region Public
	public void AddResources()
	{
		// Integer Range excludes the upper bound, so values run 0 to 3, one per resource.
		int randomResource = Random.Range(0, 4);

		if (randomResource == 0)
		{
			GameController.Instance.LootTheItem(ItemType.Stone, 5, false);
		}
		else if (randomResource == 1)
		{
			GameController.Instance.LootTheItem(ItemType.Wood, 5, false);
		}
		else if (randomResource == 2)
		{
			GameController.Instance.LootTheItem(ItemType.Leaf, 5, false);
		}
		else
		if (randomResource == 3)
		{
			GameController.Instance.LootTheItem(ItemType.Fish, 5, false);
		}

		// Redraws the page already shown so the new counts appear.
		MarketContainer.Instance.ChangePage(MarketContainer.Instance.numPage);


		FlurryManager.Instance.pSetEventStr("Reward Shop Earned");
	}
	#endregion
}
