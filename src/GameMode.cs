/// <summary>
/// Game modes numbered from 1: Missions is 1 and Survival is 2, leaving 0 without a name.
/// </summary>
public enum GameMode{
  Missions = 1,
  Survival = 2
}
