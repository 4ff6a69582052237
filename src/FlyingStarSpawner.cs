/*
 * Scene singleton, found lazily by FindObjectOfType, that creates the star prefab at its own
 * position under the game's playing panel and aims it at starTarget through FlyingStar.Shoot.
 */
using UnityEngine;

public class FlyingStarSpawner : MonoBehaviour
{
    private static FlyingStarSpawner _instance;
    public static FlyingStarSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FlyingStarSpawner>();
            }
            return _instance;
        }
    }

    public GameObject starPrefab;
    public Transform starTarget;

    public void SpawnNewStar()
    {
        GameObject g = Instantiate(starPrefab, transform.position, Quaternion.identity, GameController.Instance.playingPanel.transform);
        g.GetComponent<FlyingStar>().Shoot(starTarget);
    }

}
