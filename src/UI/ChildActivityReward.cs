using UnityEngine;

namespace UI
{
    /// <summary>
    /// 显示活动完成后的奖励
    /// </summary>
    public class ChildActivityReward : MonoBehaviour
    {
        /// <summary>
        /// 奖励的图标的图片路径
        /// </summary>
        public UISprite Icon;
        /// <summary>
        /// 奖励的图标的数量
        /// </summary>
        public UILabel Label;
    }
}
