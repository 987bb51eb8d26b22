/*
 * Keeps a static handle to the scene's mission controller. It loads saved daily missions sized to
 * the configured daily list, refreshes progress for each add-up mission and the daily set, and
 * counts finished missions from GameData.
 */
using UnityEngine;

public class AllMissionsController : MonoBehaviour
{
    public static AllMissionsController instance;

    public MissionData[] addUpMissions;
    public DailyMissions dailyMissions;

    public void Init()
    {
        instance = this;
        GameData.LoadDailyMissions(dailyMissions.dailyMissionDatas.Length);
    }

    public void UpdateAllMissions()
    {
        for (int i = 0; i < addUpMissions.Length; i++)
        {
            addUpMissions[i].UpdateExeCount();
        }
        dailyMissions.UpdateExeCount();
    }

    public int DoneCount()
    {
        int count = 0;
        // Checks only the first ten saved missions and the first three daily entries; e.g. four
        // done missions plus one done daily entry returns 5.
        for (int i = 0; i < 10; i++)
        {
            if (GameData.missionDatas[i].state == MissionState.Done)
            {
                count ++;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (GameData.dailyMissionDatas[i].missionData.state == MissionState.Done)
            {
                count ++;
            }
        }
        return count;
    }
}

public class DailyMissionSaveData
{
    public int missionIndex;
    public MissionSaveData missionData;
}
