/*
 * Shows or hides tagged scene objects by their horizontal distance from this object, spreading the
 * checks over frames. The tagged objects are collected once, three seconds after Start. Each
 * Update then advances a shared cursor through that array by steps entries, wrapping at the end.
 */
using UnityEngine;
using System.Collections;

public class Optimizer : MonoBehaviour
{

    /// <summary>
    /// Compared with the squared XZ distance, so to keep objects within 50 units visible set this
    /// to 2500.
    /// </summary>
    public float dist;
    /// <summary>
    /// Number of objects checked per frame. With 1000 objects and steps = 50, each object is
    /// rechecked every 20 frames.
    /// </summary>
    public int steps;
    public string hidedTag;

    private int cursor;
    private float d;
    private float dx;
    private float dz;

    GameObject[] gos;
    void Start()
    {
        StartCoroutine(LateStart());
    }

    IEnumerator LateStart()
    {
        // The array is captured only once, after the delay. Objects tagged later are never
        // managed, and destroyed ones stay as null slots that the loop skips.
        yield return new WaitForSeconds(3);
        gos = GameObject.FindGameObjectsWithTag(hidedTag);
    }

    void Update()
    {
        if (gos == null || gos.Length == 0)
        {
            return;
        }

        for (int i = 0; i < steps; i++)
        {
            cursor++;
            if (cursor >= gos.Length)
            {
                cursor = 0;
            }

            if (gos[cursor] != null)
            {
                // Objects on these two layers are left as they are and never toggled.
                if (gos[cursor].layer == 17 || gos[cursor].layer == 4)
                {
                    continue;
                }

                dx = transform.position.x - gos[cursor].transform.position.x;
                dz = transform.position.z - gos[cursor].transform.position.z;

                // The height difference is ignored and no square root is taken, since only the
                // comparison with dist matters.
                d = dx * dx + dz * dz;

                if (d < dist)
                {
                    if (!gos[cursor].activeSelf)
                    {
                        gos[cursor].SetActive(true);
                    }
                }
                else
                {
                    if (gos[cursor].activeSelf)
                    {
                        gos[cursor].SetActive(false);
                    }
                }
            }
        }
    }
}
