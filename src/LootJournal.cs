/*
 * Shows short messages as child entries of this object, with at most three visible at once. Extra
 * entries are created hidden and queued, and DeleteItem destroys an entry and reveals the oldest
 * queued one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LootJournal : MonoBehaviour
{
    private static LootJournal _instance;
    public static LootJournal Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<LootJournal>();
            }
            return _instance;
        }
    }

    [Header("References/Prefab")]
    public Object lootJournalItem;

    [Header("Stats")]
    public float lifetime = 3;

    Queue<LootJournalItem> messages;
    /// <summary>
    /// Compared against childCount, so the limit counts every child of this transform, hidden ones
    /// included.
    /// </summary>
    float MAX_MESSAGES_SIZE = 3;   

    void Awake()
    {
        messages = new Queue<LootJournalItem>();
    }

    public void AddText(string txt)
    {
        AddText(txt, null);
    }

    // Add a new message to the end of the line
    public void AddText(string str, Sprite image = null)
    {

        GameObject go = Instantiate(lootJournalItem, Vector3.zero, Quaternion.identity) as GameObject;
        LootJournalItem li = go.GetComponent<LootJournalItem>();
        li.text.text = str;
        li.lifetime = lifetime;

        // Without a sprite, the text's left offset becomes zero so it spans the image's space, and
        // the image's parent panel is hidden.
        if (image == null)
        {
            // Hide the panel with item's image... Change text pos to center
            RectTransform rt = li.text.GetComponent<RectTransform>();
            Vector2 pos = rt.offsetMin;
            pos.x = 0;
            rt.offsetMin = pos;
            li.imag.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            li.imag.sprite = image;
        }

        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;

        // Checked after parenting: the fourth child makes childCount 4, so it is hidden and
        // queued.
        if(transform.childCount > MAX_MESSAGES_SIZE)
        {
            messages.Enqueue(li);
            li.gameObject.SetActive(false);
        }
    }

    public void DeleteItem(LootJournalItem it)
    {        
        // Destroy takes effect at the end of the frame, so childCount still includes this entry
        // until then.
        Destroy(it.gameObject);

        if(messages.Count > 0)
            messages.Dequeue().gameObject.SetActive(true);   
    }
}
