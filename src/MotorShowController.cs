using UnityEngine;

/// <summary>
/// The garage's motor carousel: BackupMotors holds every motor (a MotorData each, in motor id order), Motors the ones
/// shown; one of them is selected (UserAllInfo.motorShowIndex).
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
        updateShowMotors();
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
