/*
 * Shows an on-screen EventTrigger button while at least one collider on a layer in mask is inside
 * this trigger, and hides it once the last such collider leaves. Start resolves the button by name
 * under the game GUI when none is assigned. The enter and exit handlers keep a count of
 * overlapping colliders. ShowButton and HideButton add and remove a listener that forwards the
 * button's first trigger entry to tapEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonTrigger : MonoBehaviour {

  public LayerMask mask;
  public EventTrigger button;
  public UnityEvent enterTriggerEvent;
  public UnityEvent exitTriggerEvent;
  public UnityEvent tapEvent;
  public bool playerInTrigger = false;
  public int inTriggers = 0;
  [SerializeField]
  public string orYouCanFindByName = string.Empty;

  private UnityAction<BaseEventData> onTapAction;

  private void Start() {
    if (button == null) {
      if (orYouCanFindByName.Length > 0) {
        Transform tr = GameController.Instance.ScreenGameGUI.transform;
        button = GameController.FindTransform(tr, orYouCanFindByName).gameObject.GetComponent<EventTrigger>();
      } else {
        Debug.LogError("type button name " + orYouCanFindByName);
      }
    }

  }


  private void OnDisable() {
    HideButton();
    inTriggers = 0;
    playerInTrigger = false;
  }

  private void OnTriggerEnter(Collider col) {
      // The OR leaves mask unchanged only when the collider's layer bit is already set, e.g. layer
      // 8 passes only if bit 8 is in mask.
      if (mask == (mask | (1 << col.gameObject.layer))) {
      if (!playerInTrigger) {
        // The first collider resets the count to 1 instead of incrementing it; the button appears
        // only when tapEvent has listeners assigned in the inspector.
        inTriggers = 1;
        if (tapEvent.GetPersistentEventCount() > 0) {
          ShowButton();
        }
        playerInTrigger = true;
      } else {
        inTriggers += 1;
      }
    }
  }

  private void OnTriggerExit(Collider col) {
    if (mask == (mask | (1 << col.gameObject.layer))) {
      inTriggers -= 1;
      if (inTriggers == 0) {
        if (tapEvent.GetPersistentEventCount() > 0) {
          HideButton();
        }
        playerInTrigger = false;
      }
    }
  }

  /// <summary>
  /// Requires the EventTrigger to have at least one entry, since the listener goes onto the first
  /// entry's callback.
  /// </summary>
  public void ShowButton() {
    if (button) {
      onTapAction = new UnityAction<BaseEventData>((BaseEventData data) => { tapEvent.Invoke(); });
      enterTriggerEvent.Invoke();
      button.gameObject.SetActive(true);
      button.triggers[0].callback.AddListener(onTapAction);
    }
  }

  public void HideButton() {
    if (button) {
      exitTriggerEvent.Invoke();
      button.gameObject.SetActive(false);
      // OnTriggerExit and OnDisable both call this before clearing playerInTrigger, so the
      // listener added on enter is removed here.
      if (playerInTrigger) {
        button.triggers[0].callback.RemoveListener(onTapAction);
      }
    }
  }
}
