/*
 * Lists the selected competition's rewards as text. Completion awards (ranking 0) go straight into
 * finishGrid, while each rank award gets its own ChildContent block in fatherGrid, with a "Top N"
 * heading and a child grid of reward texts. Every grid is sorted after its items are added, and
 * OnDisable destroys all items so the next enable rebuilds them.
 */
using UnityEngine;
using System.Collections;

public class CompetitionRewardScrollViewController : MonoBehaviour {
    //新的奖励方案
    public GameObject finishGrid;
    //配置奖励，向左滑
    public GameObject fatherGrid;
    //可能为FinishItem, 也可能为RankItem
    private GameObject gridItem;

    /// <summary>
    /// One list per award, indexed like GameData.selectedComp.award; each holds one reward text.
    /// </summary>
    private ArrayList[] awardList;

    private void OnEnable () {
        if (GameData.selectedComp == null) {
			return ;
		}
        // Each award row's rewards, as the texts shown.
        awardList = new ArrayList[GameData.selectedComp.award.Length];
        for (int i = 0; i < awardList.Length; i++)
        {
            awardList[i] = new ArrayList { CommonUtil.getRewardByType(GameData.selectedComp.award[i].awardtype, GameData.selectedComp.award[i].awardcount) };
        }

        for (int i = 0; i < awardList.Length; i++)
        {
            if (GameData.selectedComp.award[i].ranking == 0)
            {
                //代表是任务完成奖励
                for (int j = 0; j < awardList[i].Count; j++)
                {
                    gridItem = NGUITools.AddChild(finishGrid, Resources.Load("CompetitionFinishGiftItem") as GameObject);
                    gridItem.GetComponent<UILabel>().text = awardList[i][j].ToString();
                }
                // This sort is inside the loop, so finishGrid is sorted again after each
                // completion award.
                finishGrid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
            }
            else
            {
                // For example, an award with ranking 3 gets the heading Top 3.
                gridItem = NGUITools.AddChild(fatherGrid, Resources.Load("ChildContent") as GameObject);
                gridItem.GetComponent<ChildContent>().top.text = "Top " + GameData.selectedComp.award[i].ranking;
                for (int j = 0; j < awardList[i].Count; j++)
                {
                    GameObject childItem = NGUITools.AddChild(gridItem.GetComponent<ChildContent>().childGrid, Resources.Load("TopRewardItem") as GameObject);
                    childItem.GetComponent<UILabel>().text = awardList[i][j].ToString();
                }
                gridItem.GetComponent<ChildContent>().childGrid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
            }
        }
        fatherGrid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
    }

    private void OnDisable()
    {
        //清空Grid
        foreach (Transform child in finishGrid.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        foreach (Transform child in fatherGrid.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }
}
