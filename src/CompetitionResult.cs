/// <summary>
/// One row of a competition's leaderboard.
/// </summary>
public class CompetitionResult
{
    public int ranking;
    public string nickName;
    public int motorId;
    public float recordTime;
}
