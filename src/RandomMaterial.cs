/*
 * Component exposing a material array and a SkinnedMeshRenderer as Inspector fields.
 */
using UnityEngine;

public class RandomMaterial : MonoBehaviour
{

    public Material[] mats;
    public SkinnedMeshRenderer target;
  
}
