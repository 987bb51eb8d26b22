/// <summary>
/// The kind of a daily sign-in reward.
/// </summary>
public enum DailyRewardType
{
    Gold,
    Diamond
}
