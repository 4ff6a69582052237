/// <summary>
/// Recipe categories; None is -1, Tools starts at 0 and Clothes ends at 6.
/// </summary>
public enum RecipeList{
  None = -1,
  Tools = 0,
  Weapons,
  Foods,
  Chemistry,
  Buildings,
  Cook,
  Clothes
}
