/// <summary>
/// The two mission kinds: accumulating ones and daily ones.
/// </summary>
public enum MissionType
{
    Add_Up,
    Daily
}
