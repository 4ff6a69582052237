/*
 * Holds a small set of currency and timing stats and exports them as a string dictionary for an
 * analytics event. Fields start at -1 through SetAllParams and can be overwritten by that method
 * or directly.
 */
using System.Collections.Generic;

namespace AnalyticsPack
{
    /// <summary>
    /// List EventCooking
    /// </summary>
    public class EventsCooking : IEngineParams
    {
        /// <summary>
		/// Gold currency
		/// </summary>
		public int money;
		/// <summary>
		/// Left time before the end
		/// </summary>
		public int time_left;
		/// <summary>
		/// Selected game mode
		/// </summary>
		public int game_mode;
		/// <summary>
		/// Premium currency
		/// </summary>
		public float premium;
		/// <summary>
		/// Bonus time
		/// </summary>
		public float bonus_time;

        /// <summary>
        /// All five fields start at -1, so unset stats export as "-1" or "-1.00".
        /// </summary>
        public EventsCooking()
        {
			SetAllParams(
            	-1, 
            	-1,
            	-1,
            	-1,
            	-1
            );
        }
        
        public void SetAllParams(int money, int time_left, int game_mode, float premium, float bonus_time)
        {
			this.money = money;
			this.time_left = time_left;
			this.game_mode = game_mode;
			this.premium = premium;
			this.bonus_time = bonus_time;
        }
        /// <summary>
        /// money, time_left and game_mode print as whole numbers; premium and bonus_time print with
        /// two decimals, so 0.5 becomes "0.50".
        /// </summary>
        public Dictionary<string,string> GetAllParams()
        {
			UpdateAllParams();
            
            Dictionary<string, string> query = new Dictionary<string, string>();              
				query.Add("money", money.ToString()); 
				query.Add("time_left", time_left.ToString()); 
				query.Add("game_mode", game_mode.ToString()); 
				query.Add("premium", premium.ToString("0.00")); 
				query.Add("bonus_time", bonus_time.ToString("0.00")); 

            return query;
        }
		void UpdateAllParams()
		{
			
		}
    }
}
