/*
 * When server config index 2 is 1, opens the promo for the showroom's selected motor; otherwise it
 * shows a coming-soon dialog.
 */
using UnityEngine;

public class BuyGoldGiveMotorButton : MonoBehaviour
{
	private void OnClick()
	{
		if (GameData.ServerConfigs[2] == 1)
		{
			MotorPromo.instance.ShowPromoWithoutStore(MotorShowController.instance.SelectedMotor().motorIndex);
		}
		else
		{
			DialogRootController.instance.ShowDialog(DialogType.DiamondPromoComingSoon);
		}
	}
}
