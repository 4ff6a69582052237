/*
 * Tracks missions made of sub-missions, each completed after needChecks matching Quest events.
 * CheckEvent credits every unfinished matching sub-mission in all missions, not just the current
 * one. It advances currentMission once the current mission's sub-missions are all done.
 * UpdateInterface shows only the current mission's window and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionController : MonoBehaviour {
    [System.Serializable]
    public class SubMission{
        public Quest quest;
        public int doneChecks;
        public int needChecks = 1;
    }
    [System.Serializable]
    public class Mission {
        public string name;
        public GameObject window;
        public List<SubMission> subMissions;
        public int doneSubmissions;
        public int moneyReward = 5;
        public int xpReward = 10;
    }

    public int currentMission;

    [SerializeField]
    public List<Mission> missions;
    
	// Use this for initialization
	void Start () {
        UpdateInterface();
	}

    /// <summary>
    /// Casts any integer to Quest, including values with no named member, and forwards it to
    /// CheckEvent.
    /// </summary>
    public void CheckEvent_debug(int quest) {
        CheckEvent((Quest)quest);
    }

    public void CheckEvent( Quest quest ) {
        foreach(Mission mis in missions) {
            foreach(SubMission sub in mis.subMissions) {
                // The doneChecks guard keeps a finished sub-mission from counting past needChecks
                // or adding to doneSubmissions twice.
                if(sub.quest == quest && sub.doneChecks < sub.needChecks) {
                    sub.doneChecks++;
                    if ( sub.doneChecks == sub.needChecks ) {
                        mis.doneSubmissions++;
                    }
                }
            }
        }
        if(missions[currentMission].doneSubmissions == missions[currentMission].subMissions.Count) {
            SkipCurrentMission();
        }
    }

    public void UpdateInterface( ) {
        foreach(Mission m in missions) {
            m.window.SetActive( false );
        }
        missions[currentMission].window.SetActive( true );
    }

    public void SkipCurrentMission( ) {
        // The clamp keeps the index on the last mission; with three missions, skipping from index
        // 2 stays at 2.
        currentMission = Mathf.Clamp( currentMission + 1, 0, missions.Count - 1 );
        UpdateInterface();
    }
    void CheckMission( Quest quest ) {

    }
}
