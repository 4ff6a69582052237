/*
 * On ShowStar it asks the spawner found through FlyingStarSpawner.Instance for a new star, and it
 * shows the button trigger only while the attached MapaPoint's type equals inactivePointType.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(MapaPoint))]
public class FlyingStarPoint : MonoBehaviour
{
    public int ident;

    public GameObject buttonTrigger;

    [HideInInspector]
    public MapaPoint mapaPoint;

    public MapPointHolder.MapPointType inactivePointType;

    private void Awake()
    {
        mapaPoint = GetComponent<MapaPoint>();
    }

    public void ShowStar()
    {
        FlyingStarSpawner.Instance.SpawnNewStar();
    }

    public void UpdateState()
    {
        buttonTrigger.SetActive(mapaPoint.type == inactivePointType);
    }
}
