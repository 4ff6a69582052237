using AnalyticsPack;
using UnityEngine;

/// <summary>
/// Создание события в примере "Аналитики" для 
/// отображения работы "Системы доставки событий"
/// </summary>
public class DebugInvokeEvent : MonoBehaviour
{
	public void PushEvent()
    {
        // Sends a play-game tap on demand, tagged with whatever screen is current.
        Analytics.Instance.events.TapPlayGame(Analytics.Instance.currentMenu);
    }
}
