/*
 * Keeps a trigger BoxCollider sized to given bounds and records what overlaps it: inBad and inGood
 * follow colliders tagged Bad and Aqua, and list gathers the ReferenceOnMeshFilter of colliders
 * entering and leaving. Start must run before UpdateSizes, which uses the cached box.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CreatorCollider : MonoBehaviour
{
    private BoxCollider box;
    
    [Header("Stats")]
    public Vector3 center;
    public bool inGood, inBad;
    
    public List<ReferenceOnMeshFilter> list;
 
    void Start()
    {
        box = GetComponent<BoxCollider>();
    }
 
    /// <summary>
    /// Rotating the size can turn an axis negative, so each component is made absolute; for example
    /// size (2,1,4) under a 90° turn about Y becomes (4,1,-2) and is stored as (4,1,2). Needs a
    /// parent transform for the center height.
    /// </summary>
    public void UpdateSizes(Bounds bounds, Quaternion rotation)
    {
        box.center = rotation * (transform.position - bounds.center) 
                             + Vector3.up 
                             * (bounds.center.y * 2 - transform.parent.position.y * 2);
 
        var size = rotation * bounds.size;
 
        box.size = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z));
        center = bounds.center;
    }
 
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bad")) inBad = true;
        if (other.CompareTag("Aqua")) inGood = true;

        if (other.GetComponent<ReferenceOnMeshFilter>() || other.CompareTag("Tree")) {
            list.Add(other.GetComponent<ReferenceOnMeshFilter>());
        }
    }
 
    /// <summary>
    /// Sets the flags again on every physics step while the overlap lasts.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Bad")) inBad = true;
        if (other.CompareTag("Aqua")) inGood = true;
    }
 
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Bad")) inBad = false;
        if (other.CompareTag("Aqua")) inGood = false;

        if (other.GetComponent<ReferenceOnMeshFilter>() || other.CompareTag("Tree")) {
            list.Remove(other.GetComponent<ReferenceOnMeshFilter>());
        }
    }
}
