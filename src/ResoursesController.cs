/*
 * Copies backpack counts of wood, stone, leaf and fish and the game controller's total into UI
 * texts, re-reading them every frame so labels follow changes without events.
 */
using UnityEngine;
using UnityEngine.UI;


public class ResoursesController : MonoBehaviour
{
	#region Fields
	public FieldMarket item;
	public Text countTree;
	public Text countStone;
	public Text countLeafs;
	public Text countFish;
	public Text countCount;
	#endregion

	#region Unity lifecycle
	private void Update()
	{
		countTree.text = InventoryBackpack.Instance.GetItemCount(ItemType.Wood).ToString();
		countStone.text = InventoryBackpack.Instance.GetItemCount(ItemType.Stone).ToString();
		countLeafs.text = InventoryBackpack.Instance.GetItemCount(ItemType.Leaf).ToString();
		countFish.text = InventoryBackpack.Instance.GetItemCount(ItemType.Fish).ToString();
		// Format "0" shows the total with no decimal places.
		countCount.text = GameController.Instance.totalCount.ToString("0");
	}

	#endregion
}
