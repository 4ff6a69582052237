/*
 * Game-scene button handlers: Start marks the shared current menu as GameWindow, and each button
 * logs a tap with that menu before loading a scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AnalyticsPack;// не забываем указать пространство имен

public class AnalyticsDemo_Game : MonoBehaviour
{
	// Use this for initialization
	public void Start ()
    {
        Analytics.Instance.currentMenu = Menu.GameWindow; 
    }

    public void MainMenu ()
    {
        Analytics.Instance.events.TapMainMenu(Analytics.Instance.currentMenu);
        SceneManager.LoadScene(0);
    }

    public void Restart ()
    {
        Analytics.Instance.events.TapRestart(Analytics.Instance.currentMenu);
		SceneManager.LoadScene(1);
	}
}
