/*
 * Keeps three daily mission slots in step with the game's counters. Each slot in
 * GameData.dailyMissionDatas names, by missionIndex, one MissionData component in the
 * dailyMissionDatas array. Update copies the slot's saved level, count and state into that
 * component. UpdateExeCount copies the matching daily counter from MissionDataCollector back into
 * the slot, recomputes Done or Undone, and writes per-slot values through CommonUtil before a
 * single PlayerPrefs.Save. MissionReward and MissionInfo are the serializable per-level rows that
 * MissionData holds.
 */
using UnityEngine;
using System;

[Serializable]
public class MissionReward
{
    public MissionRewardType type;

    public int rewardCount;
}

[Serializable]
public class MissionInfo
{
    public MissionInfoType type;

    public MissionState state;

    public MissionReward reward;

    /// <summary>
    /// Target that exeCount must reach or pass for this level to count as Done.
    /// </summary>
    public int totalCount;
}

public class DailyMissions : MonoBehaviour {

    /// <summary>
    /// Indexed by a slot's missionIndex, not by slot number, so slot 0 may point at any entry.
    /// </summary>
    public MissionData[] dailyMissionDatas;

    private int oldExeCount;

    void Start() {

        Update();
    }

    void OnEnable() {

        Update();
    }

    void Update() {

        // Fixed at three slots, so GameData.dailyMissionDatas must hold at least three entries,
        // and each missionIndex and missionLevel must be a valid index.
        for (int i = 0; i < 3; i++) {
            dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missionLevel =
                GameData.dailyMissionDatas[i].missionData.missionLevel;
            dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].exeCount =
                GameData.dailyMissionDatas[i].missionData.exeCount;
            dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[
                dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missionLevel].state =
                GameData.dailyMissionDatas[i].missionData.state;
        }
    }



    public void UpdateExeCount() {

        // Refreshes the components first so their missinInfo rows match the saved data before this
        // pass reads each level's type.
        Update();

        for (int i = 0; i < 3; i++) {

            // Remembered so the count is written back only when the collector value differs; for
            // example, saved 4 and collector 4 skips the write.
            oldExeCount = GameData.dailyMissionDatas[i].missionData.exeCount;

            // Mission types with no case here leave exeCount unchanged.
            switch (dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].
                missinInfo[GameData.dailyMissionDatas[i].missionData.missionLevel].type) {

                case MissionInfoType.BuyProp:
                    GameData.dailyMissionDatas[i].missionData.exeCount =
                        MissionDataCollector.dailyBuyPropCount;
                    break;

                case MissionInfoType.GetCoin:
                    GameData.dailyMissionDatas[i].missionData.exeCount =
                        MissionDataCollector.dailyCoinGetCount;
                    break;

                case MissionInfoType.Roller:
                    GameData.dailyMissionDatas[i].missionData.exeCount =
                        MissionDataCollector.dailyRollerCount;
                    break;

                case MissionInfoType.Spiral:
                    GameData.dailyMissionDatas[i].missionData.exeCount =
                        MissionDataCollector.dailySpiralCount;
                    break;

                case MissionInfoType.Knocked:
                    GameData.dailyMissionDatas[i].missionData.exeCount =
                        MissionDataCollector.dailyKnockedCount;
                    break;

                case MissionInfoType.PassLevel:
                    GameData.dailyMissionDatas[i].missionData.exeCount =
                        MissionDataCollector.dailyPassLevelCount;
                    break;

            }

            // A claimed slot keeps Received, and only unclaimed slots move between Done and
            // Undone. With totalCount 5, a count of 5 or more gives Done and a count of 4 gives
            // Undone.
            if (GameData.dailyMissionDatas[i].missionData.state != MissionState.Received) {

                if (GameData.dailyMissionDatas[i].missionData.exeCount >= dailyMissionDatas[
                    GameData.dailyMissionDatas[i].missionIndex].missinInfo[
                    GameData.dailyMissionDatas[i].missionData.missionLevel].totalCount) {
                    
                    GameData.dailyMissionDatas[i].missionData.state = MissionState.Done;

                } else {

                    GameData.dailyMissionDatas[i].missionData.state = MissionState.Undone;
                }

                CommonUtil.SetDataInt("DailyMission" + i + "State", (int)GameData.dailyMissionDatas[i].missionData.state, false);
            }

            if (oldExeCount != GameData.dailyMissionDatas[i].missionData.exeCount) {

                CommonUtil.SetDataInt("DailyMission" + i + "Count", GameData.dailyMissionDatas[i].missionData.exeCount, false);
            }
        }

        PlayerPrefs.Save();
    }

    public MissionData GetMissionData(int index) {

        return dailyMissionDatas[GameData.dailyMissionDatas[index].missionIndex];
    }
}
