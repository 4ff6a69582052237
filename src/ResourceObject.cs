/*
 * Marks a spawn point for a tree, rock, bush or flower whose presence is saved in PlayerPrefs
 * under this object's name. Start creates the child when the stored flag is 1, which is also the
 * default. Set stores a new flag and creates a child when it is 1 and none exists.
 */
using UnityEngine;

public class ResourceObject : MonoBehaviour {
    public ResourceType type;
    public int numTree;
    public void Set (int value) {
        PlayerPrefs.SetInt (this.name, value);
        if (value == 1 && transform.childCount == 0) {
            Create ();
        }
    }
    void Create () {
        GameObject gm = null;

        switch (type) {

            case ResourceType.Tree:
                // numTree indexes the tree, rock and bush prefab arrays; flowers are picked at
                // random instead.
                gm = Instantiate (GameController.Instance.trees[numTree]);
                break;
            case ResourceType.Rock:
                gm = Instantiate (GameController.Instance.rocks[numTree]);
                break;
            case ResourceType.Bush:
                gm = Instantiate (GameController.Instance.bushes[numTree]);
                break;
            case ResourceType.Flower:
                gm = Instantiate (GameController.Instance.flowers[Random.Range (0, GameController.Instance.flowers.Length)]);
                break;
            case ResourceType.Fish:
                break;
        }
        // Fish creates nothing, so placement runs for the other types, snapping the child to the
        // spawn point at unit scale.
        if (type != ResourceType.Fish) {
            gm.transform.SetParent (transform);
            gm.transform.localPosition = Vector3.zero;
            gm.transform.localRotation = Quaternion.identity;
            gm.transform.localScale = Vector3.one;
        }

    }
    void Start () {
        if (PlayerPrefs.GetInt (this.name, 1) == 1) {
            Create ();
        }

    }
}
