/*
 * Styles one day's login-reward slot at start by comparing dayCount with RewardDate's login count.
 * Earlier days are grayed with the received tag shown, the next day is highlighted and clickable,
 * and later days are blue and disabled. ReceviedReward plays a sound and marks today's reward
 * received.
 */
using UnityEngine;

public class RewardReceiveButon : MonoBehaviour
{
    public int dayCount;
    public int rewardCount;
    public DailyRewardType rewardType;

    public UILabel dayLabel;
    public UILabel rewardLabel;

    public UISprite icon;
    public UIButton receviedButton;

    public UISprite sprBG;

    public UISprite sprTopBG;

    public UISprite sprBottomBG;

    public GameObject goReceviedTag;

    void Start()
    {
        // A dayCount of 0 leaves the slot unstyled.
        if (this.dayCount == 0)
        {
            return;
        }
        dayLabel.text = "第" + CommonUtil.GetChineseNum(this.dayCount) + "天";
        rewardLabel.text = "x" + this.rewardCount;
        // With a login count of 3, days 1 to 3 are grayed, day 4 is the claimable slot, and day 5
        // onward stays disabled.
        if (this.dayCount < RewardDate.sharedInstance().getLoginCount() + 1)
        {
            dayLabel.color = new Color32(140, 140, 140, 255);
            sprBG.color = new Color32(140, 140, 140, 255);
            sprTopBG.color = new Color32(80, 80, 80, 255);
            sprBottomBG.color = new Color32(80, 80, 80, 255);
            goReceviedTag.SetActive(true);
            icon.color = GameData.starGrayColor;
            rewardLabel.color = new Color32(140, 140, 140, 255);
            receviedButton.enabled = false;
        }
        else if (this.dayCount == RewardDate.sharedInstance().getLoginCount() + 1)
        {
            dayLabel.color = Color.white;
            sprBG.color = new Color32(255, 132, 28, 255);
            sprTopBG.color = new Color32(255, 100, 0, 255);
            sprBottomBG.color = new Color32(255, 100, 0, 255);
            goReceviedTag.SetActive(false);
            icon.color = Color.white;
            rewardLabel.color = new Color32(255, 246, 0, 255);
            receviedButton.enabled = true;
			// Only the claimable slot passes its reward amount and type to RewardDate.
			RewardDate.sharedInstance ().SetRewardCount (this.rewardCount, this.rewardType);
        }
        else
        {
            dayLabel.color = Color.white;
            sprBG.color = new Color32(29, 104, 181, 255);
            sprTopBG.color = new Color32(11, 70, 181, 255);
            sprBottomBG.color = new Color32(11, 70, 181, 255);
            goReceviedTag.SetActive(false);
            icon.color = Color.white;
            rewardLabel.color = new Color32(255, 246, 0, 255);
            receviedButton.enabled = false;
        }

    }

    public void ReceviedReward()
    {
        SoundManager.instance.PlayBuySuccess();
        RewardDate.sharedInstance().receivedTodayReward();
    }
}
