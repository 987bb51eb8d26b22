/*
 * Shows a discount offer for the motor held in the static motorData, which must be set before the
 * dialog is enabled. The 3D motor preview is shown through MotorCameraController while the dialog
 * is visible and hidden when it closes.
 */
using UnityEngine;

public class MotorPromoDialog : MonoBehaviour
{
    public static MotorData motorData;
    public UISprite gradeIcon;
    public UILabel nameLabel;
    public GameObject[] costIcons;
    public UILabel costLabel;
    public UILabel originLabel;
    public UILabel nowLabel;
    public UILabel payCountLabel;
    public GameObject UnlockedTips;

    void Start()
    {
        MotorCameraController.instance.HideMotorPromo();
        // Unity runs OnEnable before Start on first activation, so the hide above would undo that
        // first show. Calling OnEnable again restores the preview and labels.
        OnEnable();
    }

    void OnEnable()
    {
        if (motorData != null)
        {
            if (!motorData.isHired&&!motorData.isLock)
            {
                UnlockedTips.SetActive(true);
            }
            else
            {
                UnlockedTips.SetActive(false);
            }
            MotorCameraController.instance.ShowMotorPromo();

            motorData.handselCost.UpdateIcon(costIcons);
            motorData.handselCost.UpdateLabel(costLabel);
            UI.UIInfo.SetMotorGradeIcon(gradeIcon, motorData.motorGrade);
            nameLabel.text = motorData.motorName;
            // The original price is converted to yuan: gold is divided by DiamondToGold and then
            // by YuanToDiamond, and diamonds only by YuanToDiamond. A yuan price shows no original
            // price, and any other cost type leaves the label's previous text.
            switch (motorData.unLockCost.type)
            {
                case CostType.Gold:
                    originLabel.text = "原价" + motorData.unLockCost.value / CostInfo.DiamondToGold / CostInfo.YuanToDiamond + "元，";
                    break;
                case CostType.Diamond:
                    originLabel.text = "原价" + motorData.unLockCost.value / CostInfo.YuanToDiamond + "元，";
                    break;
                case CostType.Yuan:
                    originLabel.text = string.Empty;
                    break;
            }
            nowLabel.text = "仅需" + motorData.promoCost.value + "元";
            payCountLabel.text = "您将发送一条短信，信息费" + motorData.promoCost.value + "元(不含通信费)。客服电话:4000000000";
        }
    }

    void OnDisable()
    {
        MotorCameraController.instance.HideMotorPromo();
    }
}
