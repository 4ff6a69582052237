/*
 * Holds one snapshot of character and run stats as public fields and turns it into string pairs
 * for an analytics event. Callers either assign fields one by one or pass all fifteen values
 * through SetAllParams. GetAllParams then reads the fields and builds a new dictionary keyed by
 * the field names. A fresh instance holds -1 in every field, so any stat that is never set is
 * reported as "-1" or "-1.00".
 */
using System.Collections.Generic;

namespace AnalyticsPack
{
    /// <summary>
    /// List EventsAngryAnimals
    /// </summary>
    public class EventsAngryAnimals : IEngineParams
    {
       /// <summary>
       /// Selected character
       /// </summary>
        public int character;

        /// <summary>
        /// Attack characer
        /// </summary>
        public float attack;

        /// <summary>
        /// Speed charecter
        /// </summary>
        public float speed;

        /// <summary>
        /// Growing speed
        /// </summary>
		public float eggs_growing_speed;

        /// <summary>
        /// descendance's Attack prefs
        /// </summary>
        public float descendance_attack;

        /// <summary>
        ///  descendance's Speed prefs
        /// </summary>
        public float descendance_speed; 

        /// <summary>
        /// Health player
        /// </summary>
        public float health;

        /// <summary>
        /// Attack speed
        /// </summary>
        public float attack_speed; 

        /// <summary>
        /// Money player
        /// </summary>
        public int money;

        /// <summary>
        /// Distance
        /// </summary>
        public int metres; 

        /// <summary>
        ///  Destroyed Objects
        /// </summary>
        public int destroyed_objects;

        /// <summary>
        /// Time played
        /// </summary>
        public int time;
        /// <summary>
        /// Giant state
        /// </summary>
		public int gianted; 

        /// <summary>
        /// Number eggs in swarm
        /// </summary>
		public int swarm_size;

        /// <summary>
        /// Current health player
        /// </summary>
		public float health_current;

        /// <summary>
        /// Seeds every field with -1 through SetAllParams; an int -1 literal converts to -1f for
        /// the float parameters.
        /// </summary>
        public EventsAngryAnimals()
        {
			SetAllParams(
            -1, 
            -1,
			-1,
			-1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1, 
            -1,
            -1,
            -1,
            -1
            );
        }
        
        /// <summary>
        /// Arguments are positional and must match the field order exactly; swapping two of the
        /// same type, such as attack and speed, still compiles and sends each value under the
        /// other's key.
        /// </summary>
        public void SetAllParams(
			int character,
			float attack,
			float speed,
			float eggs_growing_speed,
			float descendance_attack,
			float descendance_speed,
			float health,
			float attack_speed,
			int money, 
			int metres, 
			int destroyed_objects, 
			int time,
			int gianted,
			int swarm_size,
            float health_current
		)
        {
			this.character = character; 
			this.attack = attack;
			this.speed = speed;
			this.eggs_growing_speed = eggs_growing_speed;
			this.descendance_attack = descendance_attack; 
			this.descendance_speed = descendance_speed;
			this.health = health;
			this.attack_speed = attack_speed; 
			this.money = money;
			this.metres = metres;
			this.destroyed_objects = destroyed_objects;
			this.time = time;
			this.gianted = gianted;
			this.swarm_size = swarm_size;
			this.health_current = health_current;
        }
        /// <summary>
        /// Builds a new dictionary on each call, so changing it does not touch the fields.
        /// UpdateAllParams runs first but assigns nothing here, so the output is exactly what the
        /// fields hold at call time.
        /// </summary>
        public Dictionary<string,string> GetAllParams()
        {
			UpdateAllParams();
            
            Dictionary<string, string> query = new Dictionary<string, string>();
                // Each key appears once; Dictionary.Add throws on a repeated key, so a new stat
                // needs its own name.
                query.Add("character", character.ToString());
                // Float stats use the "0.00" format with the current culture's decimal separator:
                // 2.5 becomes "2.50" and -1 becomes "-1.00", while int stats are written without
                // decimals.
                query.Add("attack", attack.ToString("0.00"));
                query.Add("speed", speed.ToString("0.00"));
                query.Add("eggs_growing_speed", eggs_growing_speed.ToString("0.00"));
                query.Add("descendance_attack", descendance_attack.ToString("0.00"));
                query.Add("descendance_speed", descendance_speed.ToString("0.00"));
                query.Add("health", health.ToString("0.00"));
                query.Add("attack_speed", attack_speed.ToString("0.00"));
                query.Add("money", money.ToString());
                query.Add("metres", metres.ToString());
                query.Add("destroyed_objects", destroyed_objects.ToString());
                query.Add("time", time.ToString());
                query.Add("gianted", gianted.ToString());
                query.Add("swarm_size", swarm_size.ToString());
                query.Add("health_current", health_current.ToString("0.00"));     
            return query;
        }
		/// <summary>
		/// Called at the start of GetAllParams, so anything assigned here would replace values set
		/// earlier; in this class it changes nothing.
		/// </summary>
		void UpdateAllParams()
		{
			
		}
    }
}
