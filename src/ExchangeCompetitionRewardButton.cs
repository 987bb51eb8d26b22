/*
 * Fetches the saved phone and address from the server and, on success, opens the reward exchange
 * form; on failure it shows a timeout dialog, and offline it shows no-connection.
 */
using UnityEngine;

public class ExchangeCompetitionRewardButton : MonoBehaviour
{
	private void OnClick()
	{
		if (!Interface.isNetworkConnected())
		{
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}
		Interface.GetTelAndAddress(true, (bool getTelAndAddress) => {
			if (getTelAndAddress)
			{
				DialogRootController.instance.ShowDialog(DialogType.ExchangeCompetitionReward);
			}
			else
			{
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
		});
	}
}
