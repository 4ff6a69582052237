/*
 * Fishing rod weapon that toggles a charged flag on each action. It releases automatically
 * whenever the player moves while the rod is selected and charged.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class FishingRod : Weapon {
    [Header("FishingRod")]
    public bool charged;
    FirstPersonController fps;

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

    /// <summary>
    /// Empty override, so no base break behaviour runs for the rod.
    /// </summary>
    public override void BreakWeapon ()
    {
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

        }
    }

    public override void Init ()
    {
        base.Init ();
        // Update reads fps every frame, so Init must run before the rod is updated.
        fps = GameController.Instance.playerController.fps;
    }

    void Update(){
      if(isSelected && charged && fps.isMoving){
        Release();
      }
    }

}
