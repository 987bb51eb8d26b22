/// <summary>
/// One of the three daily mission slots in GameData.dailyMissionDatas: which mission and its progress.
/// </summary>
public class DailyMissionSaveData
{
    public int missionIndex;

    public MissionSaveData missionData = new MissionSaveData();
}
