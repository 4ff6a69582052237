/*
 * Replaces scene objects with copies of a prefab, in the editor as well as in play mode. Start
 * fills the target list from child Tree components when the list is empty. Setting doIt in the
 * inspector swaps each target for a prefab copy at the same position and rotation, then clears
 * itself so the swap runs once per toggle.
 */
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class ChangeObjectToPrefab : MonoBehaviour
{
    public Transform[] objects;
    public Object prefab;
    public bool doIt;

    void Start()
    {
        if (objects == null || objects.Length == 0)
        {
            objects = GetComponentsInChildren<Tree>().Select(ob => ob.GetComponent<Transform>()).ToArray();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (doIt)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                Transform tr = objects[i];
                GameObject go = Instantiate(prefab, tr.position, tr.rotation) as GameObject;
                go.name = prefab.name;
                go.transform.parent = transform;
                // The original is destroyed only after its copy is placed, and immediate
                // destruction is needed because this also runs outside play mode.
                DestroyImmediate((objects[i].gameObject));
            }
            doIt = false;
        }

    }
}
