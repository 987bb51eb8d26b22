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

    public int GetCompCount()
    {
        return competitions == null ? 0 : competitions.Length;
    }

    public int GetNewCompCount()
    {
        int count = 0;
        for (int i = 0; i < GetCompCount(); i++)
            if (competitions[i].isNew)
                count++;
        return count;
    }

    /// <summary>
    /// The race of a competition: a time trial of one lap on the competition's map, open to all.
    /// </summary>
    public LevelData SelectCompLevelData(CompetitionDatas comp)
    {
        LevelData level = GetComponent<LevelData>();
        if (level == null)
            level = gameObject.AddComponent<LevelData>();
        level.levelType = LevelType.Competition;
        level.levelName = comp.actName;
        level.levelMap = UI.UIInfo.GetLevelMapSpriteByMapId(comp.actMap);
        string place = level.levelMap.Substring("Icon_Map_".Length);
        level.levelScene = "Level_" + place.Substring(0, place.LastIndexOf('_'));
        level.lapCount = 1;
        level.spawnIndex = 0;
        level.isReverse = false;
        level.aiInfos = new LevelAIInfo[0];
        level.tasks = new LevelTask[0];
        level.unLockCost = new CostInfo { type = CostType.None };
        level.isLock = false;
        level.recordTime = comp.recordTime;
        return level;
    }
}
