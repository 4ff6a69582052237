/*
 * Holds the icon and text references that StatusController fills for each status entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusItem : MonoBehaviour
{
    [HeaderAttribute("References")]
    public Image statusIcon;
    public Text statusText;

}
