/*
 * Upgrade button for one unit type of the selected motor. Each frame it rebinds to the unit of
 * that type when the selection changes. It then shows the next grade's cost, or hides the button
 * and shows maxTag at the top grade. UpdateUnit either sends a guided upgrade directly, or charges
 * the next grade's buyCost (queueing diamond costs in DiamondBuyQueue first). In that second path
 * it subtracts the cost from GameData and asks Interface.MotorUnitLevelUp to raise the grade.
 * CostSuccess runs when that request's callback fires.
 */
using UnityEngine;

public class UpdateUnitButton : MonoBehaviour {

	public MotorUnitType type;
	
	public UILabel costLabel;
	
	public UISprite costIcon;
	
	public UIButton updateButton;

    public GameObject maxTag;
	
	/// <summary>
	/// Cached selection; motorUnit and unitIndex belong to it and are replaced together in
	/// UpdateCurrentMotor.
	/// </summary>
	MotorData motorData;

	MotorUnit motorUnit;

    /// <summary>
    /// Last shown cost value and type; the label and icon are rewritten only when these differ from
    /// the next grade's cost.
    /// </summary>
    int costValue = -1;

	CostType costType = CostType.None;
	
	int unitIndex = -1;
	
	void Start(){
		Update();
	}
	
	void Update(){
		UpdateCurrentMotor();
		// unitGradeInfos has one entry per grade, so a grade below the last index has a next one.
		// For example, with 5 entries, grades 0 to 3 show the cost of grade+1 and grade 4 shows
		// maxTag.
		if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1){
			if(!updateButton.gameObject.activeInHierarchy){
				updateButton.gameObject.SetActive(true);
			}
			if(costValue != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value){
				costValue = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value;
				motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.UpdateLabel(costLabel);
			}
			if(costType != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type){
				costType = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type;
				motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.UpdateIcon(costIcon);
			}
            if (maxTag.activeInHierarchy)
            {
                maxTag.SetActive(false);
            }
		}else
		if(motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length - 1){
			if(updateButton.gameObject.activeInHierarchy){
				updateButton.gameObject.SetActive(false);
			}
            if (!maxTag.activeInHierarchy)
            {
                maxTag.SetActive(true);
            }
		}
	}
	
	void UpdateCurrentMotor(){
		if(motorData != MotorShowController.instance.SelectedMotor()){
			motorData = MotorShowController.instance.SelectedMotor();
			// If several units share the type the last match wins; if none match, motorUnit and
			// unitIndex keep their values from the previous motor.
			for(int i = 0; i < motorData.motorUnits.Length; i++){
				if(motorData.motorUnits[i].type == type){
					motorUnit = motorData.motorUnits[i];
					unitIndex = i;
				}
			}
		}
	}
	
	public void UpdateUnit(){
        GameAnalytics.EventAnaytics("Button_Click_Update_Motor_" + motorUnit.type.ToString());

        // Guide path: while the menu guide is showing and the first motor's first unit is below
        // grade 2, the upgrade is sent without calling Cost, and the guide moves on to
        // END_UPDATE_MOTOR.
        if (GameData.motorDatas[0].motorUnits[0].unitGrade < 2 && GameData.isShowMenuGuide)
        {
            Interface.MotorUnitLevelUp(motorData.motorIndex, unitIndex, GameData.motorDatas[0].motorUnits[0].unitGrade + 1, GameData.goldCount, GameData.diamondCount, (ondone) => { CostSuccess(); });
            GuideExeMessage.instance.CloseGuide();
            GuideExeMessage.instance.ShowGuide(GuideType.END_UPDATE_MOTOR);
        }
        else
        {
            if (motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type == CostType.Diamond)
            {
                // Only diamond costs are queued; DiamondBuyQueue.DoDiamondBuy calls this method
                // again on the stored button.
                DiamondBuyQueue.instance.AddUpdateUnit(motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value, this);
            }
            motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.Cost(gameObject, (isSuccess) =>
            {
                switch (motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type)
                {
                    case CostType.Gold:
                        // The local balances are reduced before the request, so
                        // Interface.MotorUnitLevelUp receives the new totals. The target grade is
                        // UserAllInfo's stored grade for this unit plus one.
                        GameData.goldCount -= motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value;
                        break;
                    case CostType.Diamond:
                        GameData.diamondCount -= motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value;
                        break;
                }

                Interface.MotorUnitLevelUp(motorData.motorIndex, unitIndex, UserAllInfo.allInfo.motorDatas[motorData.motorIndex].motorUnits[unitIndex].unitGrade + 1, GameData.goldCount, GameData.diamondCount, (ondone) => { CostSuccess(); });
            });

        }
	}
	
	public void CostSuccess(){
        // The grade has already been raised: the price paid is the current grade's.
        GameAnalytics.BuyPropAnaytics(motorData.motorType.ToString() + "_" + motorUnit.type.ToString(),
                motorUnit.unitGradeInfos[motorUnit.unitGrade].buyCost.type,
                motorUnit.unitGradeInfos[motorUnit.unitGrade].buyCost.value);
		MissionDataCollector.CollectUpdateMotor(1);
        SoundManager.instance.PlayUpGrade();
        MotorShowController.instance.ShowUpdateGlow();

        // The update guide is turned off once the first motor's first unit reaches grade 1, and
        // the change is saved both locally and through Interface.
        if (GameData.isNeedUpdateGuide && motorData.motorIndex == 0 && motorData.motorUnits[0].unitGrade >= 1)
        {
            GameData.isNeedUpdateGuide = false;

            CommonUtil.SetDataBool("isNeedUpdateGuide", false);
            Interface.NeedUpdateGuideChange(false, null);
        }

        UI.StartBoard.instance.UpdateMotorUpdateBoard();
    }
	
}
