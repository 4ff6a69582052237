using UnityEngine;

/// <summary>
/// On a build prefab: each build adds 1 to the positive counter (GameController.totalCount), only
/// half of it in a bad spot, and shows the change as the delta text.
/// </summary>
public class PositiveCounter : MonoBehaviour
{
    /// <summary>
    /// Share of the reward given: 1, or 0.5 after SetPenalty. Saved with the build.
    /// </summary>
    public float coeffReward = 1;
    /// <summary>
    /// False only while the creator is still placing the object.
    /// </summary>
    public bool isBuilt = true;

    private int num;

    public void AddNum(int count)
    {
        num += count;
    }

    public void SetPenalty()
    {
        coeffReward = 0.5f;
    }

    /// <summary>
    /// Adds the reward for the counted builds to the positive counter, then starts a new count.
    /// </summary>
    public void BuildMe()
    {
        float delta = num * coeffReward;
        num = 0;

        GameController.Instance.totalCount += delta;
        GameController.Instance.ShowDelta(delta);
    }
}
