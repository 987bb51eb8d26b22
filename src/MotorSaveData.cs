/// <summary>
/// A motor's live state in GameData.motorDatas, indexed by motor id.
/// </summary>
public class MotorSaveData
{
    public bool isLock;

    public bool isHired;

    public int hiredTimes;

    public MotorUnit[] motorUnits;
}
