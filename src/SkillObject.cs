/*
 * Its Destroy method passes skill and value to SkillController.Instance.AddStep.
 */
using UnityEngine;

public class SkillObject : MonoBehaviour {
    public Skills skill;
    public int value;
    
    public void Destroy() {
        SkillController.Instance.AddStep( skill, value );
    }
}
