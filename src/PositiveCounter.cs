using UnityEngine;

/// <summary>
/// On a build prefab: building it adds its reward to the positive counter
/// (GameController.totalCount) and shows the change as the delta text. A build placed in a bad
/// spot gives only the penalty share of its reward.
/// </summary>
public class PositiveCounter : MonoBehaviour
{
    public float reward = 1;
    /// <summary>
    /// Share of the reward given: 1, or penaltyCoeff after SetPenalty. Saved with the build.
    /// </summary>
    public float coeffReward = 1;
    public float penaltyCoeff = 0.5f;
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
        coeffReward = penaltyCoeff;
    }

    /// <summary>
    /// Adds the reward for the counted builds to the positive counter, then starts a new count.
    /// </summary>
    public void BuildMe()
    {
        float delta = reward * num * coeffReward;
        num = 0;

        GameController.Instance.totalCount += delta;
        GameController.Instance.ShowDelta(delta);
    }
}
