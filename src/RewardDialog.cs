/*
 * Fills the weekly sign-in title and login count from RewardDate once, at Start.
 */
using UnityEngine;

public class RewardDialog : MonoBehaviour
{
    public UILabel title;
    public UILabel count;

    void Start()
    {
        title.text = "第" + RewardDate.sharedInstance().getCurrentWeek() + "周签到奖励";
        count.text = RewardDate.sharedInstance().getLoginCount().ToString();
    }
}
