/*
 * Hires the showroom's selected motor for gold. OnEnable shows the hire cost, and HireMotor
 * charges it. The charge callback runs CostSuccess, which sends the reduced gold and an
 * incremented hire count and then refreshes the garage board.
 */
using UnityEngine;

namespace UI
{
	public class HireMotorButton : MonoBehaviour
	{
		public UISprite costIcon;

		public UILabel costLabel;

		private MotorData motorData;

		private void OnEnable()
		{
			UpdateInfo();
		}

		public void OnClick()
		{
			HireMotor();
		}

		private void UpdateInfo()
		{
			motorData = MotorShowController.instance.SelectedMotor();
			motorData.hiredCost.UpdateIcon(costIcon);
			motorData.hiredCost.UpdateLabel(costLabel);
		}

		public void HireMotor()
		{
			// The selection is read again so that the charge applies to the motor shown now.
			motorData = MotorShowController.instance.SelectedMotor();
			GameAnalytics.EventAnaytics("Button_Click_HireMotor_" + motorData.motorType.ToString());
			motorData.hiredCost.Cost(gameObject, (bool result) => CostSuccess());
		}

		public void CostSuccess()
		{
			GameAnalytics.BuyPropAnaytics("Hire_" + motorData.motorType.ToString(), motorData.hiredCost.type, motorData.hiredCost.value);
			// The hire count comes from GameData.motorDatas by motor index plus one; for example,
			// a motor hired twice is sent 3.
			Interface.MotorHired(GameData.goldCount - motorData.hiredCost.value, motorData.motorIndex, GameData.motorDatas[motorData.motorIndex].hiredTimes + 1, (bool done) => {
				SoundManager.instance.PlayBuySuccess();
				StartBoard.instance.UpdateGarageBoard();
			});
		}
	}
}
