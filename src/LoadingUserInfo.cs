using UnityEngine;

/// <summary>
/// One player slot on the multiplayer matching screen.
/// </summary>
public class LoadingUserInfo : MonoBehaviour
{
    public UISprite Picture;
    public UILabel Nickname;
    public UILabel Level;
    public GameObject Matching;
    public GameObject Ready;
    public UISprite sprBG;
}
