/// <summary>
/// What a price is paid in. Gold must be 0: the value indexes GameData.costIconNames and is the motor table's costType column.
/// </summary>
public enum CostType
{
    Gold,
    Diamond,
    Yuan,
    Lottery,
    None
}
