/// <summary>
/// Build modes: None, Normal and OnlyFloorCraft, numbered 0 to 2.
/// </summary>
public enum buildMode
{
    None,
    Normal,
    OnlyFloorCraft
}
