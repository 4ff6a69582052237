/*
 * Serves as the base weapon component. An action runs as a coroutine that fires animation
 * triggers, waits actionDelay of actionTime, and calls the overridable OnAction to resolve the
 * hit. It then wears durability on success, plays a hit or miss sound, and waits out the rest
 * before canFire is restored. Enchanted weapons double damage, resource coefficients and wear.
 * When durability runs out, one item of the type is removed and the controller switches to fists
 * if none remains.
 */
using System.Security.Policy;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class Weapon : MonoBehaviour {
    public bool isSelected;
    public bool isEnchanted;

    public GameObject weaponModelObject;

    [Header("Анимация")]
    public Animator weaponAnimator;
    public AnimationType animationType;

    [Header("Другое")]
    public Skills skillRecipe;
    public ItemType itemType;

    [Header("Звуки")]
    public AudioClip[] soundActions;
    public AudioClip[] soundMiss;

    protected WeaponController wc;
    protected PlayerController pc;
    protected AudioSource sound;

    /// <summary>
    /// Cleared while TheAction runs; WeaponController checks it before starting another action.
    /// </summary>
    public bool canFire = true;
    public bool actionDone = true;

    [Header("Статы оружия")]
    public float baseDamage = 1;
    public float _durability = 100;

    [SerializeField]
    protected float _durabilityOnUse = 1;

    [SerializeField]
    protected float _durabilityOnCraft = 5;

    public float durabilityMax = 100;
    public float damageCoefA = 1;

    [SerializeField]
    protected float damageCoefW = 1;

    [SerializeField]
    protected float damageCoefS = 1;

    [SerializeField]
    protected float damageCoefB = 1;

    [SerializeField]
    protected float damageCoefF = 1;

    [Tooltip("Как много тратится энергии при атаке")]
    public float weight = 10;

    public float actionDistance = 100;
    public float actionTime = 1;
    
    [Range(0,1)]
    public float actionDelay = 0.5f;

    private float attackTimer;

    [HideInInspector]
    protected float _damage;

    protected enum WeaponSounds
    {
        Action,
        Miss
    }

    public float durability
    {
        get
        {
            return _durability;
        }
        set
        {
            // Every write refreshes the hot panel, including the reset in BreakWeapon.
            _durability = value;
            InventoryHotPanel.Instance.UpdateUI();
        }
    }

    public float durabilityOnUse
    {
        get
        {
            float _amount = _durabilityOnUse;
            // Wear per use scales by the skill multiplier and doubles when enchanted: base 1 with
            // multiplier 0.5, enchanted, gives 1.
            _amount *= SkillController.Instance.Get3xValue(skillRecipe);
            if (isEnchanted)
            {
                _amount *= 2;
            }
            return _amount;
        }
    }

    public float durabilityOnCraft
    {
        get
        {
            float _amount = _durabilityOnCraft;
            _amount *= SkillController.Instance.Get3xValue(skillRecipe);
            if (isEnchanted)
            {
                _amount *= 2;
            }
            return _amount;
        }
    }

    public float resourcesCoafW {
        get {
            float val = damageCoefW;
            if (isEnchanted) {
                val *= 2;
            }
            return val;
        }
    }
    public float resourcesCoafS {
        get {
            float val = damageCoefS;
            if (isEnchanted) {
                val *= 2;
            }
            return val;
        }
    }
    public float resourcesCoafB {
        get {
            float val = damageCoefB;
            if (isEnchanted) {
                val *= 2;
            }
            return val;
        }
    }
    public float resourcesCoafF {
        get {
            float val = damageCoefF;
            if (isEnchanted) {
                val *= 2;
            }
            return val;
        }
    }

    public float damage{
        get{
            float val = _damage;
            if (isEnchanted) {
                val *= 2;
            }
            return val;
        }
        set{
            _damage = value;
        }
    }

    void Awake(){
        Init();
    }

    public virtual void Init(){
        // Stores baseDamage times damageCoefA; the getter doubles on read when enchanted, so 5 and
        // 2 give 10, or 20 enchanted.
        damage = baseDamage * damageCoefA;
        sound = GetComponent<AudioSource>();
        wc =  WeaponController.Instance;
        // WeaponController and GameController instances must be available when Awake runs.
        pc =  GameController.Instance.playerController;
    }

    public virtual void UpdateInterface(){
        wc.weaponDurabilityBar.fillAmount = durability / durabilityMax;
    }

    public virtual void Select(){
        isSelected = true;
        weaponModelObject.SetActive(true);

        // Animators choose the weapon's animation set from animationType as an integer.
        if(wc.handAnimator){wc.handAnimator.SetInteger ("Weapon", (int)animationType);}
        if(wc.cameraAnimator){wc.cameraAnimator.SetInteger ("Weapon",  (int)animationType);}
    }

    public virtual void Deselect(){
        isSelected = false;
        weaponModelObject.SetActive(false);
    }

	public void Action(){
		StartCoroutine(TheAction());
	}

	IEnumerator TheAction()
	{
		canFire = false;

        BeforeAction();
        UpdateInterface();

        // With actionTime 1 and actionDelay 0.5, the hit resolves 0.5 s after the animation starts
        // and canFire returns 0.5 s later.
        yield return new WaitForSeconds(actionTime * actionDelay);

        // successfulAttack must be set here, before BreakWeapon and ActionSound read it.
        successfulAttack = OnAction();
		BreakWeapon();

        UpdateInterface();
        ActionSound();
        yield return new WaitForSeconds(actionTime * (1 - actionDelay));

        canFire = true;
        AfterAction();
        UpdateInterface();
    }

	public virtual void Release()
    {
	}

    public virtual bool CanAction() {
        return true;
    }

    public virtual void BeforeAction()
    {
        if(wc.handAnimator){wc.handAnimator.SetTrigger("Action");}
        if(wc.cameraAnimator){wc.cameraAnimator.SetTrigger("Action");}
        if(weaponAnimator){weaponAnimator.SetTrigger("Action");}
    }

    // Returns successfulAttack
    public virtual bool OnAction() {return false;}
    public virtual void AfterAction() {}

	protected bool successfulAttack;

    // Breaks weapon durability.
    // Try to call in Action.
    public virtual void BreakWeapon() {
        if (successfulAttack){
            durability -= durabilityOnUse;
            if (durability <= 0) {
                // Running out resets durability to full for the next item of this type in the
                // inventory.
                durability = durabilityMax;
                InventoryBackpack.Instance.RemoveItem(itemType, 1);
                InventoryHotPanel.Instance.RemoveItem(itemType, 1);
                LootJournal.Instance.AddText(itemType.ToString() + " is broken", ItemsSetup.Instance.GetItemSprite(itemType));
                // Falls back to fists if this is the held weapon and no copy remains in the
                // backpack.
                if(WeaponController.Instance.currentWeapon.itemType == itemType && !InventoryBackpack.Instance.HaveItem(itemType)){
                WeaponController.Instance.ChangeWeaponTo(ItemType.Fists);
                }
            }
        }
    }

    protected virtual void ActionSound() {
        if (successfulAttack) {
            PlayActionSound(Weapon.WeaponSounds.Action);
        } else {
            PlayActionSound(Weapon.WeaponSounds.Miss);
        }
    }

    protected virtual void PlayActionSound(WeaponSounds snd) {
        switch (snd) {
            case WeaponSounds.Action:
                // With an empty clip array, the source replays whatever clip it already holds.
                if (soundActions.Length > 0) {
                    sound.clip = soundActions[Random.Range(0, soundActions.Length)];
                }
                break;
            case WeaponSounds.Miss:
                if (soundMiss.Length > 0) {
                    sound.clip = soundMiss[Random.Range(0, soundMiss.Length)];
                }
                break;
        }
        sound.Play();
    }
}
