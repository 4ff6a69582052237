/*
 * Holds an inspector-assigned mesh array; the component has no behavior of its own.
 */
using UnityEngine;

public class CreatorMeshPlace : MonoBehaviour
{
	public Mesh[] meshes;
	private MeshFilter meshFilter;
	private MeshRenderer meshRenderer;
}
