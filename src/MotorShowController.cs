using UnityEngine;

/// <summary>
/// The garage's motor carousel: BackupMotors holds every motor (a MotorData each, in motor id order), Motors the ones
/// shown; one of them is selected (UserAllInfo.motorShowIndex, GameData.selectedMotor). The motors take their name,
/// type, unlock price and units from the motor table (MotorInfo).
/// </summary>
public class MotorShowController : MonoBehaviour
{
    public static MotorShowController instance;

    public GameObject[] BackupMotors;

    public GameObject[] Motors;

    public GameObject updateGlow;

    public bool IsMoving;

    void Awake()
    {
        instance = this;
        MotorInfo info = new MotorInfo();
        info.Init();
        foreach (GameObject motor in BackupMotors)
        {
            Fill(motor.GetComponent<MotorData>(), MotorInfo.datamanager.Ins());
        }
        updateShowMotors();
        GameData.selectedMotor = SelectedMotor();
    }

    /// <summary>
    /// A motor's figures from its table row; its units are the player's own (GameData.motorDatas), each given its
    /// per-grade rows (a unit set holds 6 grades of each of the 4 unit types, in type order).
    /// </summary>
    static void Fill(MotorData motor, MotorInfo.datamanager data)
    {
        MotorInfo.motorinfo row = data.motorList[motor.motorIndex];
        motor.motorType = row.motorType;
        motor.motorName = row.motorName;
        motor.unLockCost = row.unLockCost.ToCostInfo();
        motor.motorUnits = GameData.motorDatas[motor.motorIndex].motorUnits;
        foreach (MotorUnit unit in motor.motorUnits)
        {
            unit.unitGradeInfos = data.unitList.GetRange((row.unitId * 4 + (int)unit.type) * 6, 6).ToArray();
        }
    }

    public MotorData SelectedMotor()
    {
        return Motors[Mathf.Clamp(UserAllInfo.allInfo.motorShowIndex, 0, Motors.Length - 1)].GetComponent<MotorData>();
    }

    /// <summary>
    /// The motor with that id, from the full list.
    /// </summary>
    public MotorData GetMotorDataFromBack(int motorIndex)
    {
        foreach (GameObject motor in BackupMotors)
        {
            if (motor.GetComponent<MotorData>().motorIndex == motorIndex)
            {
                return motor.GetComponent<MotorData>();
            }
        }
        return null;
    }

    public MotorData GetMotorDataByRealIndex(int motorIndex)
    {
        return GetMotorDataFromBack(motorIndex);
    }

    public bool isAllBought()
    {
        foreach (GameObject motor in BackupMotors)
        {
            if (motor.GetComponent<MotorData>().isLock)
            {
                return false;
            }
        }
        return true;
    }

    public void updateShowMotors()
    {
        Motors = BackupMotors;
    }

    /// <summary>
    /// Shows the selected motor alone.
    /// </summary>
    public void resetMotors()
    {
        updateShowMotors();
        MotorData selected = SelectedMotor();
        foreach (GameObject motor in Motors)
        {
            motor.SetActive(motor.GetComponent<MotorData>() == selected);
        }
    }

    public void ShowNext()
    {
        Select(UserAllInfo.allInfo.motorShowIndex + 1);
    }

    public void ShowPre()
    {
        Select(UserAllInfo.allInfo.motorShowIndex - 1);
    }

    void Select(int index)
    {
        if (index < 0 || index >= Motors.Length)
        {
            return;
        }
        UserAllInfo.allInfo.motorShowIndex = index;
        CommonUtil.SetDataInt("MotorShowIndex", index);
        resetMotors();
        GameData.selectedMotor = SelectedMotor();
        MenuRootController.instance.UpdateBoards();
    }

    public void ShowMotorFront()
    {
        SelectedMotor().transform.localRotation = Quaternion.identity;
    }

    public void ShowUpdateGlow()
    {
        updateGlow.SetActive(true);
    }
}
