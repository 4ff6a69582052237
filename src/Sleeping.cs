/*
 * Lets the player sleep inside this trigger when above the water level. The screen fades out and
 * in over six seconds, and health and energy are restored at the darkest point. Awake takes all UI
 * and world references from GameController, so that instance must be reachable by then. Sleeeep
 * starts the timer, and Update drives the fade and applies the restore exactly once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Sleeping : MonoBehaviour
{
    private DayNightSurvival daynight;
    private GameObject textSleeping;
    private GameObject btnSleep;
    private Image faderBlack1, faderBlack2;

    private float timer;

    private PlayerData pd;
    private bool restorePending;
    private float transparency;
    private float sleepTime = 3f;

    void Awake()
    {
        pd = GameController.Instance.playerData;
        timer = 0;
        daynight = GameController.Instance.daynight;
        textSleeping = GameController.Instance.textSleeping;
        faderBlack1 = GameController.Instance.faderBlack1;
        faderBlack2 =  GameController.Instance.faderBlack2;
        btnSleep = GameController.Instance.btnSleep;

        
    }

    public void Sleeeep()
    {
        // Six seconds is twice sleepTime, so the fade below is symmetric about its midpoint.
        timer =  6;
        textSleeping.SetActive(true);
        GameController.Instance.HideJOY();
        btnSleep.SetActive(false);
        GameController.Instance.cameraAnimator.SetTrigger("Sleep");

        restorePending = true;

        GameController.Instance.cooldown.StartCooldown(null, sleepTime);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Vector3 pos =col.transform.position;
            

            // Sleep is offered only when the player stands higher than the object named
            // WaterProDaytime.
            if (pos.y > GameObject.Find("WaterProDaytime").transform.position.y)
            {
                btnSleep.SetActive(true);
                // A listener is added on every entry, and exiting removes all of them, so repeated
                // entries do not stack calls.
                btnSleep.GetComponent<EventTrigger>().triggers[0].callback.AddListener((data) => {

                    Sleeeep();

                });
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            btnSleep.SetActive(false);
            btnSleep.GetComponent<EventTrigger>().triggers[0].callback.RemoveAllListeners();
        }
    }

    void Update()
    {

        if (timer > 0)
        {
            timer -= Time.deltaTime;

            // Runs from 1 to 0 over the first two seconds, stays at 0 for the middle two, then
            // returns to 1. For example, timer 6 gives 2, clamped to 1 (screen clear), timer 4
            // gives 0 (black), and timer 1 gives 1.
            transparency = Mathf.Abs(timer - sleepTime) - 1;

            if (transparency > 1)
                transparency = 1;

            else if (transparency < 0)
            {
                transparency = 0;
                // The flag makes the restore happen once, on the first fully black frame, and not
                // on every frame of it.
                if (restorePending)
                {
                    pd.ChangeHealth(pd.healthMax * 0.25f);
                    pd.ChangeMaxEnergy(pd.maxEnergyMax);
                    pd.ChangeEnergy(pd.energyMax);
                    daynight.AddTime(sleepTime * 0.1f);

                    restorePending = false;
                }
                
            }

            faderBlack1.color = new Color(0, 0, 0, 1 - transparency);
            faderBlack2.color = new Color(0, 0, 0, 1 - transparency);


            // Controls and the sleeping text come back only when the whole fade has finished.
            if (timer <= 0)
            {
                timer = 0;
                GameController.Instance.ShowJOY();
                textSleeping.SetActive(false);
            }
        }
    }
}
