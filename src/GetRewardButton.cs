/*
 * Requests the competition reward from the server; it shows no-connection when offline and timeout
 * when the request fails.
 */
using UnityEngine;

public class GetRewardButton : MonoBehaviour
{
	private void OnClick()
	{
		if (!Interface.isNetworkConnected())
		{
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}
		Interface.GetCompetitionReward(true, (bool ondone) => {
			if (!ondone)
			{
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
		});
	}
}
