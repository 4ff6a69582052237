/*
 * Base draggable inventory entry with its owning panel, type, count and stats. Begin drag
 * publishes the stack being moved in the static itemBeingDragged (a part publishes its parent),
 * then saves its place, stops blocking raycasts and moves under a floating container on a Canvas.
 * End drag clears the static and restores the saved parent and position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    InventoryPanel _parentInventory;
    public InventoryPanel parentInventory {
        get {
            if (_parentInventory == null) {
                // When no owner is assigned, the nearest InventoryPanel ancestor is used and
                // cached.
                _parentInventory = GetComponentInParent<InventoryPanel>();
            }
            return _parentInventory;
        }
        set {
            _parentInventory = value;
        }
    }

    public ItemType type;
    protected int _count;

    public virtual int count { get; set; }

    protected bool _showCount;
    private int countInStack;

    public virtual bool showCount { get; set; }

    [Header("Stats")]
    public ItemStats itemStats;

    /// <summary>
    /// Panels read this in OnDrop between the begin and the end of a drag; it is null at other
    /// times.
    /// </summary>
    public static InventoryItemParent itemBeingDragged;
    [HideInInspector]
    public Vector3 startPosition;
    [HideInInspector]
    public Transform startParent;

    CanvasGroup _canvasGroup;
    public CanvasGroup canvasGroup {
        get {
            if (_canvasGroup == null) {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }
    
    /// <summary>
    /// One container serves all items and is made under the first Canvas that FindObjectOfType
    /// returns.
    /// </summary>
    static Transform _floatingParent;

    public static Transform floatingParent {
        get {
            if (_floatingParent == null) {
                Canvas canvas = FindObjectOfType<Canvas>();
                GameObject go = new GameObject("floatingParent");
                go.transform.SetParent(canvas.transform, false);
                _floatingParent = go.transform;
            }
            return _floatingParent;
        }
    }

    /// <summary>
    /// Called to start a drag manually
    /// </summary>
    public void MakeItemFloating()
    {
        startPosition = transform.position;
        startParent = transform.parent;
        // With raycasts off, the panel under the pointer receives OnDrop instead of this object.
        canvasGroup.blocksRaycasts = false;
        Debug.Log("PrepareToDrag : " + gameObject.name);
    }

    public void OnBeginDrag(PointerEventData eventData) {
        InventoryItemPart part = this as InventoryItemPart;
        itemBeingDragged = part != null ? part.parent : (InventoryItemParent)this;
        MakeItemFloating();
        transform.SetParent(floatingParent);
    }

    IEnumerator PrepareToDrag() {
        yield return new WaitForEndOfFrame();
        itemBeingDragged.MakeItemFloating();
    }

    public void OnDrag(PointerEventData eventData) {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData) {
        itemBeingDragged = null;
        canvasGroup.blocksRaycasts = true;
        // The saved parent and position come back even after a successful drop.
        transform.SetParent(startParent);
        transform.position = startPosition;
    }
}
