/*
 * Fills the competition summary screen. On each enable it rebuilds one detail card per current
 * competition. Each frame it rebuilds the claimable-reward rows, but only when the reward array it
 * shows is no longer the one CompetitionController offers.
 */
using UnityEngine;

/// <summary>
/// The competitions' summary screen (COMPETITIONSUMMARY): a card per current competition (the
/// ShowCompetitionDetailButton prefab) and, once fetched (GetRewardButton), a row per finished competition whose
/// reward can be claimed (the GetCompetitionRewardButton prefab).
/// </summary>
public class CompetitionSummaryController : MonoBehaviour
{
    public UIGrid grid;
    public UIGrid rewardGrid;

    /// <summary>
    /// Holds the reward array the rows were last built from. It is compared by reference, so a new
    /// array from the controller triggers a rebuild even if its contents are the same.
    /// </summary>
    private CompetitionFinishReward[] shownRewards;

    void OnEnable()
    {
        Clear(grid);
        CompetitionDatas[] competitions = CompetitionController.instance.competitions;
        foreach (CompetitionDatas competition in competitions)
        {
            ShowCompetitionDetailButton card = NGUITools.AddChild(grid.gameObject, Resources.Load("ShowCompetitionDetailButton") as GameObject).GetComponent<ShowCompetitionDetailButton>();
            card._data = competition;
            card.UpdateInfo();
        }
        grid.repositionNow = true;
        // Forgets the last reward array so the rows are built again on the next Update whenever
        // rewards are present.
        shownRewards = null;
    }

    void Update()
    {
        CompetitionFinishReward[] rewards = CompetitionController.instance.hasReward ? CompetitionController.instance.playerRewards : null;
        if (rewards == shownRewards)
        {
            return;
        }
        shownRewards = rewards;
        Clear(rewardGrid);
        for (int i = 0; rewards != null && i < rewards.Length; i++)
        {
            GetCompetitionRewardButton row = NGUITools.AddChild(rewardGrid.gameObject, Resources.Load("GetCompetitionRewardButton") as GameObject).GetComponent<GetCompetitionRewardButton>();
            row._data = rewards[i];
            // This is the row's index into playerRewards.
            row.rewardIndex = i;
            row.UpdateInfo();
        }
        rewardGrid.repositionNow = true;
    }

    static void Clear(UIGrid list)
    {
        foreach (Transform child in list.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
