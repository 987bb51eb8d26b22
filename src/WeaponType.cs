/// <summary>
/// The int indexes the weapon slots (GameData.weaponDatas).
/// </summary>
public enum WeaponType
{
    Boots,
    Bat,
    Chain,
    Cactus
}
