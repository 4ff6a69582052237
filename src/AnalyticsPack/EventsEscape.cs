/*
 * Stores the chosen weapon, player stats and money as public fields and exports them as a string
 * dictionary for an analytics event. SetAllParams takes all eight values in field order, and the
 * constructor uses it to start every field at -1. GetAllParams reads the fields at call time into
 * a new dictionary whose keys match the field names.
 */
using System.Collections.Generic;

namespace AnalyticsPack
{
    /// <summary>
    /// List EventEscape
    /// </summary>
    public class EventsEscape : IEngineParams
    {
        /// <summary>
        /// Id weapon
        /// </summary>
        public int select_weapon;

        /// <summary>
        /// Health Player
        /// </summary>
        public float health;

        /// <summary>
        ///  Strength Player
        /// </summary>
        public float strenght;

        /// <summary>
        /// Speed player
        /// </summary>
        public float speed;

        /// <summary>
        /// Energy player
        /// </summary>
        public float energy;

        /// <summary>
        /// Money player
        /// </summary>
        public int money;

        /// <summary>
        /// Health player
        /// </summary>
		public float current_health;

        /// <summary>
        /// Energy player
        /// </summary>
		public float current_energy;
        
        /// <summary>
        /// Float slots are given -1f and int slots -1 to match each parameter's type; either way an
        /// unset value exports as "-1" or "-1.00".
        /// </summary>
        public EventsEscape()
        {
			SetAllParams(
			-1, 
			-1f,
			-1f,
			-1f, 
			-1f,
			-1,
			-1f,
			-1f
            );
        }
        
        public void SetAllParams(
			int select_weapon,
			float health,
			float strenght,
			float speed,
			float energy,
			int money,
			float current_health,
			float current_energy
		)
        {
			this.select_weapon = select_weapon;
			this.health = health;
			this.strenght = strenght;
			this.speed = speed;
			this.energy = energy;
			this.money = money;
			this.current_health = current_health;
			this.current_energy = current_energy;
        }
        /// <summary>
        /// UpdateAllParams changes no field in this class, so the export mirrors exactly what was
        /// last stored; a new dictionary is returned each time.
        /// </summary>
        public Dictionary<string,string> GetAllParams()
        {
			UpdateAllParams();
            
            Dictionary<string, string> query = new Dictionary<string, string>();
                // select_weapon and money print as whole numbers; the six float stats use "0.00",
                // so a health of 75 is sent as "75.00".
                query.Add("select_weapon", select_weapon.ToString());
                query.Add("health", health.ToString("0.00"));
                query.Add("strenght", strenght.ToString("0.00"));
                query.Add("speed", speed.ToString("0.00"));
                query.Add("energy", energy.ToString("0.00"));
                query.Add("money", money.ToString());
                query.Add("current_health", current_health.ToString("0.00"));
                query.Add("current_energy", current_energy.ToString("0.00"));
            return query;
        }
		void UpdateAllParams()
		{
			
		}
    }
}
