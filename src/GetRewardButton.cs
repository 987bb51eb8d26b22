using System.Runtime.CompilerServices;
using UnityEngine;

public class GetRewardButton : MonoBehaviour
{
	public GetRewardButton()
	{
	}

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
