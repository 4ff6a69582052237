/*
 * Steps through intro pages, moving to the next one after timeout seconds or whenever
 * SkipCurrentWindow is called. Past the last page it ends the intro and opens the tutorial; it
 * shows the joystick only if the tutor_ pref is 1. With no pages it finishes at once and
 * deactivates itself.
 */
using UnityEngine;

public class IntroAndSkip:MonoBehaviour
{
	public GameObject[] objectsToSkip;
	public int currentPage = 0;
	public PlayIntro playIntro;
	public GameController gameController;
	private float timerCurrent = 0f;
	public float timeout = 4f;

	void Start ()
	{
		if (objectsToSkip.Length == 0)
		{
			SkipCurrentWindow();
			gameObject.SetActive(false);
		}
		else
		{
			timerCurrent = timeout;
			GameController.Instance.HideJOY();
		}
	}

	void Update ()
	{
		if(timerCurrent>0f)
		{
			timerCurrent -= Time.deltaTime;
		}
		else if(currentPage<objectsToSkip.Length)
		{
			SkipCurrentWindow();
		}
		else
		{
			enabled = false;
		}
	}

	public void SetStart ()
	{
		timerCurrent = timeout;
		if(objectsToSkip.Length>0)
		{
			objectsToSkip[currentPage].SetActive(false);
			currentPage = 0;
			objectsToSkip[0].SetActive(true);
		}
		else
		{
			SkipCurrentWindow();
		}
	}

	public void SkipCurrentWindow ()
	{
		// With three pages, a skip while on page 2 finishes the intro instead of advancing.
		if (currentPage >= objectsToSkip.Length-1)
		{
			if (PlayerPrefs.GetInt("tutor_", 0) == 1)
			{
				GameController.Instance.ShowJOY();
			}
				playIntro.FinishCamera();
				gameController.SwitchIntro(true);
				gameController.OpenTutor();
		}
		else
		{
			objectsToSkip[currentPage].SetActive(false);
			objectsToSkip[currentPage+1].SetActive(true);
			currentPage++;
			timerCurrent = timeout;
		}
	}
}
