/*
 * Drags a UI object under the pointer: begin drag saves its place, moves it under its own floating
 * container and stops it blocking raycasts so slots beneath get the drop; end drag puts it back
 * unless a drop moved it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;

    CanvasGroup _canvasGroup;
    CanvasGroup canvasGroup {
        get {
            if (_canvasGroup == null) {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }

    Transform _floatingParent;
    public Transform floatingParent {
        get {
            if (_floatingParent == null) {
                GameObject go = new GameObject("floatingParent");
                // The container is created once, under the object's great-grandparent; that chain
                // must exist or a NullReferenceException follows.
                go.transform.parent = transform.parent.parent.parent;
                _floatingParent = go.transform;
            }
            return _floatingParent;
        }
    }

    public void OnBeginDrag(PointerEventData eventData) {
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
        transform.SetParent(floatingParent);
        canvasGroup.blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData) {
        transform.position = new Vector3(eventData.position.x, eventData.position.y);
    }

    public void OnEndDrag(PointerEventData eventData) {
        itemBeingDragged = null;
        canvasGroup.blocksRaycasts = true;

        // A slot that reparented the object in OnDrop, which runs before OnEndDrag, leaves it
        // where it was dropped.
        if (transform.parent == floatingParent) {
            transform.position = startPosition;
            transform.SetParent(startParent);
        }
    }
}
