using UnityEngine;

/// <summary>
/// One reward on the multiplayer result board (the MultiplayRewardItem prefab).
/// </summary>
public class MultiplayRewardItem : MonoBehaviour
{
    public UILabel Name;
    public UISprite Icon;
    public UILabel Count;
}
