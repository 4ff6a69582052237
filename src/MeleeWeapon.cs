using System.Linq;
using UnityEngine;

public class MeleeWeapon : Weapon {
    public override void UpdateInterface()
    {
        base.UpdateInterface();
        wc.weaponReloadStats.text = string.Empty;
        // Percent is rounded up, so any remaining durability shows at least 1%.
        wc.weaponPercentText.text = Mathf.CeilToInt(100 * (durability / durabilityMax)).ToString() + "%";
    }

    public override void Select()
    {
        base.Select();
        var box = (BoxCollider)wc.meleeTrigger;

        // Stretches the melee trigger to actionDistance, with its centre offset by (actionDistance
        // - 1) / 2. Example: distance 3 gives centre z 1.
        box.size = new Vector3(box.size.x, box.size.y, actionDistance);
        box.center = new Vector3(0, 0, (actionDistance - 1) / 2);
    }

	public override bool OnAction()
	{
	    base.OnAction();

        bool miss = true;

		WeaponTrigger trig = wc.trigger;

		if (trig.objects.Count > 0) {

			var armyBot = trig.GetComponentInTrigger<BotController>();
            var objB = trig.GetComponentInTrigger<TreeController>();
            if (armyBot != null)
            {
                if (armyBot != null)
                {
                    miss = false;
					float ch = Random.Range(damage * 0.75f, damage);
					if (armyBot.GetHit(ch)) trig.RemoveItem(armyBot.gameObject);
				}
            } else
            if (objB != null)
            {
                if (objB != null)
                {
                    miss = false;
                    float wood = baseDamage * damageCoefW;
                    float stone = baseDamage * damageCoefS;
                    float biom = baseDamage * damageCoefB;
                    float fur = baseDamage * damageCoefF;

                    // Each armor class weighs its own damage kind. Example: baseDamage 10, wood
                    // coefficient 2, ArmorClassW 1 and the rest 0 gives 20.
                    float val = objB.ArmorClassW * wood +
                                objB.ArmorClassS * stone +
                                objB.ArmorClassB * biom +
                                objB.ArmorClassF * fur;

                    if (objB.ChangeHealth(-val))
                    {
                        // A tree whose health runs out is removed from the trigger list so it is
                        // not hit again.
                        trig.RemoveItem(objB.gameObject);
                    }

                }
            } 
		}
		// Energy is spent on every swing, hit or miss.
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
