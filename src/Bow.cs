/*
 * Bow weapon that switches between a loaded and a fired state on each action. When loading, it
 * spawns an arrow prefab parented at arrowPlace. When firing, it shoots that arrow and consumes
 * one arrowType item.
 */
using UnityEngine;

public class Bow : Weapon {
    [Header("Bow")]
    public bool charged;
    public ItemType arrowType;
    public GameObject arrowPrefab;
    public Transform arrowPlace;
    /// <summary>
    /// Arrow spawned by the last uncharged BeforeAction; the charged branch shoots this instance,
    /// so one must exist by then.
    /// </summary>
    GameObject arrowObject;

    public override void UpdateInterface ()
    {
        base.UpdateInterface ();
        wc.weaponReloadStats.text = InventoryBackpack.Instance.GetItemCount(arrowType).ToString();
        // Rounds the durability share up, e.g. 7.1 of 20 gives 35.5, which is shown as 36%.
        wc.weaponPercentText.text = Mathf.CeilToInt(100*(durability / durabilityMax)).ToString() + "%";
    }

    public override bool OnAction ()
    {
        base.OnAction ();
        if(!charged)
        {
            charged = true;
        }
        else
        {
            charged = false;
        }
        return true;
    }

    protected override void ActionSound ()
    {
        if(charged)
        {
        }
    }

    public override void BeforeAction ()
    {
        base.BeforeAction ();
        if(!charged)
        {
            arrowObject = Instantiate(arrowPrefab, arrowPlace.position, arrowPlace.rotation);
            arrowObject.transform.parent = arrowPlace;
            arrowObject.transform.localPosition = Vector3.zero;
            arrowObject.transform.localRotation = Quaternion.identity;
        }
        else
        {
            Arrow arrow = arrowObject.GetComponentInChildren<Arrow>();
            arrow.Shoot();
            GameController.Instance.ConsumeItem(arrowType);
        }
    }

}
