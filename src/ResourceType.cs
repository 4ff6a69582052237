/// <summary>
/// Resource kinds explicitly numbered 1 to 5, leaving 0 without a name.
/// </summary>
public enum ResourceType
{
    Tree = 1,
    Rock = 2,
    Bush = 3,
    Flower = 4,
    Fish = 5
}
