/// <summary>
/// One reward row of a competition: for finishing (ranking 0) or for the top N; awardtype is a
/// reward type index.
/// </summary>
public class CompetitionReward
{
    public int ranking;
    public int condition;
    public string timebefore;
    public int awardtype;
    public int awardcount;
}
