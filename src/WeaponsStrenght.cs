/*
 * Wears down the held weapon and breaks it after a delay. Breaking subtracts damage from the
 * current weapon's durability. When durability reaches zero, the weapon's type is recorded and a
 * one-second timer starts. Update counts that timer down, then BreakWeapon refills durability,
 * equips fists, consumes the item and writes the loss to the loot journal. A single static
 * instance is found lazily through Instance.
 */
using UnityEngine;

public class WeaponsStrenght : MonoBehaviour
{
    private static WeaponsStrenght _instance;
    public WeaponController WC;
    public float strenght = 10f;
    public float strenghtMax = 10f;
    public ScreenItem screenItem;
    bool isBreaking;
    float breakTimer;
    ItemType brokenType;

    public static WeaponsStrenght Instance { 
        get {
            if (_instance == null && _instance == null) {
                _instance = FindObjectOfType<WeaponsStrenght> ();
            }
            return _instance;
        }
    }

    public void Start ()
    {
        if (WC == null) {
            // Falls back to a WeaponController on this object or its parents when none is
            // assigned.
            WC = GetComponentInParent<WeaponController> ();
        }
    }

    /// <summary>
    /// Fists never wear. Once durability reaches zero, isBreaking blocks further damage until BreakWeapon
    /// runs after the one-second timer.
    /// </summary>
    public void Breaking (float damage)
    {
        if (!isBreaking && GameController.Instance.weaponController.currentWeaponType != ItemType.Fists) {
            Weapon weapon = WeaponController.Instance.currentWeapon;
            weapon.durability -= damage;
            // For example, durability 3 hit for 5 drops to -2 and starts the break.
            if (weapon.durability <= 0) {
                weapon.isEnchanted = false;
                brokenType = weapon.itemType;
                isBreaking = true;
                breakTimer = 1;
            }

        }
        

    }

    public void UpdateScreenImage ()
    {

    }

    void BreakWeapon (ItemType it)
    {
        Weapon weapon = WeaponController.Instance.GetWeapon (it);
        weapon.durability = weapon.durabilityMax;
        GameController.Instance.Equip(ItemType.Fists);
        GameController.Instance.ConsumeItem (it);
        LootJournal.Instance.AddText (it.ToString () + " is broken", ItemsSetup.Instance.GetItemSprite (it));
        isBreaking = false;
    }

    public void Update ()
    {
        if (isBreaking) {
            breakTimer -= Time.deltaTime;
            // Strict comparison: with breakTimer at 1, the break fires on the first frame after
            // more than one second has passed.
            if (breakTimer < 0) {
                // The type is the one whose durability hit zero, even if another weapon is held now.
                BreakWeapon (brokenType);
            }
        }
    }

}
