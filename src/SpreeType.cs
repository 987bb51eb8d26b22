/// <summary>
/// What a gift pack item grants.
/// </summary>
public enum SpreeType
{
    Gold,
    Diamond,
    Prop_StartSprint,
    Prop_Reserve,
    Prop_Shield,
    Prop_RevivalSprint,
    Prop_Performance,
    Prop_Missile,
    Weapon_Bat,
    Weapon_Chain,
    Weapon_Cactus,
    Motor
}
