/*
 * Defines seven parameter holders that implement IEngineParams. Each keeps a set of public fields
 * and turns them into a string-to-string dictionary. Each constructor fills every field with a
 * placeholder (-1, -1f, or "-" for strings) through SetAllParams, so any field a caller never sets
 * still appears with that value. Callers either assign the public fields directly or overwrite all
 * of them with one SetAllParams call. They then call GetAllParams, which runs the empty
 * UpdateAllParams hook and builds a new dictionary on every call.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AnalyticsPack
{
    /// <summary>
    /// Fighting-mode snapshot with 23 fields. GetAllParams emits exactly one key per field, and
    /// several keys are shortened from the field name, such as loc_curr, step_num and time_to_end.
    /// </summary>
    public class EventsFightings : IEngineParams
    {
        public int character;
        public float strenght_skill;
        public float health_skill;
        public float super_power;
        public float regeneration;
        public int money;
        public int location_current;
        public int number_of_fight;
        public int type_of_game;
        public float difficult_of_game;
        public int step_number;
        public int round_number_current;
        public int time_before_end_round;
        public float character_health_current;
        public float enemy_health_current;
        public int shooting_gallery;
        public float power;
        public int score_get;
        public int hit_count;
        public int jump_count;
        public int stoop_count;
        public int protection_count;
        public int super_hit_count;

        public EventsFightings()
        {
            // The 23 placeholders follow the parameter order of SetAllParams, so the int and float
            // positions must line up. A -1 literal passed to a float parameter converts
            // implicitly, so reordering the signature would still compile while putting values
            // into the wrong fields.
            SetAllParams(-1, -1f, -1f, -1f, -1f, -1, -1, -1, -1,
               -1f, -1, -1, -1, -1f, -1f, -1, -1f, -1, -1,
               -1, -1, -1, -1);
        }

        /// <summary>
        /// Assigns every field by position with no validation, so any value, including the -1
        /// placeholder, is stored exactly as given.
        /// </summary>
        public void SetAllParams(int character, float strenght_skill, float health_skill, float super_power,
            float regeneration, int money, int location_current, int number_of_fight, int type_of_game,
            float difficult_of_game, int step_number, int round_number_current, int time_before_end_round,
            float character_health_current, float enemy_health_current, int shooting_gallery, float power,
            int score_get, int hit_count, int jump_count, int stoop_count, int protection_count, int super_hit_count)
        {
            this.character = character;
            this.strenght_skill = strenght_skill;
            this.health_skill = health_skill;
            this.super_power = super_power;
            this.regeneration = regeneration;
            this.money = money;
            this.location_current = location_current;
            this.number_of_fight = number_of_fight;
            this.type_of_game = type_of_game;
            this.difficult_of_game = difficult_of_game;
            this.step_number = step_number;
            this.round_number_current = round_number_current;
            this.time_before_end_round = time_before_end_round;
            this.character_health_current = character_health_current;
            this.enemy_health_current = enemy_health_current;
            this.shooting_gallery = shooting_gallery;
            this.power = power;
            this.score_get = score_get;
            this.hit_count = hit_count;
            this.jump_count = jump_count;
            this.stoop_count = stoop_count;
            this.protection_count = protection_count;
            this.super_hit_count = super_hit_count;
        }

        /// <summary>
        /// Builds a fresh dictionary on each call, so callers can modify the result without
        /// touching this object. Dictionary.Add throws on a duplicate key, so every key string in
        /// this method must stay unique.
        /// </summary>
        public Dictionary<string, string> GetAllParams()
        {
            // UpdateAllParams has an empty body, so the output reflects only the current field
            // values.
            UpdateAllParams();

            Dictionary<string, string> mParams = new Dictionary<string, string>();
            mParams.Add("character", character.ToString());
            // Float fields use the "0.00" format, which rounds to two decimals and uses the
            // current culture's decimal separator. For example, 0.456f becomes "0.46" and the
            // placeholder -1f becomes "-1.00".
            mParams.Add("strenght_skill", strenght_skill.ToString("0.00"));
            mParams.Add("health_skill", health_skill.ToString("0.00"));
            mParams.Add("super_power", super_power.ToString("0.00"));
            // The key "regen" differs from the field name, so code reading this dictionary must
            // use the key strings listed here, not the field names.
            mParams.Add("regen", regeneration.ToString("0.00"));
            mParams.Add("money", money.ToString());
            mParams.Add("loc_curr", location_current.ToString());
            mParams.Add("number_of_fight", number_of_fight.ToString());
            mParams.Add("type_of_game", type_of_game.ToString());
            mParams.Add("dif_of_game", difficult_of_game.ToString("0.00"));
            mParams.Add("step_num", step_number.ToString());
            mParams.Add("round_num_curr", round_number_current.ToString());
            mParams.Add("time_to_end", time_before_end_round.ToString());
            mParams.Add("char_health_curr", character_health_current.ToString("0.00"));
            mParams.Add("enemy_health_curr", enemy_health_current.ToString("0.00"));
            mParams.Add("shooting_gallery", shooting_gallery.ToString());
            mParams.Add("power", power.ToString("0.00"));
            mParams.Add("score_get", score_get.ToString());
            mParams.Add("hit_count", hit_count.ToString());
            mParams.Add("jump_count", jump_count.ToString());
            mParams.Add("stoop_count", stoop_count.ToString());
            mParams.Add("protection_count", protection_count.ToString());
            mParams.Add("super_hit_count", super_hit_count.ToString());

            return mParams;
        }

        /// <summary>
        /// Private hook called at the start of GetAllParams. Its body is empty, so it changes
        /// nothing before the fields are read.
        /// </summary>
        void UpdateAllParams()
        {

        }
    }

    /// <summary>
    /// Snapshot of five integer fields whose dictionary keys match the field names exactly.
    /// </summary>
    public class EventsHello : IEngineParams
    {
        public int money;
        public int double_speed;
        public int invisibility;
        public int silent_steps;
        public int ignore_neighbor;

        public EventsHello()
        {
            // Every field starts at the -1 placeholder until a caller sets it.
            SetAllParams(-1, -1, -1, -1, -1);
        }

        public void SetAllParams(int money, int double_speed, int invisibility, int silent_steps, int ignore_neighbor)
        {
            this.money = money;
            this.double_speed = double_speed;
            this.invisibility = invisibility;
            this.silent_steps = silent_steps;
            this.ignore_neighbor = ignore_neighbor;
        }

        public Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            Dictionary<string, string> mParams = new Dictionary<string, string>();
            mParams.Add("money", money.ToString());
            mParams.Add("double_speed", double_speed.ToString());
            mParams.Add("invisibility", invisibility.ToString());
            mParams.Add("silent_steps", silent_steps.ToString());
            mParams.Add("ignore_neighbor", ignore_neighbor.ToString());
            return mParams;
        }

        void UpdateAllParams()
        {

        }
    }

    /// <summary>
    /// Mixes string and numeric fields. The string fields go into the dictionary as they are, with
    /// no formatting.
    /// </summary>
    public class EventsNights : IEngineParams
    {
        /// <summary>
        /// Camera data is held as a free-form string, and its contents are neither parsed nor
        /// checked here.
        /// </summary>
        public string total_avaliable_cameras;
        public int total_avaliable_cameras_count;
        public int level;
        public string list_do_not_work_cameras;
        public float energy;
        public int enable_lamp;
        public int current_camera;
        public int close_door_list;

        public EventsNights()
        {
            // String fields start as "-" rather than null, so GetAllParams stores a readable
            // placeholder for them.
            SetAllParams("-", -1, -1, "-", -1f, -1, -1, -1);
        }

        public void SetAllParams(string total_avaliable_cameras, int total_avaliable_cameras_count, int level, string list_do_not_work_cameras,
            float energy, int enable_lamp, int current_camera, int close_door_list)
        {
            this.total_avaliable_cameras = total_avaliable_cameras;
            this.total_avaliable_cameras_count = total_avaliable_cameras_count;
            this.level = level;
            this.list_do_not_work_cameras = list_do_not_work_cameras;
            this.energy = energy;
            this.enable_lamp = enable_lamp;
            this.current_camera = current_camera;
            this.close_door_list = close_door_list;
        }

        public Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            Dictionary<string, string> mParams = new Dictionary<string, string>();
            // Strings are added with no null check. If a caller assigns null, the dictionary value
            // is null, which Dictionary<string, string> accepts as a value.
            mParams.Add("total_avaliable_cameras", total_avaliable_cameras);
            mParams.Add("total_avaliable_cameras_count", total_avaliable_cameras_count.ToString());
            mParams.Add("level", level.ToString());
            mParams.Add("list_do_not_work_cameras", list_do_not_work_cameras);
            mParams.Add("energy", energy.ToString("0.00"));
            mParams.Add("enable_lamp", enable_lamp.ToString());
            mParams.Add("current_camera", current_camera.ToString());
            mParams.Add("close_door_list", close_door_list.ToString());
            return mParams;
        }

        void UpdateAllParams()
        {

        }
    }

    /// <summary>
    /// Ten fields. Floats are formatted with "0.00" and integers with the default ToString.
    /// </summary>
    public class EventsOffroad : IEngineParams
    {
        public int selected_track;
        public int selected_auto;
        public float speed;
        public float brake;
        public float acceleration;
        public float mobility;
        public int selected_car_color;
        public int selected_car_type;
        public int money;
        public int camera_position;

        public EventsOffroad()
        {
            // The placeholders are -1f for the four float stats in positions three to six and -1
            // everywhere else.
            SetAllParams(-1, -1, -1f, -1f, -1f, -1f, -1, -1, -1, -1);
        }

        public void SetAllParams(int selected_track, int selected_auto,
            float speed, float brake, float acceleration, float mobility,
            int selected_car_color, int selected_car_type, int money, int camera_position)
        {
            this.selected_track = selected_track;
            this.selected_auto = selected_auto;
            this.speed = speed;
            this.brake = brake;
            this.acceleration = acceleration;
            this.mobility = mobility;
            this.selected_car_color = selected_car_color;
            this.selected_car_type = selected_car_type;
            this.money = money;
            this.camera_position = camera_position;
        }

        public Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            Dictionary<string, string> mParams = new Dictionary<string, string>();
            mParams.Add("selected_track", selected_track.ToString());
            mParams.Add("selected_auto", selected_auto.ToString());
            mParams.Add("speed", speed.ToString("0.00"));
            mParams.Add("brake", brake.ToString("0.00"));
            mParams.Add("acceleration", acceleration.ToString("0.00"));
            mParams.Add("mobility", mobility.ToString("0.00"));
            mParams.Add("selected_car_color", selected_car_color.ToString());
            mParams.Add("selected_car_type", selected_car_type.ToString());
            mParams.Add("money", money.ToString());
            mParams.Add("camera_position", camera_position.ToString());
            return mParams;
        }

        void UpdateAllParams()
        {

        }
    }

    /// <summary>
    /// Unlike the other classes, GetAllParams here formats floats with plain ToString(), so values
    /// are not rounded to two decimals.
    /// </summary>
    public class EventsRacing : IEngineParams
    {
        public float top_speed;
        public float acceleration;
        public float handing;
        public float breaking;
        public float reliability;
        public float nitro;
        public float slow_motion;
        public int auto_name;
        public int location;
        public int race_type;
        public int tires_type;
        public int money;
        public int camera_position;
        public int current_lap;
        public int current_position;
        public float pass_part_of_track;
        public float damage;

        public EventsRacing()
        {
            SetAllParams(-1f, -1f, -1f, -1f, -1f, -1f, -1f, -1, -1, -1,
                -1, -1, -1, -1, -1, -1f, -1f);
        }

        /// <summary>
        /// Parameter order is seven floats, then eight ints, then two floats, and the constructor's
        /// placeholder list mirrors this layout.
        /// </summary>
        public void SetAllParams(float top_speed, float acceleration, float handing, float breaking,
            float reliability, float nitro, float slow_motion, int auto_name,
            int location, int race_type, int tires_type, int money, int camera_position,
            int current_lap, int current_position, float pass_part_of_track, float damage)
        {
            this.top_speed = top_speed;
            this.acceleration = acceleration;
            this.handing = handing;
            this.breaking = breaking;
            this.reliability = reliability;
            this.nitro = nitro;
            this.slow_motion = slow_motion;
            this.auto_name = auto_name;
            this.location = location;
            this.race_type = race_type;
            this.tires_type = tires_type;
            this.money = money;
            this.camera_position = camera_position;
            this.current_lap = current_lap;
            this.current_position = current_position;
            this.pass_part_of_track = pass_part_of_track;
            this.damage = damage;
        }

        public Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            Dictionary<string, string> mParams = new Dictionary<string, string>();
            // Default float ToString uses the general format and the current culture. For example,
            // 0.456f gives "0.456" and the placeholder -1f gives "-1" rather than "-1.00".
            mParams.Add("top_speed", top_speed.ToString());
            mParams.Add("acceleration", acceleration.ToString());
            mParams.Add("handing", handing.ToString());
            mParams.Add("breaking", breaking.ToString());
            mParams.Add("reliability", reliability.ToString());
            mParams.Add("nitro", nitro.ToString());
            mParams.Add("slow_motion", slow_motion.ToString());
            mParams.Add("auto_name", auto_name.ToString());
            mParams.Add("location", location.ToString());
            mParams.Add("race_type", race_type.ToString());
            mParams.Add("tires_type", tires_type.ToString());
            mParams.Add("money", money.ToString());
            mParams.Add("camera_position", camera_position.ToString());
            mParams.Add("current_lap", current_lap.ToString());
            mParams.Add("current_position", current_position.ToString());
            mParams.Add("pass_part_of_track", pass_part_of_track.ToString());
            mParams.Add("damage", damage.ToString());

            return mParams;
        }

        void UpdateAllParams()
        {

        }
    }

    public class EventsSurvival : IEngineParams
    {
        public int money;
        public float energy;
        public float hungry;
        public int level;
        public float oxygen;
        public float armor;

        public EventsSurvival()
        {
            SetAllParams(-1, -1f, -1f, -1, -1f, -1f);
        }

        public void SetAllParams(int money, float energy, float hungry,
            int level, float oxygen, float armor)
        {
            this.money = money;
            this.energy = energy;
            this.hungry = hungry;
            this.level = level;
            this.oxygen = oxygen;
            this.armor = armor;
        }

        /// <summary>
        /// Emits six keys matching the field names, with the four float values formatted to two
        /// decimals.
        /// </summary>
        public Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            Dictionary<string, string> mParams = new Dictionary<string, string>();
            mParams.Add("money", money.ToString());
            mParams.Add("energy", energy.ToString("0.00"));
            mParams.Add("hungry", hungry.ToString("0.00"));
            mParams.Add("level", level.ToString());
            mParams.Add("oxygen", oxygen.ToString("0.00"));
            mParams.Add("armor", armor.ToString("0.00"));
            return mParams;
        }

        void UpdateAllParams()
        {

        }
    }

    /// <summary>
    /// The only class whose dictionary has a variable number of entries: a count key plus one key
    /// per carriage value.
    /// </summary>
    public class EventsTrain : IEngineParams
    {
        public int money;
        public int experience;
        public int train;
        public float engine;
        public float speed;
        public float brakes;
        /// <summary>
        /// This initializer is replaced at once by the list the constructor passes to SetAllParams.
        /// SetAllParams stores the caller's list reference, so later changes the caller makes to
        /// that list appear in GetAllParams output.
        /// </summary>
        public List<float> carriages = new List<float>();
        public float train_congestion;
        public int current_speed;
        public int current_view;

        public EventsTrain()
        {
            // Passes a new empty list, so carriages starts non-null and GetAllParams reports
            // carriage_count as "-1" until entries are added.
            SetAllParams(-1, -1, -1, -1f, -1f, -1f, new List<float>(), -1f, -1, -1);
        }

        public void SetAllParams(int money, int experience, int train, float engine, float speed,
            float brakes, List<float> carriages, float train_congestion, int current_speed, int current_view)
        {
            this.money = money;
            this.experience = experience;
            this.train = train;
            this.engine = engine;
            this.speed = speed;
            this.brakes = brakes;
            this.carriages = carriages;
            this.train_congestion = train_congestion;
            this.current_speed = current_speed;
            this.current_view = current_view;
        }

        public Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            Dictionary<string, string> mParams = new Dictionary<string, string>();
            mParams.Add("money", money.ToString());
            mParams.Add("experience", experience.ToString());
            mParams.Add("train", train.ToString());
            mParams.Add("engine", engine.ToString("0.00"));
            mParams.Add("speed", speed.ToString("0.00"));
            mParams.Add("brakes", brakes.ToString("0.00"));
            // Both a null list and an empty list take the else branch. The null check lets callers
            // pass null to SetAllParams without a crash here.
            if (carriages != null && carriages.Count > 0)
            {
                mParams.Add("carriage_count", carriages.Count.ToString());
                for (int i = 0; i < carriages.Count; i++)
                {
                    // Keys are numbered from 1. For example, a list [2.5, 3] produces
                    // carriage_count "2", carriage1 "2.50" and carriage2 "3.00".
                    mParams.Add("carriage" + (i + 1).ToString(), carriages[i].ToString("0.00"));
                }
            }
            else
            {
                // Reports -1 as the count, matching the placeholder used for other unset fields,
                // and adds no numbered carriage keys.
                mParams.Add("carriage_count", "-1");
            }
            mParams.Add("train_congestion", train_congestion.ToString("0.00"));
            mParams.Add("current_speed", current_speed.ToString());
            mParams.Add("current_view", current_view.ToString());
            return mParams;
        }

        void UpdateAllParams()
        {

        }
    }
}
