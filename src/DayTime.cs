/// <summary>
/// Time-of-day choice: AllDay, Day or Night, numbered 0 to 2.
/// </summary>
public enum DayTime
{
    AllDay,
    Day,
    Night,
}
