/// <summary>
/// A finished competition whose reward the player can claim.
/// </summary>
public class CompetitionFinishReward
{
    public string actName;
    public int actMap;
    public CalculatedRewardInfo calculatedRewardInfo;
}
