using System.Collections.Generic;

namespace AnalyticsPack
{
    /// <summary>
    /// The game's events. Each call becomes one Ev named after the method, with its arguments as
    /// pairs, and goes to the analytics service.
    /// </summary>
    public class AnalyticsEvents
    {
        private IAnalytics analytics;

        public AnalyticsEvents(IAnalytics analytics)
        {
            this.analytics = analytics;
        }

        public void TapPlayGame(Menu menu) { Send("TapPlayGame", "menu", menu); }
        public void TapMainMenu(Menu menu) { Send("TapMainMenu", "menu", menu); }
        public void TapRestart(Menu menu) { Send("TapRestart", "menu", menu); }
        public void TapResume(Menu menu) { Send("TapResume", "menu", menu); }
        public void TapPause(Menu menu) { Send("TapPause", "menu", menu); }
        public void TapShop(Menu menu) { Send("TapShop", "menu", menu); }
        public void TapYouTube(Menu menu) { Send("TapYouTube", "menu", menu); }
        public void TapCrosspromo(Menu menu) { Send("TapCrosspromo", "menu", menu); }
        public void TapMoreGames(Menu menu) { Send("TapMoreGames", "menu", menu); }
        public void TapRateGame(Menu menu) { Send("TapRateGame", "menu", menu); }
        public void TapPrivacyPolicy(Menu menu) { Send("TapPrivacyPolicy", "menu", menu); }
        public void Settings(Menu menu) { Send("Settings", "menu", menu); }
        public void Impression(Menu menu) { Send("Impression", "menu", menu); }

        /// <summary>
        /// id tells the rewarded placements apart: 2 for the shop, 3 for restoring resources.
        /// </summary>
        public void Reward(Menu menu, int id) { Send("Reward", "menu", menu, "id", id); }
        public void CompleteReward(Menu menu, int id) { Send("CompleteReward", "menu", menu, "id", id); }

        /// <summary>
        /// -1 marks a value as unset.
        /// </summary>
        public void StartLevel(int level, int stage) { Send("StartLevel", "level", level, "stage", stage); }
        public void BuyItem(int page, int item) { Send("BuyItem", "page", page, "item", item); }

        public void SurvivalCraft(int item) { Send("SurvivalCraft", "item", item); }
        public void SurvivalFindItem(int item) { Send("SurvivalFindItem", "item", item); }
        public void SurvivalGetItem(int item) { Send("SurvivalGetItem", "item", item); }
        public void SurvivalBuild(int item) { Send("SurvivalBuild", "item", item); }

        /// <summary>
        /// keysAndValues alternate: key, value, key, value.
        /// </summary>
        private void Send(string name, params object[] keysAndValues)
        {
            Ev e = new Ev();
            e.name = name;
            e.pairs = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < keysAndValues.Length; i += 2)
                e.pairs.Add(new KeyValuePair<string, string>((string)keysAndValues[i], keysAndValues[i + 1].ToString()));
            analytics.InvokeEvents(e);
        }
    }
}
