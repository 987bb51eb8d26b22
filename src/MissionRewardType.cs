/// <summary>
/// The kinds of reward a completed mission can pay out.
/// </summary>
public enum MissionRewardType
{
    Coin,
    Diamond,
    Performance,
    Reserve,
    RevivalSprint,
    Shield,
    StartSprint
}
