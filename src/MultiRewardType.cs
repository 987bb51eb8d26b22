/// <summary>
/// The kinds of multiplayer reward; MultiRewardInfo maps each server sign to one of these.
/// </summary>
public enum MultiRewardType
{
    Gold,
    Diamond,
    Weapon_Cactus,
    Weapon_Chain,
    Weapon_Bat,
    Prop_Missile,
    Prop_StartSprint,
    Prop_Reserve_Double,
    Prop_Shield,
    Prop_RevivalSprint,
    Prop_Performance
}
