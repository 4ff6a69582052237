/// <summary>
/// Bot temperament, numbered 0 to 3 from Flee up to Aggressive.
/// </summary>
public enum BotAggressiveness{
  Flee = 0,
  Weak = 1,
  Calm = 2,
  Aggressive = 3
}
