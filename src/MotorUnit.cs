/// <summary>
/// One upgradable part of a motor and its grade.
/// </summary>
[System.Serializable]
public class MotorUnit
{
    public MotorUnitType type;

    public int unitGrade;

    /// <summary>
    /// Per grade: the unit's value and the price to reach that grade.
    /// </summary>
    public MotorInfo.motorunitinfo[] unitGradeInfos;
}
