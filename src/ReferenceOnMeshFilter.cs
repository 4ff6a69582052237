/*
 * Holds per-piece build data that Creator reads: the mesh to preview, the placement offsets and
 * the objects to switch on once built. On Start, those objects are activated if a GameController
 * exists and no placement is currently pending.
 */
using UnityEngine;

public class ReferenceOnMeshFilter : MonoBehaviour
{
    public MeshFilter Mesh;
    public Vector3 offsetPosition;
    public Vector3 offsetRotation;
    /// <summary>
    /// Defaults to one because CreateObj assigns it as the built piece's final scale.
    /// </summary>
    public Vector3 offsetScale = Vector3.one;
    public GameObject activateOnBuild;
    public GameObject activateOnBuild2;

    void Start()
    {
        if (GameController.Instance &&
            !GameController.Instance.creator.buildNow &&
            activateOnBuild)
        {
            activateOnBuild.SetActive(true);

            if (activateOnBuild2)
            {
                activateOnBuild2.SetActive(true);
            }
        }
    }
}
