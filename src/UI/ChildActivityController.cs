using UnityEngine;

namespace UI
{
    /// <summary>
    /// This is the shared detail panel. ActivityController finds it by tag and fills its labels and
    /// grid.
    /// </summary>
    public class ChildActivityController : MonoBehaviour
    {
        /// <summary>
        /// 活动标题
        /// </summary>
        [HideInInspector]
        public UILabel ActivityName;
        /// <summary>
        /// 活动显示时间
        /// </summary>
        public UILabel ActivityDurationTime;
        /// <summary>
        /// 活动描述信息
        /// </summary>
        public UILabel ActivityDescription;
        /// <summary>
        /// 子信息（参数，包括参数需要完成的条数，奖励信息）
        /// </summary>
        public ChildActivityShowMessages[] ChildShowMessages;
        /// <summary>
        /// 必须添加一个GRID在预制体面板中
        /// </summary>
        public GameObject ChildActivityGrid;
    }
}
