/*
 * Holds a public GameObject reference and an active flag, with no behavior of its own.
 */
using UnityEngine;

public class SetOff : MonoBehaviour
{
	public GameObject setObject;
	public bool isActive;
}
