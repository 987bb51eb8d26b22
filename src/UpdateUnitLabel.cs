/*
 * For the selected motor's unit of its type, shows the current value and, when a higher grade
 * exists, the next value with an arrow between them. It rebinds to that unit when the selected
 * motor changes. Each label is rewritten only when its value differs from the cached one. Nitrogen
 * values get a percent sign.
 */
using UnityEngine;

public class UpdateUnitLabel : MonoBehaviour {
	
	public MotorUnitType type;

	public UILabel beforeLabel;

	float beforeValue;

	public UILabel afterLabel;

	float afterValue;

	public GameObject arrow;

	MotorData motorData;

	MotorUnit motorUnit;

	// Use this for initialization
	void Start () {
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateCurrentMotor();
		// A grade past the end of unitGradeInfos falls back to the last entry; for example, with 5
		// entries a grade of 5 or more shows entry 4.
		if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length && beforeValue != motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue){
			beforeValue = motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue;
			if(motorUnit.type == MotorUnitType.Nitrogen){
				beforeLabel.text = beforeValue + "%";
			}else{
				beforeLabel.text = beforeValue + "";
			}
		}else
		if(motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length && beforeValue != motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue){
			beforeValue = motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue;
			if(motorUnit.type == MotorUnitType.Nitrogen){
				beforeLabel.text = beforeValue + "%";
			}else{
				beforeLabel.text = beforeValue + "";
			}
		}
		// At the last index or beyond there is no next value, so the after label and the arrow are
		// hidden.
		if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1){
			if(!afterLabel.gameObject.activeInHierarchy){
				afterLabel.gameObject.SetActive(true);
			}
			if(!arrow.activeInHierarchy){
				arrow.SetActive(true);
			}
			if(afterValue != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue){
				afterValue = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue;
				if(motorUnit.type == MotorUnitType.Nitrogen){
					afterLabel.text = afterValue + "%";
				}else{
					afterLabel.text = afterValue + "";
				}
			}
		}else{
			if(afterLabel.gameObject.activeInHierarchy){
				afterLabel.gameObject.SetActive(false);
			}
			if(arrow.activeInHierarchy){
				arrow.SetActive(false);
			}
		}
	}
	
	void UpdateCurrentMotor(){
		// If no unit matches the type, motorUnit keeps the previous motor's unit.
		if(motorData != MotorShowController.instance.SelectedMotor()){
			motorData = MotorShowController.instance.SelectedMotor();
			for(int i = 0; i < motorData.motorUnits.Length; i++){
				if(motorData.motorUnits[i].type == type){
					motorUnit = motorData.motorUnits[i];
				}
			}
		}
	}

}
