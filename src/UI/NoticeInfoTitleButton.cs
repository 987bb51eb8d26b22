/*
 * Represents one notice title in a list. Update highlights it while its id is the selected one,
 * and Start fills the title and new flag. The entry with noticeIndex 0 clicks itself so its notice
 * shows first. A click shows the notice and, if it is new, clears and saves the flag and refreshes
 * the unread badge.
 */
using UnityEngine;

namespace UI
{
    public class NoticeInfoTitleButton : MonoBehaviour
    {
        public NoticeData _data;

        public UILabel Title;

        public GameObject BG;

        public GameObject SelectedBG;

        public GameObject NEW;

        public int noticeIndex = -1;

        void Start()
        {
            UpdateInfo();
        }

        void Update()
        {
            if (NoticeController.instance.selectedID.Equals(_data.id))
            {
                BG.SetActive(false);
                SelectedBG.SetActive(true);
            }
            else
            {
                BG.SetActive(true);
                SelectedBG.SetActive(false);
            }
        }


        public void UpdateInfo()
        {
            Title.text = _data.noticeHeader;
            NEW.SetActive(_data.isNew);

            if (noticeIndex == 0)
            {
                OnClick();
            }
        }

        void OnClick()
        {
            SoundManager.instance.PlayButtonClickEffect();
            NoticeInfoDialogController.instance.SetInfo(_data);

            if (_data.isNew)
            {
                _data.isNew = false;
                CommonUtil.SetDataBool("Notice" + _data.id + "New", false);
                NEW.SetActive(false);
                ShowNoticeInfoButton.instance.UpdateNoticeInfo();
            }
        }
    }
}
