using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The rewards of one multiplayer mode by finishing rank; rewards[rank - 1].rwdList.
/// </summary>
public class MultiRewardInfo
{
    public class RankReward
    {
        public List<MultiRewardData> rwdList = new List<MultiRewardData>();
    }

    public RankReward[] rewards = new RankReward[0];

    // In reward-type id order (CommonUtil.getRewardByType): gold, diamond, the six props, the three weapons.
    static readonly string[] signs = { "g", "d", "p6", "p1", "p2", "p3", "p4", "p5", "w1", "w2", "w3" };
    static readonly MultiRewardType[] types = { MultiRewardType.Gold, MultiRewardType.Diamond, MultiRewardType.Prop_Missile,
        MultiRewardType.Prop_StartSprint, MultiRewardType.Prop_Reserve_Double, MultiRewardType.Prop_Shield, MultiRewardType.Prop_RevivalSprint,
        MultiRewardType.Prop_Performance, MultiRewardType.Weapon_Cactus, MultiRewardType.Weapon_Chain, MultiRewardType.Weapon_Bat };

    /// <summary>
    /// info is keyed by rank ("1".."8"), each a map of reward sign (g, d, w1..w3, p1..p6) to count.
    /// </summary>
    public void SetRewardInfo(JObject info)
    {
        rewards = new RankReward[8];
        for (int rank = 1; rank <= rewards.Length; rank++)
        {
            rewards[rank - 1] = new RankReward();
            JObject rankRewards = info[rank.ToString()] as JObject;
            if (rankRewards == null)
            {
                continue;
            }
            foreach (KeyValuePair<string, JToken> pair in rankRewards)
            {
                int index = System.Array.IndexOf(signs, pair.Key);
                if (index < 0)
                {
                    continue;
                }
                int count = (int)pair.Value;
                rewards[rank - 1].rwdList.Add(new MultiRewardData {
                    sign = pair.Key, type = types[index], count = count,
                    name = CommonUtil.getRewardByType(index, count), icon = CommonUtil.getRewardSpriteName(index, count)
                });
            }
        }
    }
}
