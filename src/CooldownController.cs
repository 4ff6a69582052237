/*
 * Runs a coroutine that shows the cooldown overlay and turns the arrow over workTime real seconds,
 * then hides them and calls onEnd. By default it slows game time to 0.01 for the duration and
 * restores it to 1 at the end; isCooldown stays true meanwhile.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class CooldownController : MonoBehaviour
{
  public GameObject cooldown;
  public GameObject cooldownArrow;

  public bool isCooldown;

  public void StartCooldown(UnityAction onEnd, float workTime, bool withStopTime = true) {
    StartCoroutine(WorkAnimation(onEnd,workTime,withStopTime));
  }

  public IEnumerator WorkAnimation(UnityAction onEnd, float workTime, bool withStopTime = true) {
    cooldown.SetActive(true);
    cooldownArrow.SetActive(true);
    isCooldown = true;
    if (withStopTime) {
      Time.timeScale = 0.01f;
    }
    RectTransform arrowTransform = cooldownArrow.GetComponent<RectTransform>();
    // Twenty steps per second, floored: workTime 1.5 gives 30 steps of 0.05 s each; under 0.05 s
    // gives 0 steps, so the loop is skipped.
    int stepCount = Mathf.FloorToInt(20f * workTime);
    var wait = workTime / stepCount;
    for (int i = 0; i < stepCount; ++i) {
      // Real-time waits keep the animation at full speed even though timeScale is 0.01.
      yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(wait));
      // Each step turns the arrow to the time elapsed; the last step makes a whole turn.
      arrowTransform.rotation = Quaternion.Euler(0,0,-(i + 1) * 360f / stepCount);
    }
    cooldown.SetActive(false);
    cooldownArrow.SetActive(false);
    isCooldown = false;
    if (withStopTime) {
      Time.timeScale = 1f;
    }
    if (onEnd != null) {
      onEnd();
    }
  }
}
