using UnityEngine;

namespace UI
{
    /// <summary>
    /// The notice dialog's body: the notice chosen in its title list.
    /// </summary>
    public class NoticeInfoDialogController : MonoBehaviour
    {
        public static NoticeInfoDialogController instance;

        public UILabel title;
        public UILabel content;

        void Awake()
        {
            instance = this;
        }

        public void SetInfo(NoticeData data)
        {
            title.text = data.noticeHeader;
            content.text = data.noticeContent;
            NoticeController.instance.selectedID = data.id;
        }
    }
}
