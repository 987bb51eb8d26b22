/*
 * Drives two sliders for one motor unit of the motor currently selected in MotorShowController.
 * Each frame it first re-resolves the unit when the selection changes. It then eases the current
 * bar toward the unit's present grade value, or toward the last grade when the grade index is past
 * the table. In the upgrade menu it also shows a second bar easing toward the next grade. Raw
 * values are scaled per type: Tire as (v - 30) / 20, Engine v / 190, Nitrogen v / 30 and every
 * other type v / 1000. Each Lerp with 0.13 closes 13% of the remaining gap per frame.
 */
using UnityEngine;

public class MotorUnitProgressBar : MonoBehaviour {

    public MotorUnitType type;

    public UISlider currentBar;
    public UISlider updateBar;


    /// <summary>
    /// Cached, and compared by reference every frame, so motorUnit is searched again only when the
    /// selected motor changes.
    /// </summary>
    private MotorData motorData;
    private MotorUnit motorUnit;

	// Use this for initialization
	void Start () {

        // Calls Update directly so motorUnit is resolved and a first easing step is applied when
        // the component starts.
        Update();
	}
	
	// Update is called once per frame
	void Update () {
        // Must run before anything reads motorUnit, which stays unset until a matching unit is
        // found.
        UpdateCurrentMotor();

        if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length && currentBar.value != motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue)
        {
            if (type == MotorUnitType.Tire)
            {
                // Tire values are offset by 30 before scaling. Easing from 0 toward a target of
                // 0.5 gives 0.065 after one frame and about 0.122 after two.
                currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue - 30) / 20, 0.13f);
            }
            else if (type == MotorUnitType.Engine)
            {
                currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue) / 190, 0.13f);
            }
            else if (type == MotorUnitType.Nitrogen)
            {
                currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue) / 30, 0.13f);
            }
            else
            {
                currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue) / 1000, 0.13f);
            }
        }else if(motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length && currentBar.value != motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue)
        {
            // Once the grade runs past the last table entry, the bar keeps easing toward the final
            // grade's value with the same per-type scales.
            if (type == MotorUnitType.Tire)
            {
                currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length  - 1].unitValue-30)/20, 0.13f);
            }
            else if (type == MotorUnitType.Engine)
            {
                currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue) / 190, 0.13f);
            }
            else if (type == MotorUnitType.Nitrogen)
            {
                currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue) / 30, 0.13f);
            }
            else
            {
                currentBar.value = Mathf.Lerp(currentBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue) / 1000, 0.13f);
            }
        }

        // The upgrade preview needs a next grade, so unitGrade must be below Length - 1. That also
        // keeps the unitGrade + 1 index in range.
        if (MenuRootController.instance.currentType() == MenuType.MOTOR_UPDATE && motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1)
        {
            // Active state is checked first so SetActive is not called again each frame.
            if (updateBar.gameObject.activeInHierarchy == false)
            {
                updateBar.gameObject.SetActive(true);
            }

            if (updateBar.value != motorUnit.unitGradeInfos[motorUnit.unitGrade +1].unitValue)
            {
                if(type == MotorUnitType.Tire)
                {
                    updateBar.value = Mathf.Lerp(updateBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue - 30) / 20, 0.13f);
                }
                else if (type == MotorUnitType.Engine)
                {
                    updateBar.value = Mathf.Lerp(updateBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue) / 190, 0.13f);
                }
                else if (type == MotorUnitType.Nitrogen)
                {
                    updateBar.value = Mathf.Lerp(updateBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue) / 30, 0.13f);
                }
                else
                {
                    updateBar.value = Mathf.Lerp(updateBar.value, (motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue) / 1000, 0.13f);
                }
            }

        }
        else
        {
            // Hidden outside the upgrade menu and also at the final grade, when there is nothing
            // to preview.
            if(updateBar.gameObject.activeInHierarchy == true)
            {
                updateBar.gameObject.SetActive(false);
            } 
        }

    }


    /// <summary>
    /// When the new motor has no unit of this type, motorUnit keeps whatever it held before. When
    /// several match, the last one wins.
    /// </summary>
    void UpdateCurrentMotor()
    {
        if(motorData != MotorShowController.instance.SelectedMotor())
        {
            motorData = MotorShowController.instance.SelectedMotor();


            for (int i = 0; i < motorData.motorUnits.Length; i++)
            {
                if (motorData.motorUnits[i].type == type)
                {
                    motorUnit = motorData.motorUnits[i];
                }
            }
        }
    }


}
