/*
 * Fills the stat text fields from the GameController player data when enabled, then every 3
 * seconds of scaled time while enabled. A timer of -1 marks the component as disabled, and
 * unassigned fields are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryStats : MonoBehaviour
{
  public Text Health;
  public Text Energy;
  public Text Food;
  public Text Oxygen;
  public Text Gold;

  const float TIMER_INTERVAL = 3f; //seconds
  float timer;
  void OnEnable() {
    UpdateStats();
    timer = 0;
  }

  void OnDisable() {
    timer = -1;
  }

  void Update() {
    // Time.deltaTime is scaled, so refreshes slow down whenever timeScale is lowered, e.g. to 0.01
    // by a cooldown.
    if (timer >= 0) {
      timer += Time.deltaTime;
      if (timer > TIMER_INTERVAL) {
        timer = 0;
        UpdateStats();
      }
    }
  }

  public void UpdateStats() {
    if (Health) {
        // The format uses only arguments 1 and 2, so the label string is not shown; current values
        // are truncated, e.g. 73.8 of 100 gives "73/100".
        Health.text = string.Format("{1}/{2}",  "Health" , ((int)GameController.Instance.playerData.healthCurrent).ToString(),GameController.Instance.playerData.healthMax);
    }
    if (Energy) {
      Energy.text = string.Format("{1}/{2}",  "Energy" , ((int)GameController.Instance.playerData.energyCurrent).ToString(),GameController.Instance.playerData.energyMax);
    }
    if (Food) {
        Food.text = string.Format("{1}/{2}",  "Food" , ((int)GameController.Instance.playerData.fulnessCurrent).ToString(),GameController.Instance.playerData.fulnessMax);
    }
    if (Oxygen) {
        Oxygen.text = string.Format("{1}/{2}",  "Oxygen" , ((int)GameController.Instance.playerData.oxygenCurrent).ToString(),GameController.Instance.playerData.oxygenMax);
        
    }
    if (Gold) {
        Gold.text = string.Format("{0}", GameController.Instance.playerData.scores.ToString());
      
    }
  }
}
