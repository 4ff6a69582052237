/*
 * Routes named events to listeners through one lazily created dictionary of UnityEvents. Callers
 * register with AddEventListener, fire with TriggerEvent and unregister with RemoveEventListener,
 * all keyed by the same string. Names are matched exactly, so a typo creates a separate, silent
 * event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// Этот класс основан на централизованном менеджере.
// Он организуется словарём (Dictionary) событий, когда они создаются,
// также обратные вызовы добавляются и удаляются соответственно.
// Пример использования смотрите на. 
// ~ gamedevelopment.tutsplus.com/tutorials/how-to-implement-a-simple-and-lightweight-event-system--cms-28275 
public class EventsManager
{

    private EventsManager()
    {
        eventDictionary = new Dictionary<string, UnityEvent>();
    }

    public static EventsManager instance;

    /// <summary>
    /// Creates the single manager on first access.
    /// </summary>
    public static EventsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventsManager();
            }

            return instance;
        }
    }

    private readonly Dictionary<string, UnityEvent> eventDictionary;

    // Здесь идут вспомогательные функции для событий, слушателей и менеджера
    //----------------------------------

    public static void AddEventListener(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        // The first listener for a name creates its UnityEvent; later listeners join that same
        // event.
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            Instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void RemoveEventListener(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        // Removing from an unknown name does nothing.
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public static void TriggerEvent(string eventName)
    {
        UnityEvent thisEvent = null;
        // Triggering a name that has never had a listener does nothing and raises no error.
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}
