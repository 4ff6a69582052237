/*
 * Main-menu button handlers that keep the shared Analytics currentMenu in step with what is on
 * screen and log each tap before acting on it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AnalyticsPack;// не забываем указать пространство имен

public class AnalyticsDemo_Menu : MonoBehaviour
{
	public GameObject popupOptions;
	
	// Use this for initialization
	public void Start ()
    {
        Analytics.Instance.currentMenu = Menu.MainMenu;
	}
	public void StartGame()
    {
        Analytics.Instance.events.TapPlayGame(Analytics.Instance.currentMenu);
        SceneManager.LoadScene(1);
	}
	public void Options()
	{
		// The branch uses the popup state before the toggle below, and the event is sent before
		// currentMenu changes, so opening reports MainMenu and closing reports SettingsWindow.
		if(!popupOptions.activeSelf)
        {
			Analytics.Instance.events.Settings(Analytics.Instance.currentMenu);
			Analytics.Instance.currentMenu = Menu.SettingsWindow;
		} 
		else 
		{
			Analytics.Instance.events.Settings(Analytics.Instance.currentMenu);
			Analytics.Instance.currentMenu = Menu.MainMenu;
		}
		popupOptions.SetActive(!popupOptions.activeSelf);
    }
}
