/*
 * Shows the result of a gift pack purchase or claim, using the static spreeData and isHansel set
 * before the dialog is enabled; nothing is updated while spreeData is null.
 */
using UnityEngine;

public class SpreeSuccessDialog : MonoBehaviour
{
    public static SpreeData spreeData = null;
	public static bool isHansel;
    public SpreeContainer[] containers;
    public GameObject tips;
    public UILabel tipsLabel;
    public UILabel titleLabel;

    void OnEnable()
    {
        if (spreeData != null)
        {
			if(isHansel)
			{
				titleLabel.text = "领取成功";
			}
			else
			{
				titleLabel.text = "购买成功";
			}
            spreeData.UpdateShow(spreeData.items,containers);

            // Only BigSpree and FirstSpree show a season-unlock tip; every other pack type hides
            // it.
            switch (spreeData.spreeType)
            {
                case DialogType.BigSpree:
                    tips.SetActive(true);
                    tipsLabel.text = "成功解锁前六赛季！";
                    break;
                case DialogType.FirstSpree:
                    tips.SetActive(true);
                    tipsLabel.text = "成功解锁第二、三赛季!";
                    break;
                default:
                    tips.SetActive(false);
                    break;
            }
        }
    }
}
