/*
 * Builds the left panel of a competition's detail view from GameData.selectedComp. On enable it
 * counts completion awards (ranking 0) and rank awards, and stacks the bottom, center and top
 * sections with anchor offsets sized to those counts. It then requests the player's ranking and,
 * once the reply arrives, adds one RewardItemPrefab per award to the matching grid, dimmed or
 * highlighted by whether the player has met its condition. Update re-applies the anchors of the
 * two grid roots every frame, and OnDisable destroys the added items and resets the row counters
 * so the next enable starts from an empty list.
 */
using UnityEngine;
using System;

public class CompetitionDetailLeftPartController : MonoBehaviour
{
    public UILabel competitionName;
    public UILabel leftTime;
    public GameObject top;
    public GameObject center;
    public GameObject bottom;
    public GameObject competitionReward;
    public GameObject rankReward;
    public UILabel accessPermission;
    public UILabel myRank;
    /// <summary>
    /// Per-grid counts filled by SetTwoRewardCount; they size the panel sections before any item
    /// exists.
    /// </summary>
    private int competitionRewardCount = 0;
    private int rankRewardCount = 0;
    /// <summary>
    /// Next free row in each grid. A row sits at 55 * pos from the bottom with height 50, so rows
    /// 0, 1 and 2 span 0–50, 55–105 and 110–160.
    /// </summary>
    private int competitionItemPos = 0;
    private int rankItemPos = 0;

    /// <summary>
    /// Splits the awards by their ranking field: 0 means a completion award, anything else a rank
    /// award. For example, rankings {0, 0, 10} give 2 and 1, and an empty award array gives 0 and
    /// 0.
    /// </summary>
    private void SetTwoRewardCount()
    {
        int awardCount = GameData.selectedComp.award.Length;
        int finishCount = 0;
        int rankCount = 0;
        for (int i = 0; i < awardCount; i++)
        {
            if (GameData.selectedComp.award[i].ranking == 0)
            {
                finishCount++;
            }
            else
            {
                rankCount++;
            }
        }
        competitionRewardCount = finishCount;
        rankRewardCount = rankCount;
    }

    /// <summary>
    /// Only widgets on the two grid objects themselves are refreshed, not those on their child
    /// items.
    /// </summary>
    void Update()
    {
        foreach (UIWidget widget in competitionReward.GetComponents<UIWidget>())
        {
            widget.UpdateAnchors();
        }
        foreach (UIWidget widget in rankReward.GetComponents<UIWidget>())
        {
            widget.UpdateAnchors();
        }
    }

