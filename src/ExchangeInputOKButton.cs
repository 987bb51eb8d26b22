/*
 * Submits a redeem code. Spaces are stripped, an empty code is ignored, and the server's result
 * code decides the outcome. On 10000, the rewards in CompetitionController.exchangeRewardsArray
 * are listed for display and credited locally, and the input dialog is replaced by the reward
 * dialog. Code 10018 shows an already-used message, and any other code shows an invalid-code
 * message.
 */
using System.Collections;
using UnityEngine;

public class ExchangeInputOKButton : MonoBehaviour
{
	public UIInput exchangeCode;

	public UILabel labError;

	private void OnEnable()
	{
		labError.text = string.Empty;
	}

	private void OnClick()
	{
		if (!Interface.isNetworkConnected())
		{
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}
		// The stripped value is written back into the input, so the player sees the code that was
		// sent.
		exchangeCode.value = exchangeCode.value.Replace(" ", string.Empty);
		if (exchangeCode.value.Length <= 0)
		{
			return;
		}
		Interface.PostExchangeCode(true, exchangeCode.value, (int code) => {
			switch (code)
			{
				// PostExchangeCode reports -1 when the request fails, and that leads to the
				// timeout dialog.
				case -1:
				{
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
					break;
				}
				case 10000:
				{
					labError.text = string.Empty;
					setArrayList();
					for (int i = 0; i < CompetitionController.instance.exchangeRewardsArray.Length; i++)
					{
						CommonUtil.setLocalRewardByType(i, CompetitionController.instance.exchangeRewardsArray[i]);
					}
					DialogRootController.instance.CloseDialog();
					DialogRootController.instance.ShowDialog(DialogType.ExchangeReward);
					break;
				}
				case 10018:
				{
					labError.text = "该兑换码已被使用，请重新输入！";
					break;
				}
				default:
				{
					labError.text = "兑换码错误，请重新输入！";
					break;
				}
			}
		});
	}

	/// <summary>
	/// Builds a display entry for each nonzero reward slot: the slot index in hex followed by
	/// getRewardByType's text. For example, slot 10 with amount 5 gives "A" followed by that text.
	/// </summary>
	private void setArrayList()
	{
		CompetitionController.instance.exchangeRewards = new ArrayList();
		for (int i = 0; i < CompetitionController.instance.exchangeRewardsArray.Length; i++)
		{
			if (CompetitionController.instance.exchangeRewardsArray[i] > 0)
			{
				CompetitionController.instance.exchangeRewards.Add(i.ToString("X") + CommonUtil.getRewardByType(i, CompetitionController.instance.exchangeRewardsArray[i]));
			}
		}
	}
}
