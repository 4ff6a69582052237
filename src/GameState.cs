/// <summary>
/// Game flow states: Play is fixed at 0, then Pause, Win, Lose and Tutorial take 1 to 4.
/// </summary>
public enum GameState
{
    Play = 0,
    Pause,
    Win,
    Lose,
    Tutorial
}
