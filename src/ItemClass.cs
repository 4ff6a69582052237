/// <summary>
/// Item categories: Weapon, Food and Others are 0 to 2, while Clothes jumps to 100.
/// </summary>
public enum ItemClass
{
    Weapon,
    Food,
    Others,
    Clothes = 100,
}
