/*
 * On start, swaps the target's MeshFilter mesh for a random array entry.
 */
using UnityEngine;

public class RandomMesh : MonoBehaviour
{

    public Mesh[] array;
    public GameObject target;

    void Start()
    {
        if (array.Length > 0)
            target.GetComponent<MeshFilter>().mesh = array[Random.Range(0, array.Length)];
    }

}
