/// <summary>
/// The guide steps GuideExeMessage shows.
/// </summary>
public enum GuideType
{
    START_SELECT_WEAPON,
    UPDATE_MOTOR,
    END_UPDATE_MOTOR,
    FINISH
}
