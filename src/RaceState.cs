/// <summary>
/// Ready is the default: it is read before a race starts.
/// </summary>
public enum RaceState
{
    Ready,
    Started,
    Finished
}
