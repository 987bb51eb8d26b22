using UnityEngine;

namespace UI
{
    /// <summary>
    /// 显示子信息。可用预制体
    /// </summary>
    public class ChildActivityShowMessages : MonoBehaviour
    {
        /// <summary>
        /// 活动奖励需求（前提条件），如：主关卡开启条件奖励该奖励（活动5）
        /// </summary>
        public UILabel ChildRequirement;
        /// <summary>
        /// 活动完成情况（当前动作完成的次数）
        /// </summary>
        public UILabel FinishProgress;
        /// <summary>
        /// 当前奖励按钮显示的文字，如果达到了需求就显示领取，否则显示未达到
        /// </summary>
        public UILabel ButtonShowLabel;
        /// <summary>
        /// 活动获取的子信息要求（奖励信息条目）
        /// </summary>
        public ChildActivityReward[] childRewards;
        /// <summary>
        /// 必须添加一个GRID在预制体面板中
        /// </summary>
        public GameObject ChildRewardGrid;
    }
}
