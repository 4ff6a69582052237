/*
 * Melee weapon whose interface update blanks the durability percentage text.
 */
using UnityEngine;

public class UnbreakableMeleeWeapon : MeleeWeapon
{
    public override void UpdateInterface ()
    {
        base.UpdateInterface ();
        wc.weaponPercentText.text = string.Empty;
    }
}
