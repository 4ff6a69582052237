/// <summary>
/// Bot behaviour states, implicitly numbered 0 to 4 from Idle to Attack.
/// </summary>
public enum BotState
{
    Idle,
    Walk,
    Run,
    Death,
    Attack,
}
