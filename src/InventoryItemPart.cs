/*
 * Drives one inventory slot's UI and actions. Each time the slot is enabled, it refreshes its
 * durability bar, count label and enchantment crystal icon from the weapon and clothing
 * controllers. Clicks and use requests are sent by usingType either to game controller actions or
 * to transfers between the backpack views, the hot panel and a loot box. Enchanting opens a
 * confirmation window whose callback repairs and enchants the current weapon, consumes a magic
 * crystal, and then refreshes the equipped slot and the backpack crystal icons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemPart : InventoryItem
{
    /// <summary>
    /// Selects which action ItemClick and UseItem run for this slot.
    /// </summary>
    public ItemUsingType usingType;
    [Header("ItemPart")]
    public Image itemImage;
    [HideInInspector]
    public InventoryItemParent parent;
    /// <summary>
    /// Instance of the crystal prefab shown while the matching weapon is enchanted. It is null when
    /// no icon exists, so CheckCrystal creates it at most once and destroys it when the enchantment
    /// is gone.
    /// </summary>
    private GameObject crystalSprite;
    private Text _countText;
    private Image _durabilityBar;
    /// <summary>
    /// The setter writes the label before storing the value, so assigning count needs a child named
    /// Count that has a Text component.
    /// </summary>
    public override int count
    {
        get
        {
            return _count;
        }
        set
        {
            countText.text = value.ToString();
            _count = value;
        }
    }
    /// <summary>
    /// Toggles only the label component, so the stored count is kept while it is hidden.
    /// </summary>
    public override bool showCount
    {
        get
        {
            return _showCount;
        }
        set
        {
            countText.enabled = value;
            _showCount = value;
        }
    }
    /// <summary>
    /// Looked up once by the child name Count and cached for later calls.
    /// </summary>
    public Text countText
    {
        get
        {
            if (_countText == null)
                _countText = transform.Find("Count").GetComponent<Text>();
            return _countText;
        }
    }
    /// <summary>
    /// Cached in the same way as countText, from the child named Bar.
    /// </summary>
    public Image durabilityBar
    {
        get
        {
            if (_durabilityBar == null)
                _durabilityBar = transform.Find("Bar").GetComponent<Image>();
            return _durabilityBar;
        }
    }



    /// <summary>
    /// Runs each time the slot becomes active. TakeEnchant relies on this to refresh an equipped
    /// slot by turning it off and on again.
    /// </summary>
    void OnEnable()
    {
        UpdateInterface();
        CheckCrystal();
    }

    /// <summary>
    /// Weapons show the bar only when the weapon controller knows the type, that is when GetNumber
    /// returns zero or more. The fill is durability divided by its maximum, so 30 of 60 fills half.
    /// Clothes always show the bar from their controller entry, and all other classes hide it.
    /// </summary>
    public void UpdateInterface()
    {
        if (itemStats.itemClass == ItemClass.Weapon)
        {
            var weaponNumber = GameController.Instance.weaponController.GetNumber(itemStats.type);
            if (weaponNumber >= 0)
            {
                durabilityBar.gameObject.SetActive(true);
                var wpn = WeaponController.Instance.GetWeapon(weaponNumber);
                durabilityBar.fillAmount = wpn.durability / wpn.durabilityMax;
            }
            else
            {
                durabilityBar.gameObject.SetActive(false);
            }
        }
        else if (itemStats.itemClass == ItemClass.Clothes)
        {
            durabilityBar.gameObject.SetActive(true);
            durabilityBar.fillAmount = GameController.Instance.clothController.clothes[itemStats.type].Durability / GameController.Instance.clothController.clothes[itemStats.type].Stats.DurabilityMax;
        }
        else
        {
            durabilityBar.gameObject.SetActive(false);
        }

        // Count visibility is taken from the item stats on every refresh.
        showCount = itemStats.showCount;
    }

    /// <summary>
    /// In the click path, Eat, Use and Equip all fall through to Equip, while PlayPhrase, Wear and
    /// Enchant do nothing. UseItem instead gives each type its own method.
    /// </summary>
    public void ItemClick()
    {
        switch (usingType)
        {
            case ItemUsingType.Loot:
                Loot();
                break;
            case ItemUsingType.Poot:
                Poot();
                break;
            case ItemUsingType.Eat:
            case ItemUsingType.Use:
            case ItemUsingType.Equip:
                Equip();
                break;
            case ItemUsingType.PlayPhrase:
                break;
            case ItemUsingType.Wear:
                break;
            case ItemUsingType.Enchant:
                break;
            default:
                break;
        }
    }

    public void UseItem()
    {
        switch (usingType)
        {
            case ItemUsingType.Loot:
                Loot();
                break;
            case ItemUsingType.Poot:
                Poot();
                break;
            case ItemUsingType.Eat:
                Eat();
                break;
            case ItemUsingType.Use:
                Use();
                break;
            case ItemUsingType.Equip:
                Equip();
                break;
            case ItemUsingType.PlayPhrase:
                PlayPhrase();
                break;
            case ItemUsingType.Wear:
                Wear();
                break;
            case ItemUsingType.Enchant:
                Enchant();
                break;
            default:
                break;
        }
    }

    public void Eat()
    {
        GameController.Instance.Eat(type);
    }
    public void Use()
    {
        GameController.Instance.CreateItem(type);
    }
    public void Equip()
    {
        AnalyticsPack.Analytics.Instance.events.SurvivalGetItem((int)type);
        GameController.Instance.Equip(type);
    }
    public void PlayPhrase()
    {
    }
    /// <summary>
    /// Offers the whole stack to the backpack box view, which reports how much it took. That amount
    /// leaves the loot box only when the game controller allows looting, but the box view has
    /// already been updated either way.
    /// </summary>
    public void Loot()
    {
        var countLooted = 0;
        InventoryBackpackBox.Instance.UpdateItemCount(this.type, this.count, out countLooted);
        if (GameController.Instance.canloot)
        {
            BoxPack.Instance.RemoveItem(type, countLooted);
        }
        print("Loot " + type.ToString() + " " + countLooted);
    }
    /// <summary>
    /// Moves this stack the other way, from the player into the loot box.
    /// </summary>
    public void Poot()
    {
        var countPoot = 0;
        // Only the amount the box actually accepted is taken from both backpack views and the hot
        // panel, and only when the box reports success.
        var success = BoxPack.Instance.UpdateItemCount(type, this.count, out countPoot);
        if (success)
        {
            InventoryBackpack.Instance.RemoveItem(type, countPoot);
            InventoryBackpackBox.Instance.RemoveItem(type, countPoot);
            InventoryHotPanel.Instance.RemoveItem(type, countPoot);
        }
        print("Poot " + type.ToString() + " " + countPoot);
    }
    public void Wear()
    {
        GameController.Instance.Wear(type);
    }
    /// <summary>
    /// No window opens while fists are held. Otherwise accepting the confirmation window calls
    /// TakeEnchant.
    /// </summary>
    public void Enchant()
    {
        if (WeaponController.Instance.currentWeaponType != ItemType.Fists)
            ModalWindow.Instance.ShowWindow("This tool in your hands become magical. Are your sure that you want to do it ?", TakeEnchant);
    }
    /// <summary>
    /// Works on the weapon at currentWeaponId rather than on this slot's item. The weapon is fully
    /// repaired and marked enchanted before the crystal is consumed and the views are refreshed,
    /// and it is then equipped again by its item type.
    /// </summary>
    void TakeEnchant()
    {
        SoundManager.Instance.PlaySound("MagicCrystalEnchant");
        var weapon = GameController.Instance.weaponController.weapons[GameController.Instance.weaponController.currentWeaponId];
        weapon.durability = weapon.durabilityMax;   
        weapon.isEnchanted = true;
        GameController.Instance.ConsumeItem(ItemType.MagicCrystal);
        // Hiding and then showing the first equipped slot, when the panel holds one, re-runs its
        // OnEnable, so its durability bar and crystal icon pick up the repair and the enchantment.
        if (InventoryEquipped.Instance.itemsDictionary.Count > 0)
        {
            InventoryEquipped.Instance.itemsDictionary.ElementAt(0).Value.gameObject.SetActive(false);
            InventoryEquipped.Instance.itemsDictionary.ElementAt(0).Value.gameObject.SetActive(true);
        }
        InventoryBackpack.Instance.CheckAllCrystals();
        // Logs this slot's type, while the weapon's type is the one equipped on the next line.
        AnalyticsPack.Analytics.Instance.events.SurvivalGetItem((int)type);
        GameController.Instance.Equip(weapon.itemType);
        print("cast spell on " + weapon.itemType.ToString());
    }
    /// <summary>
    /// Scans every weapon entry that has this slot's type. An enchanted match adds the icon once,
    /// and an unenchanted match removes it. Non-weapon items are left untouched.
    /// </summary>
    public void CheckCrystal()
    {
        if (itemStats.itemClass == ItemClass.Weapon)
        {
            foreach (var w in GameController.Instance.weaponController.weapons)
            {
                if (w.itemType == type)
                {
                    if (w.isEnchanted)
                    {
                        if (crystalSprite == null)
                        {
                            crystalSprite = GameObject.Instantiate(GameController.Instance.crystalSpritePrefab, Vector3.zero, Quaternion.identity);
                            // Parenting happens after creation, so the local position that follows
                            // places the icon at an offset of (21, -21) from this slot.
                            crystalSprite.transform.SetParent(transform);
                            crystalSprite.transform.localPosition = new Vector3(21, -21, 0);
                        }
                    }
                    else if (crystalSprite != null)
                    {
                        Destroy(crystalSprite);
                        crystalSprite = null;
                    }
                }
            }
        }
    }
}
