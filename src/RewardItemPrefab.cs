using UnityEngine;

/// <summary>
/// One reward tier of a competition (the RewardItemPrefab prefab): the reward, what it asks for, and the row's
/// backgrounds.
/// </summary>
public class RewardItemPrefab : MonoBehaviour
{
    public UISprite rewardIcon;
    public UILabel basicRequirement;
    public UILabel basicRequirementText;
    public UILabel reward;
    public UILabel detailRequirement;
    public UISprite[] background;
}
