/// <summary>
/// Equipment slots numbered from head = 1 to bag = 6; 0 has no name.
/// </summary>
public enum Slot
{
    head = 1,
    body,
    lags,
    hand,
    steps,
    bag
}
