/*
 * Implements a melee weapon. Selecting it stretches the shared melee box trigger to
 * actionDistance. Each action hits a bot found in the weapon trigger, or a tree if there is no
 * bot, then spends energy equal to weight. The interface shows durability as a rounded-up percent
 * and clears the reload text.
 */
using System.Linq;
using UnityEngine;

public class MeleeWeapon : Weapon {
    public override void UpdateInterface()
    {
        base.UpdateInterface();
        wc.weaponReloadStats.text = string.Empty;
        // CeilToInt rounds up, so 99.2 of 100 shows 100%.
        wc.weaponPercentText.text = Mathf.CeilToInt(100 * (durability / durabilityMax)).ToString() + "%";
    }

    public override void Select()
    {
        base.Select();
        var box = (BoxCollider)wc.meleeTrigger;

        // Depth equals actionDistance with center (actionDistance - 1) / 2: with 3 the box spans z
        // from -0.5 to 2.5.
        box.size = new Vector3(box.size.x, box.size.y, actionDistance);
        box.center = new Vector3(0, 0, (actionDistance - 1) / 2);
    }

	public override bool OnAction()
	{
	    base.OnAction();

        bool miss = true;

		WeaponTrigger trig = wc.trigger;

		if (trig.objects.Count > 0) {

			var bot = trig.GetComponentInTrigger<BotController>();
            var tree = trig.GetComponentInTrigger<TreeController>();
            // A bot takes priority; a tree is hit only when no bot is in the trigger.
            if (bot != null)
            {
                if (bot != null)
                {
                    miss = false;
					// Bot damage is random between 75% and 100% of damage, which is already
					// doubled when enchanted.
					float hitDamage = Random.Range(damage * 0.75f, damage);
					if (bot.GetHit(hitDamage)) trig.RemoveItem(bot.gameObject);
				}
            } else
            if (tree != null)
            {
                if (tree != null)
                {
                    miss = false;
                    // Tree damage uses baseDamage with the raw coefficients, weighted by the
                    // tree's armor classes: baseDamage 2, coefW 1 and ArmorClassW 3 with other
                    // classes 0 gives 6.
                    float wood = baseDamage * damageCoefW;
                    float stone = baseDamage * damageCoefS;
                    float biom = baseDamage * damageCoefB;
                    float fur = baseDamage * damageCoefF;

                    float val = tree.ArmorClassW * wood +
                                tree.ArmorClassS * stone +
                                tree.ArmorClassB * biom +
                                tree.ArmorClassF * fur;

                    // Targets reported as finished by their hit call are removed from the trigger
                    // list.
                    if (tree.ChangeHealth(-val))
                    {
                        trig.RemoveItem(tree.gameObject);
                    }

                }
            } 
		}
		// Energy is spent on every action, hit or miss.
		pc.playerData.ChangeEnergy (-weight);

		return !miss;
	
	}

    public override void AfterAction()
    {
        base.AfterAction();
    }

    public override bool CanAction()
    {
        return base.CanAction();
    }

    public override void Release()
    {
        base.Release();
    }
}
