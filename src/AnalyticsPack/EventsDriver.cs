/*
 * Describes the player's vehicle, money and game settings for an analytics event, exported as
 * string pairs through GetAllParams. The constructor and SetAllParams fill every field, but each
 * export first calls UpdateAllParams, which reloads all twelve fields from PlayerPrefs. Values set
 * by a caller are therefore replaced on every export. The fields keep the reloaded values
 * afterwards, so reading them after an export shows what was sent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AnalyticsPack
{
    /// <summary>
    /// List EventsDriver
    /// </summary>
    public class EventsDriver : IEngineParams
    {
        /// <summary>
        /// Money player
        /// </summary>
        public int money;

        /// <summary>
		/// Speed characer
		/// </summary>
        public float speed;

        /// <summary>
        /// Handling
        /// </summary>
        public float handling;

        /// <summary>
        /// Acceleration charecter
        /// </summary>
        public float acceleration;

        /// <summary>
        /// Speed braking
        /// </summary>
        public float braking;

        /// <summary>
        /// Reliability car
        /// </summary>
        public float reliability;

        /// <summary>
        /// Skin selected
        /// </summary>
        public int skin;

        /// <summary>
        /// AI difficulty
        /// </summary>
        public int difficult;

        /// <summary>
        /// Game mode
        /// </summary>
        public int mode;

        /// <summary>
        /// Type auto
        /// </summary>
        public int auto;

        /// <summary>
		/// Cargo
		/// </summary>
		public int cargo;

        /// <summary>
        /// Mission
        /// </summary>
		public int mission;
        
        public EventsDriver()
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
            	-1
            );
        }
        
        public void SetAllParams(
			int money, 
			float speed, 
			float handling, 
			float acceleration, 
			float braking, 
			float reliability, 
			int skin,
			int difficult,
			int mode,
			int auto,
			int cargo,
			int mission)
        {
			this.money = money; 
			this.speed =speed;
			this.handling = handling;
			this.acceleration = acceleration;
			this.braking = braking;
			this.reliability = reliability;
			this.skin = skin;
			this.difficult = difficult;
			this.mode = mode;
			this.auto = auto;
			this.cargo = cargo;
			this.mission = mission;
        }
        /// <summary>
        /// Calling UpdateAllParams first means the dictionary always reflects stored preferences at
        /// the moment of the call, not the constructor's -1 defaults.
        /// </summary>
        public Dictionary<string,string> GetAllParams()
        {
			UpdateAllParams();
            
            Dictionary<string, string> query = new Dictionary<string, string>();              
                query.Add("money", money.ToString());
                query.Add("speed", speed.ToString("0.00"));
                query.Add("handling", handling.ToString("0.00"));
                query.Add("acceleration", acceleration.ToString("0.00"));
                query.Add("braking", braking.ToString("0.00"));
                query.Add("reliability", reliability.ToString("0.00"));
                query.Add("skin", skin.ToString());
                query.Add("difficult", difficult.ToString());
                query.Add("mode", mode.ToString());
                query.Add("auto", auto.ToString());
                query.Add("cargo", cargo.ToString());
                query.Add("mission", mission.ToString());

            return query;
        }
		/// <summary>
		/// PlayerPrefs.GetInt and GetFloat return 0 for a missing key unless a default is passed,
		/// so with nothing saved money, auto and all five vehicle stats become 0.
		/// </summary>
		void UpdateAllParams()
		{
			money = PlayerPrefs.GetInt("Currency");

			// The vehicle id is read first because the five stat keys below embed it: with id 3
			// the speed key is "PlayerVehicle 3 speed".
			auto = PlayerPrefs.GetInt("PlayerVehicleId");
			speed = PlayerPrefs.GetFloat("PlayerVehicle "+ auto + " speed");
			handling = PlayerPrefs.GetFloat("PlayerVehicle "+ auto + " handling");
			acceleration = PlayerPrefs.GetFloat("PlayerVehicle "+ auto + " acceleration");
			braking = PlayerPrefs.GetFloat("PlayerVehicle "+ auto + " braking");
			reliability = PlayerPrefs.GetFloat("PlayerVehicle "+ auto + " reliability");

			// The colour key also embeds the id, such as "IDColorVehicle_3", and falls back to 0
			// when absent.
			skin = PlayerPrefs.GetInt("IDColorVehicle_"+ auto, 0);

			difficult = 0;
			// Maps the saved difficulty text to a number: Easy is 0, Medium 1, Hard 2. A missing
			// key reads as Easy, and any other text leaves the 0 set just above.
			switch (PlayerPrefs.GetString("AiDifficulty", "Easy"))
			{
			    case "Easy":
			        difficult = 0;
			        break;
			    case "Medium":
			        difficult = 1;
			        break;
			    case "Hard":
			        difficult = 2;
			        break;
			}

			mode = 0;
			// Touch maps to 0 and Tilt to 1; a missing key or any other text leaves mode at 0.
			switch (PlayerPrefs.GetString("MobileControlType", "Touch"))
			{
			    case "Touch":
			        mode = 0;
			        break;
			    case "Tilt":
			        mode = 1;
			        break;
			}

			// cargo and mission are always reset to -1 here, so any value given through
			// SetAllParams never reaches the export.
			cargo = -1;
			mission = -1;
		}
    }
}
