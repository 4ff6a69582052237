/*
 * Declares the analytics contract and the data it carries. An IAnalytics implementation reports
 * whether it has been initialised and can be initialised. It then sends either a single name, key
 * and value event or a whole Ev object. Ev bundles an event name, a message, a critical flag and a
 * list of string pairs. The enums name record outcomes, log verbosity, menu screens, game genres
 * and user gender, and IEngineParams returns its parameters as a string dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AnalyticsPack
{
    public interface IAnalytics
    {
        bool IsInited();
        void Init();

        void InvokeEvent(string name, string key, string val);
        void InvokeEvents(Ev e);

    }

    public class Ev
    {
        public bool isCritical;
        public string message;

        /// <summary>
        /// Навзание события
        /// </summary>
        public string name;

        /// <summary>
        /// A list rather than a dictionary, so keys may repeat and their order is kept.
        /// </summary>
        public List<KeyValuePair<string, string>> pairs;
    }

    public enum EventRecordStatus
    {
        Failed,
        Recorded,
        UniqueCountExceeded,
        ParamsCountExceeded,
        LogCountExceeded,
        LoggingDelayed
    }

    public enum LogLevel
    {
        /// <summary>
        /// Do not output to log console.
        /// </summary>
        None,

        /// <summary>
        /// Output errors to log console.
        /// </summary>
        CriticalOnly,

        Debug,

        /// <summary>
        /// Output all logs to console.
        /// </summary>
        All,
    }

    public enum Menu
    {
        /// <summary>
        /// Numbering starts at 1, so default(Menu), which is 0, matches no named screen.
        /// </summary>
        MainMenu = 1,
        PauseWindow,
        WinWindow,
        LoseWindow,
        ShopWindow,
        GameWindow,
        NoMoneyWindow,
        SettingsWindow,
        Levels
    }


    public enum GameEngine
    {
        NA = 0,
        FIGHTINGS,
        ANIMAL,
        ANGRY_ANIMAL,
        RACING,
        OFFROAD,
        COOKING,
        SURVIVAL,
        ESCAPE,
        HELLO_N,
        TRAIN,
        DRIVER,
        NIGHTS,
        GTA
    }

    public enum UserGender
    {
        None = 0,
        Male,
        Female
    }

    interface IEngineParams
    {
        Dictionary<string, string> GetAllParams();
    }
}
