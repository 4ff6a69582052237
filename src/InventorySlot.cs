/*
 * Drop slot whose first child counts as its item: a drop on an empty slot reparents
 * InventoryDragHandler's dragged object into it, and a drop on a filled slot only logs both
 * objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySlot : MonoBehaviour, IDropHandler {
    public GameObject item {
        get {
            if (transform.childCount > 0) {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    public void OnDrop(PointerEventData eventData) {
        if (item == null) {
            Debug.Log("itemBeingDragged - " + InventoryDragHandler.itemBeingDragged.name);
            InventoryDragHandler.itemBeingDragged.transform.SetParent(transform);
        } else {
            JoinItems(item, InventoryDragHandler.itemBeingDragged);
        }
    }

    void JoinItems(GameObject go1, GameObject go2) {

        Debug.Log("Do join of " + go1 + " + " + go2);
    }
}
