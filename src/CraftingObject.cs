/*
 * Holds one ItemType value on a scene object for other code.
 */
using UnityEngine;

public class CraftingObject : MonoBehaviour
{
    public ItemType currentType;
}
