/*
 * Holds one mission's levels and live progress, and for cumulative (Add_Up) missions keeps them in
 * step with GameData.missionDatas. Update pulls the level, the count and the current level's state
 * from the saved entry at missionIndex. UpdateExeCount copies the lifetime counter for the current
 * level's type from MissionDataCollector into that entry, then recomputes its state in both
 * GameData and UserAllInfo. Daily missions are filled by DailyMissions instead, since both methods
 * here skip them.
 */
using UnityEngine;

/// <summary>
/// Saved progress for one mission: the level reached, the count done and that level's state.
/// </summary>
public class MissionSaveData {

    public int missionLevel;

    public int exeCount;

    public MissionState state;
}

public class MissionData : MonoBehaviour {

    public int missionIndex;

    public string missionName;

    public MissionType type;

    public int missionLevel;

    public int exeCount;

    /// <summary>
    /// One entry per level; missionLevel indexes it, so it must stay below the array length.
    /// </summary>
    public MissionInfo[] missinInfo;

    void Start() {

        Update();
    }

    void OnEnable() {

        Update();
    }

    void Update() {

        if (type == MissionType.Add_Up) {

            missionLevel = GameData.missionDatas[missionIndex].missionLevel;
            exeCount = GameData.missionDatas[missionIndex].exeCount;
            missinInfo[missionLevel].state = GameData.missionDatas[missionIndex].state;
        }
    }

    public void UpdateExeCount() {

        // Re-reads the saved data first so missionLevel picks the right row before the switch.
        Update();

        if (type == MissionType.Add_Up) {

            switch (missinInfo[missionLevel].type) {

                case MissionInfoType.PassLevel:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.passLevelCount;
                    break;

                case MissionInfoType.BuyProp:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.buyPropCount;
                    break;

                case MissionInfoType.UpdateMotor:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.updateMotorCount;
                    break;

                case MissionInfoType.GetCoin:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.coinGetCount;
                    break;

                case MissionInfoType.Roller:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.rollerCount;
                    break;

                case MissionInfoType.Spiral:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.spiralCount;
                    break;

                case MissionInfoType.Knocked:
                    GameData.missionDatas[missionIndex].exeCount = MissionDataCollector.knockedCount;
                    break;

            }

            // Received is kept as it is; otherwise the state follows the count, so a total of 20
            // with a count of 20 gives Done. The local missinInfo state follows on the next
            // Update.
            if (GameData.missionDatas[missionIndex].state != MissionState.Received) {

                if (GameData.missionDatas[missionIndex].exeCount >= missinInfo[missionLevel].totalCount) {

                    GameData.missionDatas[missionIndex].state = MissionState.Done;
                    UserAllInfo.allInfo.missionDatas[missionIndex].state = MissionState.Done;

                } else {

                    GameData.missionDatas[missionIndex].state = MissionState.Undone;
                    UserAllInfo.allInfo.missionDatas[missionIndex].state = MissionState.Undone;
                }
            }
        }
    }
}
