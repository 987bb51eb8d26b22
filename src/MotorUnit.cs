/// <summary>
/// One upgradable part of a motor and its grade.
/// </summary>
[System.Serializable]
public class MotorUnit
{
    public MotorUnitType type;

    public int unitGrade;
}
