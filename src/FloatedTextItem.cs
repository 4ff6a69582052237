/*
 * Each frame drifts the label down 20 units per second and fades alpha by 0.5 per second,
 * destroying it at zero, about 2 seconds from full opacity.
 */
using UnityEngine;
using UnityEngine.UI;
public class FloatedTextItem : MonoBehaviour
{
    
    void Update()
    {
        var pos = transform.position;
        pos.y -= 20*Time.deltaTime;
        transform.position = pos;

        var color = GetComponent<Text>().color;
        color.a -=0.5f*Time.deltaTime;

        GetComponent<Text>().color = color;
        if (color.a <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
