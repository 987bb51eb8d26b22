using System.Collections.Generic;

/// <summary>
/// A reward worked out by the server: element i (from 1) is the count of reward type i - 1.
/// </summary>
public class CalculatedRewardInfo
{
    public List<int> rewardInfo = new List<int>();
}
