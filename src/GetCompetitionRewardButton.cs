/*
 * Lists one finished competition's reward and lets the player claim it once. UpdateInfo fills the
 * name, map image and gift icon from _data. OnClick posts the claim, credits each reward locally
 * and replaces the gift icon with the claimed mark.
 */
using UI;
using UnityEngine;

public class GetCompetitionRewardButton : MonoBehaviour
{
	public UILabel competitionName;

	public UISprite competitionImage;

	public GameObject giftIcon;

	public GameObject haveGet;

	/// <summary>
	/// Copied into GameData.nowCompetitionRewardArrayPos before claiming; the default is -1.
	/// </summary>
	public int rewardIndex = -1;

	public CompetitionFinishReward _data;

	/// <summary>
	/// Set only after a successful claim, and it blocks any further clicks.
	/// </summary>
	private bool isGetReward;

	private void OnEnable()
	{
		UpdateInfo();
	}

	public void UpdateInfo()
	{
		// With no data assigned, the fields keep whatever they already show.
		if (_data == null)
		{
			return;
		}
		competitionName.text = _data.actName;
		competitionImage.spriteName = UIInfo.GetLevelMapSpriteByMapId(_data.actMap);
		giftIcon.SetActive(true);
	}

	private void OnClick()
	{
		if (isGetReward)
		{
			return;
		}
		GameData.nowCompetitionRewardArrayPos = rewardIndex;
		CalculatedRewardInfo calculatedRewardInfo = _data.calculatedRewardInfo;
		if (!Interface.isNetworkConnected())
		{
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}
		Interface.GetAward(true, calculatedRewardInfo, (bool ondone) => {
			if (ondone)
			{
				// Entry 0 of rewardInfo is skipped, and entry i is credited as reward type i - 1;
				// for example, entry 1 becomes type 0.
				for (int i = 1; i < calculatedRewardInfo.rewardInfo.Count; i++)
				{
					CommonUtil.setLocalRewardByType(i - 1, calculatedRewardInfo.rewardInfo[i]);
				}
				giftIcon.SetActive(false);
				haveGet.SetActive(true);
				isGetReward = true;
				DialogRootController.instance.ShowDialog(DialogType.GetReward);
			}
			else
			{
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
		});
	}
}
