/*
 * Collects a creature's base traits, its current needs and the player's money into public fields
 * and exports them as string pairs for an analytics event. Values arrive through direct field
 * writes or one positional call to SetAllParams with sixteen arguments. GetAllParams reads the
 * fields as they stand and returns a fresh dictionary with one key per field. Until something is
 * set, every value reads as -1.
 */
using System.Collections.Generic;

namespace AnalyticsPack
{
    /// <summary>
    /// List EventsAnimal
    /// </summary>
    public class EventsAnimal : IEngineParams
    {
        /// <summary>
		/// Skin
		/// </summary>
		public int skin;

		/// <summary>
		/// Health characer
		/// </summary>
		public float health;

		/// <summary>
		/// Endurance characer
		/// </summary>
		public float endurance;

		/// <summary>
		/// Hunger characer
		/// </summary>
		public float hunger;

		/// <summary>
		/// Sleep characer
		/// </summary>
		public float sleep;

		/// <summary>
		/// Power of sprint
		/// </summary>
		public float sprint;

		/// <summary>
		/// Power damage
		/// </summary>
		public float damage;

		/// <summary>
		/// Power's group
		/// </summary>
		public float group;

		/// <summary>
		/// Power special abilities
		/// </summary>
		public float special_abilities;

		/// <summary>
		/// Age
		/// </summary>
		public int age;

		/// <summary>
		/// Mission, survival and etc
		/// </summary>
		public int type_of_game; 

		/// <summary>
        /// Health Player
        /// </summary>
		public float health_current; 

		/// <summary>
		///  Energy Player
		/// </summary>
		public float energy_current;

		/// <summary>
		/// Hunger Player
		/// </summary>
		public float hungry_current;

		/// <summary>
		/// Sleepiness Player
		/// </summary>
		public float sleepy_current; 

		/// <summary>
		/// Money player
		/// </summary>
		public int money;

        /// <summary>
        /// Fills all sixteen fields with -1 by calling SetAllParams rather than assigning them one
        /// by one.
        /// </summary>
        public EventsAnimal()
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
            	-1,
            	-1
            	);
        }
        
        /// <summary>
        /// Argument order follows the field order; many neighbours share the float type, so a
        /// misplaced argument, such as hunger and sleep swapped, compiles and lands in the wrong
        /// field.
        /// </summary>
        public void SetAllParams(
			int skin,
			float health,
			float endurance,
			float hunger,
			float sleep,
			float sprint,
			float damage,
			float group,
			float special_abilities,
			int age,
			int type_of_game, 
			float health_current, 
			float energy_current,
			float hungry_current,
			float sleepy_current,
			int money
			)
        {
			this.skin = skin;
			this.health = health;
			this.endurance = endurance;
			this.hunger = hunger;
			this.sleep = sleep;
			this.sprint = sprint;
			this.damage = damage;
			this.group = group;
			this.special_abilities = special_abilities;
			this.age = age;
			this.type_of_game = type_of_game; 
			this.health_current = health_current; 
			this.energy_current = energy_current;
			this.hungry_current = hungry_current;
			this.sleepy_current = sleepy_current;
			this.money = money;
        }
        /// <summary>
        /// The result is rebuilt on every call from the current fields, since UpdateAllParams
        /// assigns nothing in this class; keys are the field names, and each is added once because
        /// Dictionary.Add throws on a duplicate.
        /// </summary>
        public Dictionary<string,string> GetAllParams()
        {
			UpdateAllParams();
            
            Dictionary<string, string> query = new Dictionary<string, string>();
                

                // skin, age, type_of_game and money are ints and print as whole numbers; every
                // other value is a float printed with two decimals.
                query.Add("skin", skin.ToString());
                query.Add("health", health.ToString("0.00"));
                query.Add("endurance", endurance.ToString("0.00"));
                query.Add("hunger", hunger.ToString("0.00"));
                query.Add("sleep", sleep.ToString("0.00"));
                query.Add("sprint", sprint.ToString("0.00"));
                query.Add("damage", damage.ToString("0.00"));
                query.Add("group", group.ToString("0.00"));
                query.Add("special_abilities", special_abilities.ToString("0.00"));
                query.Add("age", age.ToString());
                query.Add("type_of_game", type_of_game.ToString());
                // The *_current values use the same "0.00" format, so 57.125 is sent as "57.13"
                // and an unset value as "-1.00".
                query.Add("health_current", health_current.ToString("0.00"));
                query.Add("energy_current", energy_current.ToString("0.00"));
                query.Add("hungry_current", hungry_current.ToString("0.00"));
                query.Add("sleepy_current", sleepy_current.ToString("0.00")); 
                query.Add("money", money.ToString()); 

            return query;
        }
		/// <summary>
		/// Runs before each export; any value assigned here would override what SetAllParams
		/// stored, but here the body is empty.
		/// </summary>
		void UpdateAllParams()
		{
			
		}
    }
}
