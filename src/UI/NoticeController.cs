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
        public int selectedID;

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

        public int GetNoticeCount()
        {
            return noticeDatas == null ? 0 : noticeDatas.Length;
        }

        public int GetNewNoticeCount()
        {
            int count = 0;
            for (int i = 0; i < GetNoticeCount(); i++)
                if (noticeDatas[i].isNew)
                    count++;
            return count;
        }

        /// <summary>
        /// Fetches the notices and shows them.
        /// </summary>
        public void GetNotice(bool isNeedWait)
        {
            Interface.GetNoticeInfo(isNeedWait, delegate(bool success)
            {
                if (GetNoticeCount() > 0)
                    DialogRootController.instance.ShowDialog(DialogType.NoticeInfo);
            });
        }
    }
}
