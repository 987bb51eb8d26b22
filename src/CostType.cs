/// <summary>
/// What a price is paid in. Gold must be 0: the lottery request sends (int)type == 0 ? 1 : 2, and the value indexes GameData.costIconNames and is the motor table's costType column.
/// </summary>
public enum CostType
{
    Gold,
    Diamond,
    Yuan,
    Lottery,
    None
}
