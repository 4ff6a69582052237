/*
 * Shows a coloured fill bar for timer seconds after each SetValue call, then Update hides it along
 * with the elite marker. A negative value hides the bar at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarResources : MonoBehaviour
{
    public GameObject bar;
    public Image ind;
    public TreeController res;
    public Text text;
    public GameObject eliteImage;
    /// <summary>
    /// Seconds left before the bar hides; SetValue resets it to timer.
    /// </summary>
    private float t;
    public float timer = 4;

    private void Update()
    {
        t -= Time.deltaTime;
        if (t < 0 && bar.activeSelf)
        {
            bar.SetActive(false);
            eliteImage.SetActive(false);
        }
    }

    public void SetValue(float v, Color color, bool isElite = false)
    {
        eliteImage.SetActive(isElite);
        ind.color = color;
        if (v < 0)
        {
            bar.SetActive(false);
        }
        else
        {
            ind.fillAmount = v;
            bar.SetActive(true);
            t = timer;
        }
    }
}
