/*
 * Shows player conditions in two UI lists built in Start: icons, and text entries with a final
 * all-right entry. Each Status uses reflection to read a float field from a named component and is
 * active when the value lies strictly between minValue and maxValue. A coroutine refreshes icon
 * visibility every UPDATE_TIME seconds, while UpdateStatus refreshes the text list only when
 * called. The lists run parallel: index i in statuses matches index i in iconsObjects and
 * statusesObjects, and the all-right entry sits last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatusController : MonoBehaviour {

    [System.Serializable]
    class Status {
        public string statusText;
        public float maxValue;
        public float minValue;
        public string variableName;
        public string className;
        public GameObject gameObject;
        public Color textColor;
        public Sprite icon;

        public bool Check( ) {
            // The field must be a public float on a component found by type name. A missing
            // component or field throws, and so does unboxing an int or double to float.
            float value = ( float )gameObject.GetComponent( className ).GetType().GetField( variableName ).GetValue( gameObject.GetComponent( className ) );
            // Both bounds are excluded: with min 0 and max 30, a value of 30 is inactive.
            return minValue < value && value < maxValue;
        }
    }

    const float UPDATE_TIME = 1f;

    private static StatusController _instance;
    [SerializeField]
    StatusController.Status allRightStatus;

    [HeaderAttribute( "References" )]
    public Transform statusContainer;
    public Object statusPrefab;
    public Transform iconContainer;
    public Object iconPrefab;
    public Sprite nullIcon;

    [SerializeField]
    List<Status> statuses = new List<Status>();
    List<StatusItem> statusesObjects = new List<StatusItem>();
    List<StatusItem> iconsObjects = new List<StatusItem>();
    public static StatusController Instance {
        get {
            if ( _instance == null ) {
                _instance = FindObjectOfType<StatusController>();
            }
            return _instance;
        }
    }

    // Use this for initialization
	void Start () {
        iconsObjects = new List<StatusItem>();
        for ( int i = 0; i < statuses.Count; i++ ) {
            // Both prefabs must be GameObjects carrying StatusItem, or the cast or the later
            // member access throws.
            StatusItem item = ( ( GameObject )Instantiate( iconPrefab, Vector3.zero, Quaternion.identity ) ).GetComponent<StatusItem>();
            item.name = statuses[i].statusText;
            item.transform.SetParent( iconContainer );
            // SetParent keeps world scale by default, so local scale is reset to one under a
            // scaled canvas.
            item.transform.localScale = Vector3.one;
            item.statusIcon.sprite = statuses[i].icon;
            item.gameObject.SetActive( false );
            iconsObjects.Add( item );
        }

        statusesObjects = new List<StatusItem>();
        for ( int i = 0; i < statuses.Count; i++ ) {
            Status s = statuses[i];
            StatusItem item = ( ( GameObject )Instantiate( statusPrefab, Vector3.zero, Quaternion.identity ) ).GetComponent<StatusItem>();
            item.name = s.statusText;
            item.statusText.text = s.statusText;
            item.transform.SetParent( statusContainer );
            item.transform.localScale = Vector3.one;
            item.statusText.color = s.textColor;
            item.statusIcon.sprite = s.icon;
            item.gameObject.SetActive( false );
            statusesObjects.Add( item );
        }
        {
            Status s = allRightStatus;
            StatusItem item = ( ( GameObject )Instantiate( statusPrefab, Vector3.zero, Quaternion.identity ) ).GetComponent<StatusItem>();
            item.name = s.statusText;
            item.statusText.text = s.statusText;
            item.transform.SetParent( statusContainer );
            item.transform.localScale = Vector3.one;
            item.statusText.color = s.textColor;
            item.statusIcon.sprite = s.icon;
            item.gameObject.SetActive( false );
            statusesObjects.Add( item );
        }

        StartCoroutine( CheckIcons( UPDATE_TIME ) );
    }
    IEnumerator CheckIcons( float updateTime ) {
        while(true) {
            // The update comes before the first wait, so icons are correct right at Start.
            UpdateIcon();
            yield return new WaitForSeconds( updateTime );
        }
    }
    public void UpdateIcon() {
        // iconsObjects is filled in Start; calling this earlier indexes an empty list and throws.
        for(int i = 0; i < statuses.Count; i++) {
            iconsObjects[i].gameObject.SetActive( statuses[i].Check() );
        }
    }
    public void UpdateStatus( bool open ) {
        bool hasStatus = false;
        for(int i = 0; i < statuses.Count; i++) {
            bool active = statuses[i].Check();
            statusesObjects[i].gameObject.SetActive( active );
            // The OR accumulates, so one active status is enough to hide the all-right entry.
            hasStatus |= active;
        }
        // With no status active, for example, only the all-right entry is shown.
        statusesObjects[statusesObjects.Count - 1].gameObject.SetActive( !hasStatus );
    }
    /// <summary>
    /// Builds an entry like Start but leaves it active and adds it only to statusesObjects, not to
    /// statuses.
    /// </summary>
    void AddStatus(Status s) {
        StatusItem item = ( ( GameObject )Instantiate( statusPrefab, Vector3.zero, Quaternion.identity ) ).GetComponent<StatusItem>();
        item.name = s.statusText;
        item.statusText.text = s.statusText;
        item.transform.SetParent( statusContainer );
        item.transform.localScale = Vector3.one;
        item.statusText.color = s.textColor;
        item.statusIcon.sprite = s.icon;
        statusesObjects.Add( item );
    }
}
