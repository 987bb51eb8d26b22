/*
 * Shows the cost of upgrading every unit of the motor selected in MotorShowController and handles
 * paying for it. OnEnable caches that motor and draws its all-update cost. OnClick logs the click,
 * registers the price with DiamondBuyQueue, then asks the cost to charge. The charge callback runs
 * CostSuccess, which upgrades the units, plays glow and sound, shows success and refreshes the
 * start board.
 */
using UnityEngine;

namespace UI
{
    public class AllUpdateMotorButton : MonoBehaviour
    {
        /// <summary>
        /// label
        /// </summary>
        public UILabel costLabel;
        /// <summary>
        /// icon
        /// </summary>
        public UISprite costIcon;

        /// <summary>
        /// Captured in OnEnable, so a click uses the motor that was selected when the button was
        /// last enabled.
        /// </summary>
        private MotorData motorData;

        void OnEnable()
        {
            UpdateInfo();
        }

        void UpdateInfo()
        {
            motorData = MotorShowController.instance.SelectedMotor();
            motorData.allUpdateCost.UpdateIcon(costIcon);
            motorData.allUpdateCost.UpdateLabel(costLabel);
        }

        public void OnClick()
        {
            GameAnalytics.EventAnaytics("Button_Click_AllUpdateMotor");
            DiamondBuyQueue.instance.AddAllUpdateUnit(motorData.allUpdateCost.value, this);
            motorData.allUpdateCost.Cost(gameObject, delegate(bool result)
            {
                CostSuccess();
            });
        }

        public void CostSuccess()
        {
            GameAnalytics.BuyPropAnaytics(motorData.motorType.ToString() + "_AllUpdate", motorData.allUpdateCost.type, motorData.allUpdateCost.value);
            // success
            motorData.updateAllUnits();
            MotorShowController.instance.ShowUpdateGlow();
            SoundManager.instance.PlayUpGrade();
            motorData.allUpdateCost.ShowSuccess();
            StartBoard.instance.UpdateMotorUpdateBoard();
        }
    }
}
