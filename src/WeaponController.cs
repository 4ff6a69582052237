/*
 * Manages weapons scene-wide and is found lazily through Instance. It tracks the current weapon by
 * index into weapons. While isFire is set, each frame starts the current weapon's action whenever
 * it is selected, ready and allows it. Changing weapons deselects the old one, selects the new
 * one, triggers change animations, closes the inventory and updates the enchant particles and
 * icon. Loot-tagged colliders entering or leaving its trigger are forwarded to GameController.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WeaponController : MonoBehaviour {
	private static WeaponController _instance;

    [Header("References")]
    public FireFlare fireFlare;
    public WeaponTrigger trigger;
    public Collider meleeTrigger;
    public GameObject bloodPrefab;
    public Animator handAnimator;
    public Animator cameraAnimator;
    public Weapon[] weapons;

    [Header("References/Interface")]
    public Text weaponReloadStats;
    public Image weaponImage;
    public Image weaponDurabilityBar;
    public Text weaponPercentText;

    [Header("Stats")]
    public int currentWeaponId;
    public bool isFire;
    public bool isAttacking;


	GameController gameController;

	public static WeaponController Instance
	{
		get{
			if (_instance == null) {
				_instance = FindObjectOfType<WeaponController> ();
			}
			return _instance;
		}

	}

    void Awake()
    {
        gameController = GameController.Instance;

        // Weapon models start hidden until a weapon is selected.
        foreach(Weapon weapon in weapons){
            if(weapon.weaponModelObject!=null)
            {weapon.weaponModelObject.SetActive(false);}
        }
    }

    void Update()
    {
        // Holding fire repeats actions: once the previous coroutine restores canFire, the next
        // frame starts another.
        if (isFire && currentWeapon.isSelected && currentWeapon.canFire && currentWeapon.CanAction())
        {
            currentWeapon.Action();
        }

    }
    
    public Weapon GetWeapon(ItemType itemType) {
        
        for (int i = 0; i < weapons.Count(); i++) {
            if (weapons[i].itemType == itemType) {
                return weapons[i];
            }
        }
        return null;
    }

    public Weapon GetWeapon(int id) {
        return weapons[id];
    }

    public ItemType currentWeaponType{
        get{
            return currentWeapon.itemType;
        }
    }

    public Weapon currentWeapon{
        get{
            // currentWeaponId must index weapons; its default 0 makes the first entry current
            // before any change.
            return weapons[currentWeaponId];
        }
    }

    public void SetFire(bool on){
        isFire = on;
        if(!on){
            // Letting go of fire calls Release on the current weapon.
            currentWeapon.Release();
        }
    }

    public void Fire(){
        weapons[currentWeaponId].Action();
    }

    public void SwitchMeleeTrigger(bool on){
        meleeTrigger.enabled = on;
    }

    public void ChangeWeaponTo(ItemType type) {
        int id = GetNumber(type);
        // GetNumber returns -1 for a type not in weapons; that is logged and the weapon stays
        // unchanged.
        if (id >= 0) {
            ChangeWeaponTo(id);
        } else {
            Debug.LogError("Weapon not found");
        }
    }

    public void UpdateInterface(){
        currentWeapon.UpdateInterface();
    }

    public int GetNumber(ItemType type) {
        for (int i = 0; i < weapons.Count(); i++) {
            if (weapons[i].itemType == type) {
                return i;
            }
        }
        return -1;
    }

    // Changes current weapon to the new with specified ID
    public void ChangeWeaponTo(int id){

        // Deselect runs before the id changes so the old weapon's model is hidden.
        currentWeapon.Deselect();

        currentWeaponId = id;

        currentWeapon.Select();

        cameraAnimator.SetTrigger("ChangeWeapon");
        handAnimator.SetTrigger("ChangeWeapon");

        gameController.CloseInventory();
        // Re-targets the enchant particles to the newly selected weapon's model.
        MagicWeaponParticles.Instance.ChangeWeaponTo(currentWeapon);
        weaponImage.sprite = ItemsSetup.Instance.GetItemSprite(currentWeapon.itemType);
        currentWeapon.UpdateInterface();
    }

    public void OnTriggerEnter(Collider other){
        if(other.tag == "Loot"){
            gameController.ProcessLoot(other, true);
        }
    }

    public void OnTriggerExit(Collider other){
        if(other.tag == "Loot"){
            gameController.ProcessLoot(other, false);
        }
    }
}
