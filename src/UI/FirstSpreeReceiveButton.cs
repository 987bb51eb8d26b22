/*
 * Button in the first-spree dialog. Without a first-spree purchase or diamond recharge it reads
 * 立刻充值 and sends the player to the store. Otherwise it reads 领取奖励 and grants the spree through
 * SpreeData.CostSuccess.
 */
using UnityEngine;

namespace UI
{
	public class FirstSpreeReceiveButton : MonoBehaviour
	{
		public UILabel labText;

		public SpreeData spreeData;

		private void OnEnable()
		{
			if (!GameData.hasBuyFirstSpree && !GameData.hasRechargeDiamond)
			{
				DialogRootController.instance.CloseDialog();
				labText.text = "立刻充值";
			}
			else
			{
				labText.text = "领取奖励";
			}
		}

		private void OnClick()
		{
			if (!GameData.hasBuyFirstSpree && !GameData.hasRechargeDiamond)
			{
				DialogRootController.instance.CloseDialog();
				MenuRootController.instance.ShowMenu(MenuType.STORE);
			}
			else
			{
				spreeData.CostSuccess();
			}
		}
	}
}
