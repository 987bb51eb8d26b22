/// <summary>
/// The lock over a season on the season screen.
/// </summary>
public class SeasonLockInfo : MotorLockTag {
}
