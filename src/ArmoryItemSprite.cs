/*
 * Displays one worn clothing slot as an Image with a durability bar and lets a click take the item
 * off. UpdateSprites runs on enable and after a removal; it falls back to Fists when the cloth
 * controller no longer lists the slot as worn, and it shows the bar only for a real item. Onclick
 * acts only when the slot is worn, the item is not a bag and the backpack has room for one item.
 * It then removes the cloth and returns it to the inventory.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ArmoryItemSprite : MonoBehaviour
{
	public Sprite sprite
	{
		get => GetComponent<Image>().sprite;
		set => GetComponent<Image>().sprite = value;
	}

	public Sprite emptySprite;
	public Image DurabilityBar;
	public ItemType Type = ItemType.Fists;
	public Slot slot;

	private void OnEnable ()
	{
		UpdateSprites();
	}

	public void UpdateSprites()
	{
		if(Type != ItemType.Fists && !GameController.Instance.clothController.weared.ContainsKey(slot))
		{
			print(Type + " " + slot.ToString() + " not found. Remove");
			Type = ItemType.Fists;
			sprite = emptySprite;
		}

		if (Type != ItemType.Fists)
		{
			DurabilityBar.gameObject.SetActive(true);
			// The fill is current durability over maximum durability, so 30 of 120 gives 0.25.
			DurabilityBar.fillAmount = GameController.Instance.clothController.clothes[Type].Durability / GameController.Instance.clothController.clothes[Type].Stats.DurabilityMax;
		}
		else
		{
			DurabilityBar.gameObject.SetActive(false);
		}
	}

	public void Onclick ()
	{
		if (GameController.Instance.clothController.weared.ContainsKey(slot))
		{
			var sStats = ItemsSetup.Instance.GetStats(Type) as ClothesStats;
			if(sStats.slot == Slot.bag)
			{
				print("рюкзак снять нельзя");
				return;
			}

			if (Type!=ItemType.Fists&&

			InventoryBackpack.Instance.FreeSpaceForItem(Type)>= 1 )
			{
				print("unwear by interface "+Type);
				sprite = emptySprite;

				GameController.Instance.clothController.RemoveCloth(sStats);
				GameController.Instance.LootTheItem(Type, 1, true);
				GameController.Instance.playerData.ChangeMaxStats(-sStats.AddHealth, -sStats.AddEnergy,
					-sStats.AddWarm, -sStats.WarmCoaf,0f, -sStats.BagSlotAdd);
				Type = ItemType.Fists;
				UpdateSprites();
			}
		}
	}
}
