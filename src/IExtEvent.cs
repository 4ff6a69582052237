/*
 * Declares an empty MonoBehaviour component with no members of its own.
 */
using UnityEngine;
using AnalyticsPack;

public class IExtEvent : MonoBehaviour
{
}
