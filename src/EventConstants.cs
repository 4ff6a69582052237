/// <summary>
/// Event name strings usable as EventsManager keys; they are static but not readonly, so they can
/// be reassigned.
/// </summary>
public class EventConstants{

public static string NO_MONEY = "no_money";
public static string CLOUD_LOAD_START = "cloud_load_start";
public static string CLOUD_LOADED = "cloud_loaded";
public static string BUY = "buy";
public static string UPDATE_GUI = "update_gui";
public static string REWARD_SHOWN = "reward_shown";
public static string REWARD_CANCELED = "reward_canceled";
}
