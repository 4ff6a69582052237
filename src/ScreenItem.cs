/*
 * References a tool image, fill image and percent text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenItem : MonoBehaviour {

	public Image ToolImage;
	public Image FillArea;
	public Text PercentText;
}
