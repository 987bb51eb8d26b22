/// <summary>
/// Saved as an int: Undone must be 0, the default of an absent "Mission{i}State".
/// </summary>
public enum MissionState
{
    Undone,
    Done,
    Received
}
