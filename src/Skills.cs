/// <summary>
/// Skill identifiers starting at Building = 1, so Starve ends at 13.
/// </summary>
public enum Skills
{
    Building = 1,
    Squirrel,
    Fishing,
    Crafting,
    Clothier,
    Hunting,
    Lumbering,
    Gunsmith,
    Cooking,
    Health,
    Mining,
    Stamina,
    Starve,
}
