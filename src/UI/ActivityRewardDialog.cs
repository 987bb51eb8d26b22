/*
 * Fills Grid with one FinishedRewardItem per ShowRewards entry each time the dialog is enabled,
 * copying that entry's icon and label, then sorts the grid through UIBetterGrid. Disabling
 * destroys every child of Grid, so each opening starts from an empty grid.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 必须与FinishedRewardDialog预制体上已存在的一个GRID的UIBetterGrid的脚本起作用
    /// </summary>
    public class ActivityRewardDialog : MonoBehaviour
    {
        public GameObject Grid;

        public ChildActivityReward[] ShowRewards;

        private GameObject gridItem;

        void OnEnable()
        {
            for (int i = 0; i < ShowRewards.Length; i++)
            {
                gridItem = NGUITools.AddChild(Grid, Resources.Load("FinishedRewardItem") as GameObject);
                gridItem.GetComponent<FinishedRewardItem>().rewardIcon = ShowRewards[i].Icon;
                gridItem.GetComponent<FinishedRewardItem>().reward = ShowRewards[i].Label;
            }
            Grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
        }

        void OnDisable()
        {
            foreach (Transform child in Grid.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }
}
