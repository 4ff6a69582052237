/*
 * Tracks player skills, their levels and progress bars, and turns progress into higher maximum
 * stats. Start builds one UI row per skill and wires its button to spend a free point. AddStep,
 * AddHealth, AddEnergy and AddStarve feed progress, and AddLevel raises a level and the matching
 * maximum in the player data. Other code reads levels through GetSkillLevel, Get3xValue and
 * ModifyLoot. Start must run before progress is added, since bar updates go through the row stored
 * on each skill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillController : MonoBehaviour
{
    private static SkillController _instance;
    /// <summary>
    /// Finds the component in the scene on first use and caches it.
    /// </summary>
    public static SkillController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SkillController>();
            }
            return _instance;
        }
    }

    [Header("Stats")]
    public int availibleSkills = 0;

    public float healthCounter;
    public float energyCounter;
    public float starveCounter;

    [Header("References")]
    public Text freeSkillsText;
    public Text healthStatText;
    public Text foodStatText;
    public Text energyStatText;
    public Transform skillListContainer;
    public GameObject skillRowPrefab;

    [SerializeField]
    public List<Skill> skills;
    /// <summary>
    /// Steps needed to finish each level, indexed by current level, and the eleven entries cover
    /// levels 0 to 10.
    /// </summary>
    private int[] stepsCap = new int[] { 10, 15, 25, 40, 60, 85, 115, 150, 190, 235, 285 };

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            GameObject go = GameObject.Instantiate<GameObject>(skillRowPrefab, skillListContainer);
            go.transform.localScale = Vector3.one;

            SkillPrefab sp = go.GetComponent<SkillPrefab>();
            sp.name.text = skills[i].name;
            sp.level.text = skills[i].level.ToString();
            sp.bar.SetMax(stepsCap[0]);
            sp.bar.SetCurrent(skills[i].steps);

            skills[i].prefab = sp;

            Skills sid = skills[i].skillType;
            // The skill type is copied into a local first so each button's closure keeps its own
            // skill. A click spends one free point for 10 steps and does nothing when none are
            // left.
            sp.button.triggers[0].callback.AddListener((data) => { if (availibleSkills > 0) { availibleSkills--; AddStep(sid, 10); UpdateInterface(); } });
        }

        // Adding zero sets up the three counter-driven bars at their current values.
        AddHealth(0);
        AddEnergy(0);
        AddStarve(0);
    }

    public void UpdateInterface()
    {
        freeSkillsText.text = "Skill points: " + availibleSkills.ToString();
        PlayerData pd = GameController.Instance.playerData;
        // Shows current/max with the current value cut to a whole number, and the first format
        // argument is not printed.
        healthStatText.text = string.Format("{1}/{2}", "Health", ((int)pd.healthCurrent).ToString(), pd.healthMax);
        foodStatText.text = string.Format("{1}/{2}", "Food", ((int)pd.fulnessCurrent).ToString(), pd.fulnessMax);
        energyStatText.text = string.Format("{1}/{2}", "Energy", ((int)pd.energyCurrent).ToString(), pd.energyMax);

        foreach (var skill in skills)
        {
            // An exception for one skill is swallowed so the remaining rows still refresh.
            try
            {
                skill.prefab.bar.SetMax(stepsCap[skill.level]);
                skill.prefab.level.text = skill.level.ToString();
                skill.prefab.bar.SetCurrent(skill.steps);
            }
            catch { }
        }
    }

    private void AddLevel(Skill skill)
    {
        skill.level++;
        print(" new level " + skill.skillType.ToString() + ":" + skill.level.ToString());

        switch (skill.skillType)
        {
            case Skills.Health:
                GameController.Instance.playerData.ChangeMaxStats(10, 0, 0, 0, 0, 0);
                break;

            case Skills.Stamina:
                GameController.Instance.playerData.ChangeMaxStats(0, 10, 0, 0, 0, 0);
                break;

            case Skills.Starve:
                GameController.Instance.playerData.ChangeMaxStats(0, 0, 0, 0, 10, 0);
                break;
        }
    }

    /// <summary>
    /// Integer overload that casts the id to a skill type and adds 4 steps.
    /// </summary>
    public void AddStep(int skillid)
    {
        AddStep((Skills)skillid, 4);
    }

    public void AddStep(Skills skillType, int steps = 1)
    {
        Skill skill = GetSkill(skillType);
        print("Add steps to " + skillType.ToString() + ": " + steps.ToString() + "=> " + (skill.steps + steps).ToString());
        skill.steps += steps;
        // At most one level is gained per call, and none past level 10. For example, level 0 with
        // 8 steps plus 4 gives 12, which reaches 10, so 2 steps carry into level 1 with a cap of
        // 15.
        if(skill.level<10 && skill.steps >= stepsCap[skill.level])
        {
            skill.steps -= stepsCap[skill.level];
            AddLevel(skill);
            skill.prefab.bar.SetMax(stepsCap[skill.level]);
        }
        skill.prefab.bar.SetCurrent(skill.steps);
    }

    /// <summary>
    /// Health progress comes from a fractional counter rather than steps. Each 0.25 collected gives
    /// a level, and the bar shows the remainder in hundredths out of 25. For example, 0.2 plus 0.1
    /// is 0.3, which levels up and leaves 0.05, shown as 5.
    /// </summary>
    public void AddHealth(float v)
    {
        healthCounter += v;
        Skill s = GetSkill(Skills.Health);
        
        // Only one level is gained per call, so a large v leaves the rest in the counter for later
        // calls.
        if (healthCounter >= 0.25f)
        {
            healthCounter -= 0.25f;
            AddLevel(s);
        }
        
        s.steps = Mathf.FloorToInt(healthCounter * 100);
        s.prefab.bar.SetMax(25);
        s.prefab.bar.SetCurrent(s.steps);
    }

    public void AddStarve(float v)
    {
        starveCounter += v;
        Skill s = GetSkill(Skills.Starve);

        if (starveCounter >= 0.25f)
        {
            starveCounter -= 0.25f;
            AddLevel(s);
        }

        s.steps = Mathf.FloorToInt(starveCounter * 100);
        s.prefab.bar.SetMax(25);
        s.prefab.bar.SetCurrent(s.steps);
    }

    /// <summary>
    /// Same scheme as AddHealth, but a level needs a full 1.0 and the bar runs to 100.
    /// </summary>
    public void AddEnergy(float v)
    {
        energyCounter += v;
        Skill s = GetSkill(Skills.Stamina);

        if (energyCounter >= 1f)
        {
            energyCounter--;
            AddLevel(s);
        }

        s.steps = Mathf.FloorToInt(energyCounter * 100);
        s.prefab.bar.SetMax(100);
        s.prefab.bar.SetCurrent(s.steps);
    }

    public float Get3xValue(Skills skill)
    {
        Skill s = GetSkill(skill);
        // Falls in a straight line with level, from about 1.0 at level 0 to 0.33 at level 10.
        return 0.33f + 0.067f * ((10) - s.level);
    }

    /// <summary>
    /// Picks a random number of items to add or remove from the skill level, then applies them one
    /// at a time to random loot entries.
    /// </summary>
    public void ModifyLoot(List<Loot> loot, Skills skills, bool add = true)
    {
        int[] chanses = new int[]{ 0, 64, 32, 16, 8, 4, 2, 1, 0, 0, 0 };
        int maxCount = GetSkillLevel(skills);
        int afterCount = 0;
        // Counting down from the skill's level, the first index that passes its roll sets the
        // count. Integer Random.Range gives 0 to 99, so 64 means a 64 percent chance. For example,
        // at level 3 the tries are 16, 32 and 64 percent for 3, 2 and 1 items, and index 0 never
        // passes, so failing all gives 0.
        for (int j = maxCount; j >= 0; j--)
        {
            if (UnityEngine.Random.Range(0, 100) < chanses[j])
            {
                afterCount = j;
                break;
            }
        }

        for (int i = 0; i < afterCount; i++)
        {
            if (add)
            {
                // Each item raises both bounds of one randomly chosen entry, and the same entry
                // can be picked more than once.
                int lootId = UnityEngine.Random.Range(0, loot.Count);
                loot[lootId].minCount++;
                loot[lootId].maxCount++;
            }
            else
            {
                int lootId = UnityEngine.Random.Range(0, loot.Count);
                loot[lootId].minCount--;
                loot[lootId].maxCount--;
            }
        }
    }

    public Skill GetSkill(Skills skill)
    {
        // Returns null when no skill in the list has this type.
        return skills.Find(obj => obj.skillType == skill);
    }

    public int GetSkillLevel(Skills skill)
    {
        return GetSkill(skill).level;
    }

    [System.Serializable]
    public class Skill
    {
        public string name;
        public Skills skillType;
        public Sprite iconImage;
        public Color barColor;

        public int level;
        public int steps;

        [HideInInspector]
        public SkillPrefab prefab;
    }
}
