/*
 * Competition entry button: shows a badge with the count of new competitions and, on click, runs a
 * chain of server calls before opening the competition summary. Without network it shows a
 * no-connection dialog. Without a nickname it fetches one and, once a nickname is set, calls
 * OnClick again. Otherwise it checks for new competitions and reloads competition info only when
 * newComp differs from tempComp.
 */
using UnityEngine;

public class CompetitionButton : MonoBehaviour
{
	public static CompetitionButton instance;

	public GameObject Number;

	public UILabel newCompNumLabel;

	private int newCompNum;

	private int showCompNum;

	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		newCompNum = CompetitionController.instance.GetNewCompCount();
		// A count of zero or less hides the badge.
		if (newCompNum <= 0)
		{
			Number.SetActive(false);
		}
		else
		{
			Number.SetActive(true);
			newCompNumLabel.text = newCompNum.ToString();
		}
	}

	private void OnClick()
	{
		if (!Interface.isNetworkConnected())
		{
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return;
		}
		if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
		{
			Interface.GetNickName(true, (bool getNickName) => {
				if (!getNickName)
				{
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
				}
				else if (string.IsNullOrEmpty(UserAllInfo.allInfo.nickname))
				{
					DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
				}
				else
				{
					// Calling OnClick again reruns the checks now that the nickname is known, so
					// it moves on to the competition branch.
					OnClick();
				}
			});
		}
		else
		{
			Interface.GetNewComp(true, (bool getNewComp) => {
				if (!getNewComp)
				{
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
				}
				else if (CompetitionController.instance.hasComp && !string.IsNullOrEmpty(CompetitionController.instance.newComp) && !CompetitionController.instance.newComp.Equals(CompetitionController.instance.tempComp))
				{
					Interface.GetCompetitionInfo(true, (bool getCompInfo) => {
						if (!getCompInfo)
						{
							DialogRootController.instance.ShowDialog(DialogType.Timeout);
						}
						else if (CompetitionController.instance.GetCompCount() <= 0)
						{
							DialogRootController.instance.ShowDialog(DialogType.NoneOfComp);
						}
						else
						{
							MenuRootController.instance.ShowMenu(MenuType.COMPETITIONSUMMARY);
						}
						// tempComp is updated even when the fetch fails or no competitions exist,
						// so the same newComp is not fetched again on the next click.
						CompetitionController.instance.tempComp = CompetitionController.instance.newComp;
					});
				}
				else
				{
					MenuRootController.instance.ShowMenu(MenuType.COMPETITIONSUMMARY);
				}
			});
		}
	}
}
