/// <summary>
/// One multiplayer reward: what it is, how many, and the short key the server stores it under.
/// </summary>
public class MultiRewardData
{
    public string name;
    public string icon;
    public int count;
    public string sign;
    public MultiRewardType type;
}