    private void OnEnable()
    {
        // Without a selected competition the panel keeps whatever it showed before.
        if (GameData.selectedComp == null)
        {
            return;
        }
        SetTwoRewardCount();
        competitionName.text = "   " + GameData.selectedComp.actName;
        leftTime.text = getLeftTime();


        // Sections stack upward from the bottom edge. Each takes 50 per row plus 50 for its
        // header, with 5 between rows. With 2 rank awards and 1 completion award, bottom spans
        // 0–160, center 165–270 and top 275–375.
        bottom.GetComponent<UIWidget>().topAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * (rankRewardCount));
        bottom.GetComponent<UIWidget>().bottomAnchor.Set(0, 0);
        center.GetComponent<UIWidget>().topAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * (rankRewardCount) + 5 + 50 * (competitionRewardCount + 1) + 5 * (competitionRewardCount));
        center.GetComponent<UIWidget>().bottomAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * (rankRewardCount) + 5);
        // The top section's offsets are the center's top plus 5 and plus 105, which gives it a
        // fixed height of 100.
        top.GetComponent<UIWidget>().topAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * (rankRewardCount) + 5 + 50 * (competitionRewardCount + 1) + 5 * (competitionRewardCount) + 105);
        top.GetComponent<UIWidget>().bottomAnchor.Set(0, 50 * (rankRewardCount + 1) + 5 * (rankRewardCount) + 5 + 50 * (competitionRewardCount + 1) + 5 * (competitionRewardCount) + 5);

        // The layout above is applied even when offline; only the award rows need the server
        // reply.
        if (!Interface.isNetworkConnected()) {
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
			return ;
		}

        // Runs when the ranking request finishes; ondone false shows a timeout dialog and adds no
        // rows.
        Interface.GetMyRanking(true, GameData.selectedComp, delegate(bool ondone) {
            if (ondone) {
                // A ranking of 0 means the player is unranked.
                if (GameData.selectedComp.playerRanking == 0)
                {
                    myRank.text = "未排名";
                }
                else
                {
                    myRank.text = GameData.selectedComp.playerRanking + "";
                }

                for (int i = 0; i < GameData.selectedComp.award.Length; i++)
                {
                    CompetitionReward award = GameData.selectedComp.award[i];

                    if (award.ranking == 0)
                    {
                        // Completion awards go into competitionReward, in award-array order.
                        GameObject rewardItem = NGUITools.AddChild(competitionReward, Resources.Load("RewardItemPrefab") as GameObject);
						RewardItemPrefab rewardItemPrefab = rewardItem.GetComponent<RewardItemPrefab>();
                        // The bottom and top offsets passed here are overwritten by the two Set
                        // calls that follow.
                        rewardItem.GetComponent<UIWidget>().SetAnchor(competitionReward, 0, 0, 0, 0);
                        rewardItem.GetComponent<UIWidget>().bottomAnchor.Set(0, 55 * (competitionItemPos));
                        rewardItem.GetComponent<UIWidget>().topAnchor.Set(0, 55 * (competitionItemPos) + 50);
                        competitionItemPos++;
                        //判断本项奖励是否已完成
                        for (int j = 0; j <= 1; j++)
                        {
                            // Both background sprites start dimmed at alpha 50/255; the switch
                            // below raises them to 204/255 once the condition is met.
                            rewardItem.GetComponent<RewardItemPrefab>().background[j].color = new Color(85 / 255f, 140 / 255f, 240 / 255f, 50 / 255f);
                        }
                        // Condition 0 is met by any ranking above 0, and condition 1 by a positive
                        // isFirst. Condition 2 is met by a nonzero record time no larger than
                        // timebefore: with timebefore "90", recordTime 85 highlights, while 95 or
                        // 0 stays dim. Any other condition stays dimmed.
                        switch (award.condition)
                        {
                            case 0:
                                if (GameData.selectedComp.playerRanking > 0)
                                {
                                    for (int j = 0; j <= 1; j++)
                                    {
                                        rewardItem.GetComponent<RewardItemPrefab>().background[j].color = new Color(85 / 255f, 140 / 255f, 240 / 255f, 204 / 255f);
                                    }
                                }
                                break;
                            case 1:
                                if (GameData.selectedComp.isFirst > 0)
                                {
                                    for (int j = 0; j <= 1; j++)
                                    {
                                        rewardItem.GetComponent<RewardItemPrefab>().background[j].color = new Color(85 / 255f, 140 / 255f, 240 / 255f, 204 / 255f);
                                    }
                                }
                                break;
                            case 2:
                                // float.Parse throws on text that is not a number, which would
                                // stop the callback before later rows are built.
                                if (GameData.selectedComp.recordTime <= float.Parse(award.timebefore) && GameData.selectedComp.recordTime != 0)
                                {
                                    for (int j = 0; j <= 1; j++)
                                    {
                                        rewardItem.GetComponent<RewardItemPrefab>().background[j].color = new Color(85 / 255f, 140 / 255f, 240 / 255f, 204 / 255f);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        rewardItemPrefab.rewardIcon.spriteName = CommonUtil.getRewardSpriteName(award.awardtype, award.awardcount);
                        rewardItemPrefab.basicRequirement.text = getBasicRequriement(award.condition);
                        rewardItemPrefab.basicRequirementText.text = getBasicRequriementText(award.condition, award.timebefore);
                        rewardItemPrefab.reward.text = CommonUtil.getRewardByType(award.awardtype, award.awardcount);
                        rewardItemPrefab.detailRequirement.text = getDetailRequirementForCompetitionReward(award.condition);
                    }
                    else
                    {
                        // Rank awards go into rankReward; as above, the offsets in SetAnchor are
                        // replaced by the bottom and top Set calls.
                        GameObject rewardItem = NGUITools.AddChild(rankReward, Resources.Load("RewardItemPrefab") as GameObject);
                        RewardItemPrefab rewardItemPrefab = rewardItem.GetComponent<RewardItemPrefab>();
                        rewardItem.GetComponent<UIWidget>().SetAnchor(rankReward, 0, 0, 0, 50);
                        rewardItem.GetComponent<UIWidget>().bottomAnchor.Set(0, 55 * (rankItemPos));
                        rewardItem.GetComponent<UIWidget>().topAnchor.Set(0, 55 * (rankItemPos) + 50);
                        rankItemPos++;
                        // Highlighted when the player is ranked and at or above the cutoff. With
                        // award.ranking 10, rank 3 highlights, while rank 12 or unranked (0) stays
                        // dim.
                        if (GameData.selectedComp.playerRanking <= award.ranking && GameData.selectedComp.playerRanking != 0)
                        {
                            for (int j = 0; j <= 1; j++)
                            {
                                rewardItem.GetComponent<RewardItemPrefab>().background[j].color = new Color(85 / 255f, 140 / 255f, 240 / 255f, 204 / 255f);
                            }
                        }
                        else
                        {
                            for (int j = 0; j <= 1; j++)
                            {
                                rewardItem.GetComponent<RewardItemPrefab>().background[j].color = new Color(85 / 255f, 140 / 255f, 240 / 255f, 50 / 255f);
                            }
                        }
                        rewardItemPrefab.rewardIcon.spriteName = CommonUtil.getRewardSpriteName(award.awardtype, award.awardcount);
                        // Rank rows show a fixed prefix with the cutoff number instead of a
                        // condition text.
                        rewardItemPrefab.basicRequirement.text = "前";
                        rewardItemPrefab.basicRequirementText.text = award.ranking + "";
                        rewardItemPrefab.reward.text = CommonUtil.getRewardByType(award.awardtype, award.awardcount);
                        rewardItemPrefab.detailRequirement.text = getDetailRequirementForRankReward(award.ranking);
                    }
                }

                // limits is a permission code that CommonUtil turns into display text.
                accessPermission.text = CommonUtil.getAccessPermissionBypermissionCode(GameData.selectedComp.limits);

                // Anchors are refreshed once more after the rows are added, as Update also does
                // every frame.
                foreach (UIWidget widget in competitionReward.GetComponents<UIWidget>())
                {
                    widget.UpdateAnchors();
                }
                foreach (UIWidget widget in rankReward.GetComponents<UIWidget>())
                {
                    widget.UpdateAnchors();
                }
            }else {
				DialogRootController.instance.ShowDialog(DialogType.Timeout);
			}
        });
    }

    private void OnDisable()
    {
        // The counters must return to 0, or the next enable would place rows above empty space.
        competitionItemPos = 0;
        rankItemPos = 0;
        //清空Grid
        foreach (Transform child in competitionReward.transform)
        {
            // Destroy takes effect at the end of the frame, so the children still exist during
            // this loop.
            GameObject.Destroy(child.gameObject);
        }
        foreach (Transform child in rankReward.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    private int getRewardRankCount(int nowCompetitionPos)
    {
        int count = 0;


        return count;
    }

    private string getLeftTime()
    {
        // Time left is EndTime minus the local clock, so it becomes a negative span after the end
        // time; formatting is left to GetFullFormatTime.
        return "比赛剩余 " + UI.UIInfo.GetFullFormatTime(GameData.selectedComp.EndTime - DateTime.Now);
    }

    /// <summary>
    /// Maps conditions 0, 1 and 2 to the short verb on a completion row; any other value falls back
    /// to the text for 0.
    /// </summary>
    private string getBasicRequriement(int condition)
    {
        string str;
        switch (condition)
        {
            case 0:
                str = "完成";
                break;
            case 1:
                str = "夺得";
                break;
            case 2:
                str = "时间";
                break;
            default:
                str = "完成";
                break;
        }

        return str;
    }

    /// <summary>
    /// Second part of the short requirement: fixed texts for 0 and 1, and for 2 the timebefore
    /// value parsed as a float and formatted by CommonUtil.GetFormatTime.
    /// </summary>
    private string getBasicRequriementText(int condition, string timebefore)
    {
        string str;
        switch (condition)
        {
            case 0:
                str = "比赛";
                break;
            case 1:
                str = "第一";
                break;
            case 2:
                str = CommonUtil.GetFormatTime(float.Parse(timebefore));
                break;
            default:
                str = "比赛";
                break;
        }

        return str;
    }

    /// <summary>
    /// Longer sentence for a completion row, chosen by the same condition codes with the same
    /// fallback.
    /// </summary>
    private string getDetailRequirementForCompetitionReward(int condition)
    {
        string str;
        switch (condition)
        {
            case 0:
                str = "完成比赛赢得奖励";
                break;
            case 1:
                str = "以第一名的成绩完成比赛";
                break;
            case 2:
                str = "在规定时间内完成比赛";
                break;
            default:
                str = "完成比赛赢得奖励";
                break;
        }
        return str;
    }

    /// <summary>
    /// Builds the rank row's detail sentence around the cutoff; for example, 10 gives a sentence
    /// naming the top 10.
    /// </summary>
    private string getDetailRequirementForRankReward(int ranking)
    {
        return "以前 " + ranking + " 名的成绩获得资格！";
    }
}
