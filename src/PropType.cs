/// <summary>
/// The int indexes the prop slots (GameData.propDatas): StartSprint 1 to Missile 6.
/// </summary>
public enum PropType
{
    Roll,
    StartSprint,
    Reserve,
    Shield,
    RevivalSprint,
    Performance,
    Missile,
    None,
    Coin,
    Nitrogen,
    Weapon
}
