/// <summary>
/// A motor's upgradable parts; the int is the unit table's UnitType column and the "Icon_Unit_N" sprite.
/// </summary>
public enum MotorUnitType
{
    Brake,
    Engine,
    Nitrogen,
    Tire
}
