/*
 * Highlights one button of a group: OnClick gives the image at index active the active sprite and
 * gives every other image the inactive one.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftButtonSwicth : MonoBehaviour
{

	public Image[] buttons_Image;
	public Sprite ActiveImage;
	public Sprite InActiveImage;

	public void OnClick (int active)
	{
		for (int i = 0; i < buttons_Image.Length; i++)
		{
			if(active == i)
			{
				buttons_Image[i].sprite = ActiveImage;
			}
			else
			{
				buttons_Image[i].sprite = InActiveImage;
			}

		}
	}
}
