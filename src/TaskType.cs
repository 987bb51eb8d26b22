/// <summary>
/// A level's star tasks.
/// </summary>
public enum TaskType
{
    GetCoin,
    Knocked,
    LimitTime,
    NoDamage,
    Roller,
    Spiral,
    UseMotor,
    UseWeapon
}
