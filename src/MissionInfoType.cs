/// <summary>
/// The kinds of progress a mission counts toward completion.
/// </summary>
public enum MissionInfoType
{
    PassLevel,
    BuyProp,
    UpdateMotor,
    GetCoin,
    Roller,
    Spiral,
    Knocked
}
