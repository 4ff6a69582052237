/*
 * Simulates the player's survival stats: health, energy and its cap, fullness, oxygen, water and a
 * signed warmth value. It also tracks XP, level and score, and mirrors every value onto its UI
 * bars. Awake fills each stat to its maximum. Start caches the player and clothing controllers,
 * which the damage and warmth code relies on. UpdateStats is the per-step tick: it applies cached
 * per-step rates, turns empty stats into health damage, clamps everything and posts journal
 * warnings on timers. The Change* methods apply one-off changes from food, hits and upgrades
 * through the same clamp-and-display methods.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using FYFY_plugins.PointerManager;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class PlayerData : MonoBehaviour
{
    private const float LOW_HEALTH_INFO_TIME = 15;

    /// <summary>
    /// Health as of the last change that moved it. ChangeHealth compares against it to detect a
    /// real change.
    /// </summary>
    public float lastHealth;
    public int Score;

    public GameState gameState;

    public RecipeList recList;

    /// <summary>
    /// Per-step amounts cached by the regen properties below. A value of 0 means not computed yet.
    /// </summary>
    float energyRegenStore;

    public string maxEnergyText;
    float maxEnergyRegenStore;

    float maxEnergyTimer;
    float fulnessRegenStore;

    /// <summary>
    /// Counts down while fullness is low. A hunger message is posted each time it reaches zero.
    /// </summary>
    public float hungryTimer;

    float oxygenUnderRegenStore;
    float oxygenOverRegenStore;

    float waterRegenStore;

    [Header("Inventory")]
    public InventoryStats inventoryStats;

    [Header("Параметры игрока")]
    public int playerXPtogetLVL;
    public int playerXPtogetLVLprev;

    [Header("Warm2")]
    public float warm2Current;
    public bool nearFire;
    public bool warmHypothermia;
    /// <summary>
    /// Counts time spent at extreme warmth. It is set to warmTime - 1 whenever warmth is moderate.
    /// </summary>
    public float warmTimer = -1;

    [HideInInspector]
    int _scores;
    [HideInInspector]
    int _playerXP;
    [HideInInspector]
    int _playerLVL;

    [Header("Stats")]
    public float healthMax;
    public float healthCurrent;
    public float energyMax;
    public float energyCurrent;
    public float maxEnergyMax;
    public float maxEnergyCurrent;
    public float fulnessMax;
    public float fulnessCurrent;
    public float oxygenMax;
    public float oxygenCurrent;
    public float waterMax;
    public float waterCurrent;

    [Header("References")]
    public UnderwaterCamera underwaterCamera;
    public Animator redEffectAnimator;
    public Text scoreText;
    public Text scoreMarketText;
    public Text levelText;

    [Header("References/bar")]
    public StatBar barHealth;
    public StatBar barEnergy;
    public StatBar barMaxEnergy;
    public StatBar barFulness;
    public StatBar barOxygen;
    public StatBar barWater;
    public StatBar barWarm;
    public StatBar barCold;
    public StatBar barXp;
    public StatBar barXp2;


    [Header("Energy")]
    public bool useEnergy = true;
    public float energyRegenPerSecond = 2;
    /// <summary>
    /// Converts the per-second rate into a per-physics-step amount, e.g. 2 × 0.02 s = 0.04 per
    /// step. Once stored, later changes to the rate or fixedDeltaTime are not picked up. The other
    /// regen properties work the same way.
    /// </summary>
    private float energyRegenModifier
    {
        get
        {
            if (energyRegenStore == 0)
            {
                energyRegenStore = energyRegenPerSecond * Time.fixedDeltaTime;
            }

            return energyRegenStore;
        }
    }

    [Header("MaxEnergy")]
    public bool useMaxEnergy = true;
    public float maxEnergyRegenPerSecond = 2;
    private float maxEnergyRegenModifier
    {
        get
        {
            if (maxEnergyRegenStore == 0)
            {
                maxEnergyRegenStore = maxEnergyRegenPerSecond * Time.fixedDeltaTime;
            }
            return maxEnergyRegenStore;
        }
    }

    [Header("Fulness")]
    public bool useFulness = true;
    public float fulnessRegenPerSecond = -0.2f;
    /// <summary>
    /// A negative rate drains: the default -0.2 at a 0.02 s step removes 0.004 fullness per step.
    /// </summary>
    private float fulnessRegenModifier
    {
        get
        {
            if (fulnessRegenStore == 0)
            {
                fulnessRegenStore = fulnessRegenPerSecond * Time.fixedDeltaTime;
            }
            return fulnessRegenStore;
        }
    }
    /// <summary>
    /// Fraction of fulnessMax below which the player counts as hungry: 0.3 × 100 = 30.
    /// </summary>
    public float hungryModifier = 0.3f;
    public string hungryText = "I am hungry";
    public float hungryTime = 20;

    [Header("Oxygen")]
    public bool useOxygen = true;
    public float oxygenUnderRegenPerSecond = -3;
    private float oxygenUnderRegenModifier
    {
        get
        {
            if (oxygenUnderRegenStore == 0)
            {
                oxygenUnderRegenStore = oxygenUnderRegenPerSecond * Time.fixedDeltaTime;
            }
            return oxygenUnderRegenStore;
        }
    }

    public float oxygenOverRegenPerSecond = 11;
    private float oxygenOverRegenModifier
    {
        get
        {
            if (oxygenOverRegenStore == 0)
            {
                oxygenOverRegenStore = oxygenOverRegenPerSecond * Time.fixedDeltaTime;
            }
            return oxygenOverRegenStore;
        }
    }
    
    [Header("Water")]
    public bool useWater = true;
    public float waterRegenPerSecond = -0.2f;
    private float waterRegenModifier
    {
        get
        {
            if (waterRegenStore == 0)
            {
                waterRegenStore = waterRegenPerSecond * Time.fixedDeltaTime;
            }
            return waterRegenStore;
        }
    }

    [Header("Warm")]
    public bool useWarm = true;
    public float warmModifier = 0.2f;
    public string warmColdText = "I am ...";
    public string warmWarmText = "I am ...";
    public float warmTime = 10;

    public float warm2Max = 100;
    public float warm2Regen = 0.06f;
    /// <summary>
    /// Each setter also pushes the new value to its UI text or bars, so assign through these
    /// properties rather than the backing fields.
    /// </summary>
    public int playerLVL
    {
        get { return _playerLVL; }
        set
        {
            _playerLVL = value;
            levelText.text = value.ToString();
        }
    }
    public int scores
    {
        get { return _scores; }
        set
        {
            _scores = value;
            scoreText.text = _scores.ToString();
            scoreMarketText.text =_scores.ToString();
        }
    }
    public int playerXP
    {
        get { return _playerXP; }
        set
        {
            _playerXP = value;

            barXp.SetCurrent(_playerXP);
            barXp2.SetCurrent(_playerXP);
        }
    }

    [Header("Counters")]
    public List<int> counterGathered;

    /// <summary>
    /// A value of -1 means no low-health reminder is pending. A positive value is the countdown to
    /// the next reminder.
    /// </summary>
    private float healthInfoTimer = -1;

    public float lastHit = 0;
    /// <summary>
    /// Accumulates elapsed time and wraps every 180 seconds in UpdateHealth.
    /// </summary>
    float lastHitTimer = 0;
    string lastHitReason = "unknown";

    PlayerController pc;
    ClothController cc;

    /// <summary>
    /// Fills every stat to its maximum and sizes the bars. Warmth is the exception: its bars show
    /// warm2Current as it stands.
    /// </summary>
    private void Awake()
    {
        healthCurrent = healthMax;
        lastHealth = healthCurrent;      
        if (barHealth)
        {
            barHealth.SetMax((int)healthMax);
            barHealth.SetCurrent((int)healthCurrent);
        }


        energyCurrent = energyMax;
        barEnergy.gameObject.SetActive(useEnergy);
        if (barEnergy)
        {
            barEnergy.SetMax((int)energyMax);
            barEnergy.SetCurrent((int)energyCurrent);
        }


        maxEnergyCurrent = maxEnergyMax;
        barMaxEnergy.gameObject.SetActive(useMaxEnergy);
        if (barMaxEnergy)
        {
            barMaxEnergy.SetMax((int)maxEnergyMax);
            barMaxEnergy.SetCurrent((int)maxEnergyCurrent);
        }


        fulnessCurrent = fulnessMax;
        barFulness.gameObject.SetActive(useFulness);
        if (barFulness)
        {
            barFulness.SetMax((int)fulnessMax);
            barFulness.SetCurrent((int)fulnessCurrent);
        }


        oxygenCurrent = oxygenMax;
        barOxygen.gameObject.SetActive(useOxygen);
        if (barOxygen)
        {
            barOxygen.SetMax((int)oxygenMax);
            barOxygen.SetCurrent((int)oxygenCurrent);
        }

        if (barWarm)
        {
            barWarm.SetMax((int)warm2Max);
            barWarm.SetCurrent((int)warm2Current);
            barCold.SetMax((int)warm2Max);
            barCold.SetCurrent((int)warm2Current);
        }


        waterCurrent = waterMax;
        barWater.gameObject.SetActive(useWater);
        if (barWater)
        {
            barWater.SetMax((int)waterMax);
            barWater.SetCurrent((int)waterCurrent);
        }
    }

    private void Start()
    {

        // ChangeHealth, UpdateHealth and ApplyWarm use these references, so they must not run
        // before Start has set them.
        pc = GameController.Instance.playerController;
        cc = GameController.Instance.clothController;
    }

    public void PlayerXPAdd(int x)
    {
        // The loop handles gains large enough to cross several levels at once, adding one skill
        // point per level.
        playerXP += x;
        while (playerXP >= playerXPtogetLVL)
        {
            playerLVL += 1;

            //formula
            playerXPtogetLVL = (int)(playerLVL*Mathf.Sqrt(playerLVL))*15;
            // The threshold for level L is (int)(L√L)×15. When reaching level 4: next =
            // (int)(4×2)×15 = 120 and prev = (int)(3×1.732)×15 = 75. The bars then show XP minus
            // 75 out of a span of 45.
            playerXPtogetLVLprev = (int)((playerLVL-1) * Mathf.Sqrt(playerLVL-1)) * 15;
            SkillController.Instance.availibleSkills++;
        }
        barXp.SetMax(playerXPtogetLVL - playerXPtogetLVLprev);
        barXp.SetMin(0);
        barXp.SetCurrent(playerXP - playerXPtogetLVLprev);

        barXp2.SetMax(playerXPtogetLVL - playerXPtogetLVLprev);
        barXp2.SetMin(0);
        barXp2.SetCurrent(playerXP - playerXPtogetLVLprev);
    }

    /// <summary>
    /// Meant to run once per physics step, since the cached rates are per fixedDeltaTime. Stats
    /// only drain or regenerate while the game is in play.
    /// </summary>
    public void UpdateStats()
    {
        UpdateHealth();
        if (gameState == GameState.Play)
        {
            if (useEnergy)
            {
                energyCurrent += energyRegenModifier;
            }
            if (useMaxEnergy)
            {
                // Energy is capped by the current max-energy value before that cap changes this
                // step.
                energyCurrent = Mathf.Min(maxEnergyCurrent, energyCurrent);

                maxEnergyCurrent += maxEnergyRegenModifier;

                if (GameController.Instance.playerController.fps.isMoving)
                {
                    // While the player moves, the max-energy rate is applied twice in the step.
                    // With a negative rate, moving therefore doubles the drain.
                    maxEnergyCurrent += maxEnergyRegenModifier;
                }

                if (maxEnergyCurrent <= 0)
                {
                    GameController.Instance.playerController.fps.isTired = true;
                    // At zero max-energy the controller is flagged tired and loses 0.04 health per
                    // step, with no hit animation.
                    ChangeHealth(-0.04f, false, true, "tired");
                }
                else
                {
                    GameController.Instance.playerController.fps.isTired = false;
                }

            }
            if (useFulness)
            {
                fulnessCurrent += fulnessRegenModifier;
                if (fulnessRegenModifier < 0)
                {
                    // Reports the drain as a fraction of the maximum, e.g. 0.004 / 100 = 0.00004
                    // per step.
                    SkillController.Instance.AddStarve(-fulnessRegenModifier / fulnessMax);
                }

                if (fulnessCurrent < 0)
                {
                    ChangeHealth(-0.04f, false, true, "starvation");
                }

            }
            if (useOxygen)
            {
                if (underwaterCamera.isUnder)
                {
                    oxygenCurrent += oxygenUnderRegenModifier;
                }
                else
                {
                    oxygenCurrent += oxygenOverRegenModifier;
                }


                if (oxygenCurrent < 0)
                {
                    // The damage equals the negative oxygen. UpdateOxygen then clamps oxygen back
                    // to 0, so each step costs one step's drain: -3 × 0.02 = 0.06 health.
                    ChangeHealth(oxygenCurrent, false, true, "drowned");
                }

                // The oxygen bar hides once oxygen reaches 100.
                if (oxygenCurrent >= 100)
                {
                    barOxygen.gameObject.SetActive(false);
                }
            }

            if (useWater)
            {
                waterCurrent += waterRegenModifier;

                if (waterCurrent < 0)
                {
                    // Works like drowning: with the default rate this costs 0.004 health per step
                    // once water is empty.
                    ChangeHealth(waterCurrent, false, true, "dehydration");
                }


            }

            if (healthInfoTimer > 0)
            {
                healthInfoTimer -= Time.deltaTime;
                if (healthInfoTimer <= 0)
                {
                    // The reminder repeats every 15 seconds while health stays under 20. Once
                    // health is back above that, the timer returns to idle (-1).
                    healthInfoTimer = LOW_HEALTH_INFO_TIME;

                    if (healthCurrent < 20)
                    {
                        LootJournal.Instance.AddText("I should die soon");
                    }
                    else
                    {
                        healthInfoTimer = -1;
                    }
                }

            }


        }

        //warn for player
        UpdateEnergy();
        UpdateMaxEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();

        if (useWarm)
            UpdateWarm();


    }

    public void UpdateHealth()
    {
        healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
        barHealth.SetMax((int)healthMax);
        barHealth.SetCurrent((int)healthCurrent);

        if (healthCurrent <= 0)
        {
            // Death is skipped while time is paused or after the player is already inactive, so it
            // fires only once.
            if (Time.timeScale > 0 && pc.isActive)
            {
                pc.Death(lastHitReason);
            }
        }


        lastHitTimer += Time.deltaTime;
        if (lastHitTimer > 60 * 3)
        {
            lastHitTimer -= 60 * 3;
        }
    }

    public void UpdateEnergy()
    {
        energyCurrent = Mathf.Clamp(energyCurrent, 0, energyMax);
        barEnergy.SetCurrent((int)energyCurrent);
    }

    public void UpdateMaxEnergy()
    {
        // The upper bound here is energyMax.
        maxEnergyCurrent = Mathf.Clamp(maxEnergyCurrent, 0, energyMax);
        barMaxEnergy.SetCurrent((int)maxEnergyCurrent);

        // Below 1, the max-energy message repeats every hungryTime seconds, using the same
        // interval as the hunger message.
        if (maxEnergyCurrent < 1)
        {
            maxEnergyTimer -= Time.fixedDeltaTime;
            if (maxEnergyTimer <= 0)
            {
                LootJournal.Instance.AddText(maxEnergyText);
                maxEnergyTimer = hungryTime;
            }
        }
    }

    public void UpdateFulness()
    {
        fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0, fulnessMax);

        if (fulnessCurrent < hungryModifier * fulnessMax)					  // I AM HUNGRY
        {
            hungryTimer -= Time.fixedDeltaTime;
            if (hungryTimer <= 0) {
                LootJournal.Instance.AddText(hungryText);
                hungryTimer = hungryTime;
            }

        }
        barFulness.SetCurrent((int)fulnessCurrent);
    }

    public void UpdateWarm()
    {
        // Pulls warmth toward zero by warm2Regen per second from either side. ApplyWarm scales the
        // pull by the matching clothing resistance.
        ApplyWarm(-Mathf.Sign(warm2Current) * warm2Regen * Time.deltaTime);
        if (Mathf.Abs(warm2Current) > 80)
        {
            warmTimer += Time.deltaTime;
            if(warmTimer > warmTime)
            {
                warmTimer = 0;
                if (warm2Current < 0)
                {

                    LootJournal.Instance.AddText(warmColdText);
                }
                else if (warm2Current > 0)
                {
                    LootJournal.Instance.AddText(warmWarmText);
                }
            }
        } else
        {
            // Resetting to warmTime - 1 makes the first message arrive about one second after
            // warmth passes 80, e.g. after more than 1 s when warmTime is 10.
            warmTimer = warmTime - 1;
        }
    }

    public void UpdateOxygen()
    {
        oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0, oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);
    }

    public void UpdateWater()
    {
        waterCurrent = Mathf.Clamp(waterCurrent, 0, waterMax);
        barWater.SetCurrent((int)waterCurrent);
    }

    public void TestChangeHealth(float amount)
    {
        ChangeHealth(amount, true, true, "test");
    }

    public void TestChangeFulness(float amount)
    {
        ChangeFulness(amount);
    }

    public void ApplyWarm(float value)
    {
        // Cooling is reduced by cold resistance and heating by warm resistance. A resistance of
        // 0.25 turns a change of -1 into -0.75.
        if(value <= 0)
        {
            warm2Current += (1 - cc.coldResistance) * value;
        } else
        {
            warm2Current += (1 - cc.warmResistance) * value;
        }

        // Values smaller than a fifth of the regen step (0.012 with the default 0.06) snap to 0,
        // so the drift does not flip the sign back and forth around zero.
        if(Mathf.Abs(warm2Current) < warm2Regen * 0.2f)
        {
            warm2Current = 0;
        }

        warm2Current = Mathf.Clamp(warm2Current,-warm2Max, warm2Max);

        // Only one bar is visible at a time: the warm bar for positive values, the cold bar for
        // the magnitude of negative values, and neither at zero.
        if(warm2Current > 0)
        {
            barCold.gameObject.SetActive(false);
            barWarm.gameObject.SetActive(true);
            barWarm.SetCurrent(warm2Current);
        }else if(warm2Current < 0)
        {

            barWarm.gameObject.SetActive(false);
            barCold.gameObject.SetActive(true);
            barCold.SetCurrent(-warm2Current);
        }
        else
        {       
            barWarm.gameObject.SetActive(false);
            barCold.gameObject.SetActive(false);
        }



        // Beyond 92 in either direction the player is forced to walk and loses 0.5 health per
        // second.
        warmHypothermia = Mathf.Abs(warm2Current) > 92;
        pc.fps.m_IsWalking = warmHypothermia;

        if (warmHypothermia)
        {
            ChangeHealth(-0.5f * Time.deltaTime, false,true, "temperature");
        }
    }
    public void ChangeHealth(float amount, bool withAnimation = true, bool withEffect = true, string reason = "unknown")
    {

        // Time and reason are recorded for every call, including zero or positive amounts.
        // UpdateHealth later passes the stored reason to Death.
        lastHit = Time.time;
        lastHitReason = reason;

        float healthChange = amount;
        if(amount < 0)
        {
            // Damage is scaled by 1 minus the total clothing resistance, floored at 0. With a
            // resistance of 0.25, -10 becomes -7.5, and a resistance of 1 or more blocks all
            // damage.
            healthChange *= Mathf.Max(0,1 - cc.GetFullResistance());
        }

        healthCurrent += healthChange;
        if (amount < 0)
        {
            // The skill system gets the raw, unreduced damage as a fraction of maximum health.
            SkillController.Instance.AddHealth(-amount/healthMax);

            redEffectAnimator.SetFloat("Health", healthCurrent / healthMax);
            if (withEffect)
                redEffectAnimator.SetTrigger("Attack");


            if (withAnimation)
            {
                GameController.Instance.weaponController.cameraAnimator.SetTrigger("GetHit");
                cc.Hit();
            }
        } else
            if(amount > 0)
        {
            redEffectAnimator.SetFloat("Health", healthCurrent / healthMax);
            if (withEffect)
                redEffectAnimator.SetTrigger("Heal");
        }

        UpdateHealth();
        // Arms the low-health reminder when health falls under 20 while idle, and clears it when
        // healing lifts health to 20 or more.
        if (lastHealth != healthCurrent)
        {
            if (amount > 0)
            {
                if (healthCurrent >= 20)
                {
                    healthInfoTimer = -1;
                }
            } else
            {
                if(healthCurrent < 20 && healthInfoTimer == -1)
                {
                    healthInfoTimer = 0.1f;
                }
            }
            lastHealth = healthCurrent;

        }
    }

    public void ChangeEnergy(float amount)
    {
        if (useEnergy)
        {
            energyCurrent += amount;
            if(amount < 0)
            {
                SkillController.Instance.AddEnergy(-amount/energyMax);
            }


            if (useMaxEnergy)
            {
                // Energy cannot exceed the current max-energy value while that stat is in use.
                energyCurrent = Mathf.Min(energyCurrent, maxEnergyCurrent);
            }

            UpdateEnergy();
        }
    }
    public void ChangeMaxEnergy(float amount)
    {
        if (useMaxEnergy)
        {
            maxEnergyCurrent += amount;
            UpdateMaxEnergy();
        }

    }

    public void ChangeFulness(float amount)
    {
        if (useFulness)
        {
            fulnessCurrent += amount;

            // Only a decrease that leaves the stat below zero hurts, and the full amount of that
            // decrease is taken from health. The update call then clamps the stat back to 0.
            // ChangeOxygen and ChangeWater follow the same rule.
            if (fulnessCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "starvation");
            }
            UpdateFulness();
        }

    }

    public void ChangeWarm(float amount)
    {
        if (useWarm)
        {
            // This adds warmth directly, without the clothing resistances that ApplyWarm uses.
            warm2Current += amount;

            if (warm2Current < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "temperature");
            }
            UpdateWarm();
        }

    }
    public void ChangeOxygen(float amount)
    {
        if (useOxygen)
        {
            oxygenCurrent += amount;

            if (oxygenCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "drowned");
            }
            UpdateOxygen();
        }

    }

    public void ChangeWater(float amount)
    {
        if (useWater)
        {
            waterCurrent += amount;

            if (waterCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount, false, true, "dehydration");
            }
            UpdateWater();
        }

    }

    public void ChangeStats(FoodStats food)
    {
        // Every food effect is scaled by the cooking skill's coefficient before it is applied.
        float coef = SkillController.Instance.Get3xValue(Skills.Cooking);

        ChangeStats(
            food.healingAmount * coef,
            food.energyAmount * coef,
            food.fulnessAmount * coef,
            food.oxygenAmount * coef, 
            food.waterAmount * coef,
            food.warmAmount * coef
            );
    }


    public void ChangeStats(float health = 0, float energy = 0, float fulness = 0, float oxygen = 0, float water = 0, float warm = 0)
    {
        // ChangeHealth is called even with a zero amount, which still sets the last-hit reason to
        // "unknown".
        ChangeHealth(health, true, true, "unknown");
        ChangeEnergy(energy);
        ChangeFulness(fulness);
        ChangeOxygen(oxygen);
        ChangeWater(water);
        ChangeWarm(warm);
    }


    public void ChangeMaxStats(float health, float energy, float warm, float warmCoaf, float starve, int AddSlot)
    {
      // Keeps each stat at the same fraction of its new maximum: 50/100 with +20 health becomes
      // 60/120.
      float tempMaxPersent = healthCurrent / healthMax;
      healthMax += health;
      healthCurrent = Mathf.Lerp(0, healthMax, tempMaxPersent);

      tempMaxPersent = energyCurrent / energyMax;
      energyMax += energy;
      energyCurrent = Mathf.Lerp(0, energyMax, tempMaxPersent);

      tempMaxPersent = fulnessCurrent / fulnessMax;
      fulnessMax += starve;
      fulnessCurrent = Mathf.Lerp(0, fulnessMax, tempMaxPersent);

        // Only the maximums of health, energy, fullness and warmth change. Oxygen, water and the
        // max-energy cap keep theirs.
        warm2Max += warm;

        InventoryBackpack.Instance.maxSize += AddSlot;
        
        InventoryBackpack.Instance.UpdateUI();
        InventoryBackpackBox.Instance.UpdateUI();


        UpdateHealth();
        UpdateEnergy();
        UpdateMaxEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();

        if (useWarm)
            UpdateWarm();

      barEnergy.SetMax((int)energyMax);
      barMaxEnergy.SetMax((int)maxEnergyMax);
      barFulness.SetMax((int)fulnessMax);
      inventoryStats.UpdateStats();

    }

}
