using UnityEngine;

namespace UI
{
    /// <summary>
    /// The notices fetched from the server.
    /// </summary>
    public class NoticeController : MonoBehaviour
    {
        public static NoticeController instance;

        public NoticeData[] noticeDatas;
        public bool hasNotice;
        public bool hasNewNotice;
        public string newNotice = string.Empty;
        public string tempNotice = string.Empty;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// After the list is fetched: each notice is new until the player has read it.
        /// </summary>
        public void UpdateData()
        {
            if (noticeDatas == null)
                return;
            foreach (NoticeData notice in noticeDatas)
                notice.isNew = CommonUtil.GetDataBool("Notice" + notice.id + "New", true);
        }
    }
}
