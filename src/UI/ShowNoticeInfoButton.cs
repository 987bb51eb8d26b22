/*
 * Shows the number of new notices on a badge and hides it at zero. The badge updates whenever the
 * button is enabled or a notice title calls UpdateNoticeInfo through the static instance. A click
 * asks NoticeController for the notices.
 */
using UnityEngine;

namespace UI
{
    public class ShowNoticeInfoButton : MonoBehaviour
    {
        public UILabel NewNoticeInfoNum;
        public GameObject Number;

        public static ShowNoticeInfoButton instance;

        private int newNoticeInfoNum;
        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            UpdateNoticeInfo();
        }

        public void UpdateNoticeInfo()
        {
            newNoticeInfoNum = NoticeController.instance.GetNewNoticeCount();
            if (newNoticeInfoNum > 0)
            {
                Number.SetActive(true);
                NewNoticeInfoNum.text = newNoticeInfoNum.ToString();
            }
            else
            {
                Number.SetActive(false);
            }
        }

        void OnClick()
        {
            NoticeController.instance.GetNotice(true);
        }
    }

}
