/*
 * Draws an icon under pointsContainer for every MapaPoint in the scene each time the component is
 * enabled. Icons made earlier are reused, and new ones are instantiated only when points outnumber
 * icons. GlobalToMap maps world x and z linearly into map-local x and y; FogOfWar uses the same
 * mapping to locate the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPointHolder : MonoBehaviour
{
    public enum MapPointType {
        None,
        Player,
        BigStar_Empty,
        BigStar_Full,
        SmallStar_Empty,
        SmallStar_Full,
    }
    [SerializeField] public Sprite[] sprites;
    public Transform pointsContainer;
    public GameObject iconPrefab;

    public float cx = -88f;
    public float cy = 43.5f;

    public float kx = -0.54473686f;
    public float ky = 0.54210526f;

    private List<GameObject> icons;

    /// <summary>
    /// Unity runs Awake before OnEnable, so the list exists by the first enable.
    /// </summary>
    void Awake() {
        icons = new List<GameObject>();
    }

    public Vector3 GlobalToMap( Vector3 v ) {
        // The world origin, for example, maps to (-88, 43.5); a world x of 10 gives 10 × -0.5447 -
        // 88 ≈ -93.4.
        return new Vector3( v.x * kx + cx, v.z * ky + cy, 0f );
    }
    void OnEnable( ) {
        MapaPoint[] points = GameObject.FindObjectsOfType<MapaPoint>();
        for(int i = 0; i < points.Length; i++) {
            MapaPoint mp = points[i];
            if(icons.Count == i) {
                GameObject go = GameObject.Instantiate(iconPrefab);
                go.transform.SetParent(pointsContainer);
                icons.Add(go);
            }
            // The enum value is the array index, so sprites must follow MapPointType order, with
            // None at 0.
            icons[i].GetComponent<UnityEngine.UI.Image>().sprite = sprites[( int )mp.type];
            icons[i].transform.localPosition = GlobalToMap( mp.transform.position );
            if ( mp.type == MapPointType.Player) {
                // Negating the yaw turns the player's icon to match its facing direction on the
                // flat map.
                icons[i].transform.localEulerAngles = new Vector3( 0, 0, -mp.transform.localEulerAngles.y );
            } else {
                icons[i].transform.localEulerAngles = new Vector3( 180, 0, 0 );
            }

        }
    }
}
