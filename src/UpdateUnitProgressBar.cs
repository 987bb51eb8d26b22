/*
 * Lights one progress segment per grade for the selected motor's unit of this type. Segments below
 * the grade are active and the rest inactive; for example, grade 3 turns on indices 0 to 2. It
 * redraws only when the grade changes, and grade starts at -1 so the first frame always draws.
 */
using UnityEngine;

public class UpdateUnitProgressBar : MonoBehaviour {
	
	public MotorUnitType type;
	
	public GameObject[] progressIns;
	
	MotorData motorData;
	
	MotorUnit motorUnit;
	
	int grade = -1;

	void Start () {
		Update();
	}
	
	void Update () {
		UpdateCurrentMotor();
		if(grade != motorUnit.unitGrade){
			grade = motorUnit.unitGrade;
			ShowGrade(grade);
		}
	}

	void UpdateCurrentMotor(){
		if(motorData != MotorShowController.instance.SelectedMotor()){
			motorData = MotorShowController.instance.SelectedMotor();
			// If several units share the type, the last match is used.
			for(int i = 0; i < motorData.motorUnits.Length; i++){
				if(motorData.motorUnits[i].type == type){
					motorUnit = motorData.motorUnits[i];
				}
			}
		}
	}
	
	void ShowGrade(int grade){
		for(int i = 0; i < progressIns.Length; i++){
			if(i < grade){
				progressIns[i].SetActive(true);
			}else{
				progressIns[i].SetActive(false);
			}
		}
	}
}
