/*
 * Each time the dialog is shown, it clears the grid and adds one title row for each notice in
 * NoticeController's list, handing each row its notice and index. SetInfo then shows a notice's
 * header and body and records its id in NoticeController.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The notice dialog: a title row per notice (the NoticeInfoTitleButton prefab; the first opens itself) and
    /// the body of the notice chosen.
    /// </summary>
    public class NoticeInfoDialogController : MonoBehaviour
    {
        public static NoticeInfoDialogController instance;

        public UILabel title;
        public UILabel content;
        public UIGrid grid;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            foreach (Transform row in grid.transform)
            {
                // Destroy only takes effect at the end of the frame, so the old rows are still
                // children while the new ones are added.
                Destroy(row.gameObject);
            }
            NoticeData[] notices = NoticeController.instance.noticeDatas;
            for (int i = 0; i < notices.Length; i++)
            {
                NoticeInfoTitleButton row = NGUITools.AddChild(grid.gameObject, Resources.Load("NoticeInfoTitleButton") as GameObject).GetComponent<NoticeInfoTitleButton>();
                row._data = notices[i];
                row.noticeIndex = i;
            }
            grid.repositionNow = true;
        }

        public void SetInfo(NoticeData data)
        {
            title.text = data.noticeHeader;
            content.text = data.noticeContent;
            // The notice's id is stored here, not its index in the list.
            NoticeController.instance.selectedID = data.id;
        }
    }
}
