/// <summary>
/// Item use actions; NotSet is -1 and stays distinct from None at 0.
/// </summary>
public enum ItemUsingType{
  NotSet = -1,
  None = 0,
  Eat = 1,
  Use,
  Equip,
  PlayPhrase,
  Loot,
  Poot,
  Wear,
  Enchant
}
