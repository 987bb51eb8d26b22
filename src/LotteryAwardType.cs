/// <summary>
/// The kinds of prize a lottery draw can award.
/// </summary>
public enum LotteryAwardType
{
    Motor,
    Coin,
    Diamond,
    Weapon_Cactus,
    Weapon_Chain,
    Weapon_Bat,
    Missile,
    StartSprint,
    Reserve_Doubled,
    Shield,
    RevivalSprint,
    Performance
}
