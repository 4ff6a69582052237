using UnityEngine;

namespace AnalyticsPack
{
    /// <summary>
    /// Analytics facade, one for the whole game. currentMenu is the screen the player is on, and
    /// events sends each event to the analytics service created and inited here.
    /// </summary>
    public class Analytics : MonoSingleton<Analytics>
    {
        public Menu currentMenu;
        public AnalyticsEvents events;

        protected override void Awake()
        {
            base.Awake();

            IAnalytics service = new AnalyticsService();
            service.Init();
            events = new AnalyticsEvents(service);
        }
    }
}
