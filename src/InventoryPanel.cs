/*
 * Abstract base for inventory panels, holding InventoryItemParent stacks keyed by ItemType in a
 * dictionary built lazily from itemContainer's children, so each type appears once. A drop hands
 * the static dragged stack to the subclass's AddItem. RemoveItem lowers a stack's count, rebuilds
 * its parts and deletes the entry at zero. UpdateUI, run in Start and after every removal,
 * refreshes the size text, refills empty placeholders up to maxSize and rebuilds every stack's
 * parts; size is counted in parts, not types.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class InventoryPanel : MonoBehaviour, IDropHandler {

    // Used for singleton template
    static InventoryPanel _instance;
    /// <summary>
    /// Returns whichever panel FindObjectOfType finds first; subclasses that declare their own
    /// Instance hide this one.
    /// </summary>
    public static InventoryPanel Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<InventoryPanel>();
            }
            return _instance;
        }
    }

    [Header("References")]
    public Text countText;

    [Header("References/Prefabs")]
    public GameObject itemPrefab;
    public GameObject itemPrefabPart;
    public GameObject emptyItemPrefab;

    protected int _maxSize;
    [HideInInspector]
    public virtual int maxSize { get; set; }

    [HideInInspector]
    public virtual int currentSize {
        get {
            int size = 0;
            foreach (var item in itemsDictionary) {
                size += item.Value.parts.Count;
            }
            return size;
        }
    }

    Dictionary<ItemType, InventoryItemParent> _itemsDictionary;

    [Header("References")]
    public Transform itemContainer;

    public Dictionary<ItemType, InventoryItemParent> itemsDictionary {
        get {
            if (_itemsDictionary == null) {
                // Two children with the same type make Add throw ArgumentException.
                InventoryItemParent[] items = itemContainer.GetComponentsInChildren<InventoryItemParent>();
                _itemsDictionary = new Dictionary<ItemType, InventoryItemParent>();
                foreach (var item in items) {
                    _itemsDictionary.Add(item.type, item);
                }
            }
            return _itemsDictionary;
        }
    }

    List<InventoryItem> _items;
    public List<InventoryItem> items {
        get {
            if (_items == null) {
                _items = itemContainer.GetComponentsInChildren<InventoryItem>().ToList<InventoryItem>();
            }
            return _items;
        }
    }

    GridLayoutGroup _gridLayoutGroup;
    public GridLayoutGroup gridLayoutGroup {
        get {
            if (_gridLayoutGroup == null) {
                _gridLayoutGroup = itemContainer.GetComponent<GridLayoutGroup>();
            }
            return _gridLayoutGroup;
        }
        set { _gridLayoutGroup = value; }
    }

    protected List<GameObject> emptyList = new List<GameObject>();

    public virtual void OnDrop(PointerEventData eventData) {
        if (InventoryItem.itemBeingDragged != null) {
            // The base AddItem does nothing, so a panel that does not override it ignores drops.
            AddItem(InventoryItem.itemBeingDragged);
        }
    }

    // Start is called before the first frame update
    void Start() {
        UpdateUI();
    }

    public virtual void UpdateUI() {
        UpdateCountText();
        UpdateEmptyButtons();
        UpdateBars();
    }

    public virtual void AddItemButton(InventoryItemParent incomingItem) {
        // Changes parent of sent item to parent-panel and adds it to dictionary
        incomingItem.transform.SetParent(transform, false);
        // The stack object sits under the panel, while UpdateChildrens creates its parts under
        // itemContainer.
        incomingItem.contentParent = itemContainer;
        incomingItem.parentInventory = this;
        // Add throws if the type is already present, so callers check HaveItem or remove the old
        // entry first.
        itemsDictionary.Add(incomingItem.type, incomingItem);
    }
    public virtual int GetItemCount(ItemType type) {
        if (HaveItem(type)) {
            return itemsDictionary[type].count;
        } else {
            return 0;
        }
    }
    public virtual void AddItem(InventoryItemParent incomingItem) { }

    public virtual void RemoveItem(InventoryItemParent item, int count = 1) {
        if (item.parentInventory == this) {
            RemoveItem(item.type, count);
        }
    }

    public virtual bool HaveItem(ItemType type) {
        return itemsDictionary.ContainsKey(type);
    }

    public virtual void RemoveItem(ItemType type, int count = 1) {
        if (itemsDictionary.ContainsKey(type)) {
            InventoryItemParent s = itemsDictionary[type];
            // Example: a count of 5 minus 2 leaves 3 with its parts rebuilt; removing 5 or more
            // zeroes the count and destroys the parts, the entry and the object.
            if (s.count > count) {
                s.count = Mathf.Max(0, s.count - count);
                s.UpdateChildrens();
            } else {
                s.count = 0;
                s.UpdateChildrens();
                itemsDictionary.Remove(type);
                Destroy(s.gameObject);
            }
        }
        // This runs even when the type was absent.
        UpdateUI();
    }

    public virtual InventoryItemParent InstantiateItem(ItemType type) {
        // Sets only type and sprite; the stack is neither parented nor added to the dictionary
        // here.
        InventoryItemParent b = Instantiate(itemPrefab).GetComponent<InventoryItemParent>();
        b.type = type;
        b.itemSprite = ItemsSetup.Instance.GetItemSprite(type);
        return b;
    }

    public virtual int FreeSpaceForItem(ItemType item) {
        return 0;
    }

    public virtual void UpdateCountText() {
        if (countText == null) {
            return;
        }

        if (currentSize < maxSize) {
            countText.color = Color.white;
        } else {
            // A full or overfull panel shows its count in red, for example 10 / 10.
            countText.color = new Color(1f, 0.3f, 0.3f);
        }

        countText.text = string.Format("{0} / {1}", currentSize, maxSize);
    }

    public virtual void UpdateEmptyButtons() {
        // Example: maxSize 10 and currentSize 4 make 6 placeholders; a negative diff makes none.
        int diff = maxSize - currentSize;

        // Removes all old placeholders, always at index 0 while the list shrinks, with the count
        // fixed before the loop starts.
        for (int i = 0, e = emptyList.Count; i < e; ++i) {
            Destroy(emptyList[0]);
            emptyList.RemoveAt(0);
        }

        for (int i = 0; i < diff; ++i) {
            GameObject g = Instantiate(emptyItemPrefab);
            // SetParent appends, so placeholders come after the existing parts.
            g.transform.SetParent(itemContainer);
            g.transform.localScale = Vector3.one;
            emptyList.Add(g);
        }
    }

    public virtual void UpdateBars() {
        foreach (var item in itemsDictionary) {
            item.Value.UpdateChildrens();
        }
    }
}
