using UnityEngine;

/// <summary>
/// One reward in a reward list (the FinishedRewardItem prefab): its icon and text.
/// </summary>
public class FinishedRewardItem : MonoBehaviour
{
    public UISprite rewardIcon;
    public UILabel reward;
}
