using UnityEngine;

/// <summary>
/// One motor of the garage: its figures and prices, its units, and its live state (lock, hire) read through
/// GameData.motorDatas.
/// </summary>
public class MotorData : MonoBehaviour
{
    public int motorIndex;
    public MotorType motorType;
    public string motorName;
    public int motorGrade;

    public CostInfo unLockCost;
    public CostInfo hiredCost;
    public CostInfo allUpdateCost;
    public CostInfo handselCost;
    public CostInfo promoCost;

    public MotorUnit[] motorUnits;

    public bool isLock
    {
        get { return GameData.motorDatas[motorIndex].isLock; }
        set { GameData.motorDatas[motorIndex].isLock = value; }
    }

    public bool isHired
    {
        get { return GameData.motorDatas[motorIndex].isHired; }
        set { GameData.motorDatas[motorIndex].isHired = value; }
    }

    public float CurrentEngineValue { get { return UnitValue(MotorUnitType.Engine); } }
    public float CurrentBrakeValue { get { return UnitValue(MotorUnitType.Brake); } }
    public float CurrentTireValue { get { return UnitValue(MotorUnitType.Tire); } }
    public float CurrentNitrogenValue { get { return UnitValue(MotorUnitType.Nitrogen); } }

    float UnitValue(MotorUnitType type)
    {
        foreach (MotorUnit unit in motorUnits)
        {
            if (unit.type == type)
            {
                return unit.unitGradeInfos[Mathf.Min(unit.unitGrade, unit.unitGradeInfos.Length - 1)].unitValue;
            }
        }
        return 0;
    }

    /// <summary>
    /// True when every unit is at its top grade.
    /// </summary>
    public bool isAllUpdate()
    {
        foreach (MotorUnit unit in motorUnits)
        {
            if (unit.unitGrade < unit.unitGradeInfos.Length - 1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Raises every unit to its top grade once the price (allUpdateCost) is paid.
    /// </summary>
    public void updateAllUnits()
    {
        int diamonds = allUpdateCost.type == CostType.Diamond ? GameData.diamondCount - allUpdateCost.value : GameData.diamondCount;
        Interface.AllMotorUnitsLevelUpUseDiamond(motorIndex, diamonds);
        foreach (MotorUnit unit in motorUnits)
        {
            unit.unitGrade = unit.unitGradeInfos.Length - 1;
        }
    }
}
