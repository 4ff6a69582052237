using System.Collections.Generic;

namespace AnalyticsPack
{
    /// <summary>
    /// The game's events. Each call becomes one Ev named after the method, with its arguments as
    /// pairs, and goes to the analytics service. Survival events also carry the survival set.
    /// </summary>
    public class AnalyticsEvents
    {
        private IAnalytics analytics;

        /// <summary>
        /// Sent with every Survival event; each value is -1 until set.
        /// </summary>
        public EventsSurvival survival = new EventsSurvival();

        public AnalyticsEvents(IAnalytics analytics)
        {
            this.analytics = analytics;
        }

        public void TapPlayGame(Menu menu) { SendMenu("TapPlayGame", menu); }
        public void TapMainMenu(Menu menu) { SendMenu("TapMainMenu", menu); }
        public void TapRestart(Menu menu) { SendMenu("TapRestart", menu); }
        public void TapResume(Menu menu) { SendMenu("TapResume", menu); }
        public void TapPause(Menu menu) { SendMenu("TapPause", menu); }
        public void TapShop(Menu menu) { SendMenu("TapShop", menu); }
        public void TapYouTube(Menu menu) { SendMenu("TapYouTube", menu); }
        public void TapCrosspromo(Menu menu) { SendMenu("TapCrosspromo", menu); }
        public void TapMoreGames(Menu menu) { SendMenu("TapMoreGames", menu); }
        public void TapRateGame(Menu menu) { SendMenu("TapRateGame", menu); }
        public void TapPrivacyPolicy(Menu menu) { SendMenu("TapPrivacyPolicy", menu); }
        public void Settings(Menu menu) { SendMenu("Settings", menu); }
        public void Impression(Menu menu) { SendMenu("Impression", menu); }

        /// <summary>
        /// id tells the rewarded placements apart: 2 for the shop, 3 for restoring resources.
        /// </summary>
        public void Reward(Menu menu, int id)
        {
            analytics.InvokeEvents(NewEv("Reward", "menu", menu.ToString(), "id", id.ToString()));
        }

        public void CompleteReward(Menu menu, int id)
        {
            analytics.InvokeEvents(NewEv("CompleteReward", "menu", menu.ToString(), "id", id.ToString()));
        }

        /// <summary>
        /// -1 marks a value as unset.
        /// </summary>
        public void StartLevel(int level, int stage)
        {
            analytics.InvokeEvents(NewEv("StartLevel", "level", level.ToString(), "stage", stage.ToString()));
        }

        public void BuyItem(int page, int item)
        {
            analytics.InvokeEvents(NewEv("BuyItem", "page", page.ToString(), "item", item.ToString()));
        }

        public void SurvivalCraft(int item) { SendSurvival("SurvivalCraft", item); }
        public void SurvivalFindItem(int item) { SendSurvival("SurvivalFindItem", item); }
        public void SurvivalGetItem(int item) { SendSurvival("SurvivalGetItem", item); }
        public void SurvivalBuild(int item) { SendSurvival("SurvivalBuild", item); }

        private void SendMenu(string name, Menu menu)
        {
            analytics.InvokeEvents(NewEv(name, "menu", menu.ToString()));
        }

        private void SendSurvival(string name, int item)
        {
            Ev e = NewEv(name, "item", item.ToString());
            e.pairs.AddRange(survival.GetAllParams());
            analytics.InvokeEvents(e);
        }

        /// <summary>
        /// keysAndValues alternate: key, value, key, value.
        /// </summary>
        private static Ev NewEv(string name, params string[] keysAndValues)
        {
            Ev e = new Ev();
            e.name = name;
            e.pairs = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < keysAndValues.Length; i += 2)
                e.pairs.Add(new KeyValuePair<string, string>(keysAndValues[i], keysAndValues[i + 1]));
            return e;
        }
    }
}
