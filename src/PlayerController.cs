/*
 * Drives the player's game-level state: money loaded from saved preferences, hit and death
 * handling, and the win and lose screens, which pause the game. It also tracks which crafting
 * objects the player is standing inside. Damage and energy costs are passed on to the PlayerData
 * component. Trigger enter and exit events keep the crafting list current.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using System.Collections.Generic;

[RequireComponent(typeof(FirstPersonController))]
public class PlayerController : MonoBehaviour
{
    public AudioSource getHitSound;

    /// <summary>
    /// Cleared by Death, Win and Lose. PlayerData checks it so that Death runs only once.
    /// </summary>
    public bool isActive;
    public int money;
    private WeaponController wc;
    public PlayerData playerData;
    public float weight;
    public UnityEngine.UI.Text[] wtxt;
    public FirstPersonController fps;
    public bool inboat;
    public List<CraftingObject> craftingObjects;
    void Awake()
    {
        isActive = true;
        wc = GetComponent<WeaponController>();
        // A new player with no saved "money" key starts with 300.
        money = PlayerPrefs.HasKey("money") == false ? 300 : PlayerPrefs.GetInt("money");
        fps = GetComponent<FirstPersonController>();
        craftingObjects = new List<CraftingObject>();
        UpdateScore();
    }

    public void GetHit(float damage)
    {
        getHitSound.Play();
        playerData.ChangeHealth(-damage);
    }

    public void OnJump()
    {
        playerData.ChangeEnergy(-6);
    }

    public void UpdMissionGUI()
    {
    }

    public void UpdateScore()
    {
    }

    void Update()
    {
        // Runs the periodic GUI and water updates once every 20 frames rather than every frame.
        if (Time.frameCount % 20 == 0)
        {
            UpdateMissionGUI();
            WaterSlowUpd();
        }
    }

    public void UpdateMissionGUI()
    {
    }

    public void Death(string reason)
    {
        isActive = false;
        Debug.LogWarning("YOU DIE!");
        // The sound source is looked up by the object name "sndDie" on each death. Lose then shows
        // the lose screen and stops time.
        GameObject.Find("sndDie").GetComponent<AudioSource>().Play();
        Lose();
    }

    public void HideGameGUI()
    {
        GameObject.Find("Game").SetActive(false);
    }

    public void Win()
    {
        isActive = false;
        Debug.LogWarning("YOU WIN!");
        // Win shows the win screen and also pauses the game by setting the timescale to zero.
        GameController.Instance.ScreenWin.SetActive(true);
        GameController.Instance.HideJOY();
        Time.timeScale = 0;
    }

    public void Lose()
    {
        isActive = false;
        Debug.LogWarning("YOU LOSE!");
        GameController.Instance.ScreenLose.SetActive(true);
        GameController.Instance.HideJOY();
        Time.timeScale = 0;

    }

    public void StopAll()
    {
    }

    public void StartAll()
    {
    }

    public void WaterSlowUpd()
    {
    }

    /// <summary>
    /// Returns the list index of the first nearby crafting object whose current type matches, or -1
    /// when none does.
    /// </summary>
    public int GetCraftingObject(ItemType type)
    {
        for (int i = 0; i < craftingObjects.Count; i++)
        {
            if (craftingObjects[i].currentType == type)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Adds the object each time its trigger is entered. The matching Remove on exit takes out one
    /// occurrence.
    /// </summary>
    public void OnTriggerEnter(Collider Coll)
    {
        if (Coll.gameObject.GetComponent<CraftingObject>())
        {
            craftingObjects.Add((Coll.GetComponent<CraftingObject>()));
        }
    }

    public void OnTriggerExit(Collider Coll)
    {
        if (Coll.gameObject.GetComponent<CraftingObject>())
        {
            craftingObjects.Remove((Coll.GetComponent<CraftingObject>()));
        }
    }
}
