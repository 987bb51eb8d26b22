/// <summary>
/// One AI rival of a level: its skill level, bike and weapon.
/// </summary>
public class LevelAIInfo
{
    public int aiLevel;
    public MotorType motorType;
    public WeaponType weaponType;
}
