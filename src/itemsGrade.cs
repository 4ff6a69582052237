/// <summary>
/// Item grades: None is -1, Map is 0, then Low is 1, Normal is 2 and Rare is 3.
/// </summary>
public enum itemsGrade{
  None = -1,
  Map = 0,
  Low = 1,
  Normal,
  Rare
}
