/// <summary>
/// Bot kinds; Ground is explicitly 0, and Bird, Fish and Simple follow as 1 to 3.
/// </summary>
public enum BotType{
  Ground = 0,
  Bird,
  Fish,
  Simple,
}
