/*
 * Fills a scrollable grid with one reward item per exchange reward each time the dialog opens. It
 * destroys those items when the dialog closes, so the next opening does not duplicate them.
 */
using UnityEngine;

public class ExchangeRewardDialog : MonoBehaviour
{
    public GameObject grid;
    public UIProgressBar barScorll;

    GameObject gridItem;

    private void OnEnable()
    {
        // Each entry's text is split in two. Its first character, read as a hex digit, is the
        // reward type and also indexes exchangeRewardsArray for the icon. The rest is shown as the
        // amount, e.g. "A100" gives type 10 and text 100.
        for (int i = 0; i < CompetitionController.instance.exchangeRewards.Count; i++)
        {
            //创建子节点
            gridItem = NGUITools.AddChild(grid, (GameObject)Resources.Load("FinishedRewardItem"));

            //奖励字符串的第一个字符转换为类型整型
            int type = int.Parse(CompetitionController.instance.exchangeRewards[i].ToString().Substring(0, 1), System.Globalization.NumberStyles.AllowHexSpecifier);

            //奖励字符串原始数据
            string rewardOriginData = CompetitionController.instance.exchangeRewards[i].ToString();


            //删除奖励原始数据的第一个字符
            rewardOriginData = rewardOriginData.Remove(0, 1);

            //设置图标即奖励
			gridItem.GetComponent<FinishedRewardItem>().rewardIcon.spriteName = CommonUtil.getRewardSpriteName(type, CompetitionController.instance.exchangeRewardsArray[type]);
            gridItem.GetComponent<FinishedRewardItem>().reward.text = rewardOriginData;
        }
        grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
        barScorll.value = 0;
    }

    private void OnDisable()
    {
        foreach (Transform child in grid.transform)
        {
            Object.Destroy(child.gameObject);
        }
    }
}
