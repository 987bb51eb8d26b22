using System.Collections;
using UnityEngine;

/// <summary>
/// The competitions fetched from the server and what goes with them: rankings, rewards, the
/// delivery address and the exchange-code rewards.
/// </summary>
public class CompetitionController : MonoBehaviour
{
    public static CompetitionController instance;

    public CompetitionDatas[] competitions;
    public bool hasComp;
    public string newComp = string.Empty;
    public string tempComp = string.Empty;

    public bool hasPlayersRanking;
    public CompetitionResult[] compResults;
    public bool hasMyRanking;
    public bool hasReward;
    public CompetitionFinishReward[] playerRewards;
    public TelAndAddress telAndAddress = new TelAndAddress();

    public ArrayList exchangeRewards = new ArrayList();
    public int[] exchangeRewardsArray;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// After the list is fetched: each competition is new until the player has seen it.
    /// </summary>
    public void UpdateData()
    {
        if (competitions == null)
            return;
        foreach (CompetitionDatas comp in competitions)
            comp.isNew = CommonUtil.GetDataBool("Comp" + comp.actId + "New", true);
    }
}
