/*
 * Buys the showroom's selected motor, at its normal or promo price. OnEnable refreshes the cost
 * label, the icon and the promo tip. BuyMotor and BuyPromoMotor store the cost in play in
 * currentCost and ask it to charge, and the charge callback runs CostSuccess. CostSuccess unlocks
 * the motor according to currency type, moves to the garage, shows success and starts the unlock
 * animation, which locks input. EndAnimation unlocks input again and switches to the motor view.
 */
using UnityEngine;

public class BuyMotorButton : MonoBehaviour
{
	public UILabel costLabel;

	public UISprite costIcon;

	public MotorLockTag motorLockTag;

	public GameObject tips;

	public UILabel tipsLabel;

	public UILabel tipsDownLabel;

	/// <summary>
	/// Read again from the showroom on every refresh and purchase, so it matches the selection at
	/// that moment.
	/// </summary>
	private MotorData motorData;

	/// <summary>
	/// Holds the cost that was last charged; CostSuccess switches on its type, so it must be set
	/// before Cost is called.
	/// </summary>
	private CostInfo currentCost;

	private void OnEnable()
	{
		UpdateInfo();
	}

	public void OnClick()
	{
		BuyMotor();
	}

	private void UpdateInfo()
	{
		motorData = MotorShowController.instance.SelectedMotor();
		motorData.unLockCost.UpdateLabel(costLabel);
		motorData.unLockCost.UpdateIcon(costIcon);
		// The tip appears only when server flag index 2 is 1 and the motor is in the promo list.
		if (GameData.ServerConfigs[2] == 1 && CommonUtil.IsIntArrayContain(GameData.allPromoMotorId, motorData.motorIndex))
		{
			tips.SetActive(true);
			tipsLabel.text = "钻石促销";
			tipsDownLabel.text = "赠送车辆";
		}
		else
		{
			tips.SetActive(false);
		}
	}

	public void BuyMotor()
	{
		motorData = MotorShowController.instance.SelectedMotor();
		GameAnalytics.EventAnaytics("Button_Click_BuyMotor_" + motorData.motorType.ToString());
		currentCost = motorData.unLockCost;
		// Queued so that a diamond purchase short of funds can be offered again after a top-up; a
		// successful diamond unlock clears the queue.
		DiamondBuyQueue.instance.AddBuyMotor(currentCost.value, this);
		motorData.unLockCost.Cost(gameObject, (bool result) => CostSuccess());
	}

	public void BuyPromoMotor()
	{
		motorData = MotorShowController.instance.SelectedMotor();
		GameAnalytics.EventAnaytics("Button_Click_BuyMotor_" + motorData.motorType.ToString());
		currentCost = motorData.promoCost;
		motorData.promoCost.Cost(gameObject, (bool result) => CostSuccess());
	}

	public void CostSuccess()
	{
		DialogRootController.instance.CloseDialog();
		// Analytics logs the normal unlock cost, even on the promo path.
		GameAnalytics.BuyPropAnaytics("Motor_" + motorData.motorType.ToString(), motorData.unLockCost.type, motorData.unLockCost.value);
		switch (currentCost.type)
		{
			case CostType.Diamond:
			{
				DiamondBuyQueue.instance.RemoveAll();
				Interface.DiamondUnlockMotor(GameData.diamondCount - motorData.unLockCost.value, motorData.motorIndex, null);
				break;
			}
			case CostType.Gold:
			{
				Interface.GoldUnlockMotor(GameData.goldCount - motorData.unLockCost.value, motorData.motorIndex, null);
				break;
			}
			case CostType.Yuan:
			{
				// A real-money purchase adds the motor's gift diamonds and deducts nothing.
				Interface.DiamondUnlockMotor(GameData.diamondCount + motorData.handselCost.value, motorData.motorIndex, null);
				break;
			}
		}
		if (MenuRootController.instance.currentType() != MenuType.GARAGE)
		{
			GameData.isTryToBuyMotor = true;
			MenuRootController.instance.ShowMenu(MenuType.GARAGE);
		}
		DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
		SoundManager.instance.PlayBuySuccess();
		StartAnimation();
	}

	public void StartAnimation()
	{
		// Input stays blocked through SetUnClickLayer until EndAnimation restores it.
		GameData.isPlayAnimation = true;
		MenuRootController.instance.SetUnClickLayer();
		motorLockTag.ShowUnLockAnimation();
	}

	public void EndAnimation()
	{
		GameData.isPlayAnimation = false;
		MenuRootController.instance.SetClickLayer();
		MenuRootController.instance.ShowMenu(MenuType.MOTOR_VIEW);
		MotorShowController.instance.ShowMotorFront();
	}
}
