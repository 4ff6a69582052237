/*
 * Holds the name and level texts, stat bar and event trigger of a skill entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillPrefab : MonoBehaviour {
    public Text name, level;
    public StatBar bar;
    public EventTrigger button;
}
