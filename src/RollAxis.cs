/// <summary>
/// The axis a bike rolls around in a roll zone (AIrRollTrigger).
/// </summary>
public enum RollAxis
{
    Forward,
    Side
}
