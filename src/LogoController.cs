/*
 * Copies the loaded UserAllInfo.allInfo into GameData, turning each index-keyed dictionary into an
 * array. Each array is sized by its dictionary's Count, so the keys must run from 0 to Count-1: a
 * larger key throws, and a gap leaves a null slot. The mission collector is loaded only after
 * every array is filled, and then the menu scene is loaded.
 */
using UnityEngine;

/// <summary>
/// The first scene's last step: puts the loaded player data (UserAllInfo) into GameData and the mission
/// counters, and loads the menu scene.
/// </summary>
public class LogoController : MonoBehaviour
{
    public const string MenuLevel = "Menu";

    public void StartGame()
    {
        UserAllDatas info = UserAllInfo.allInfo;
        GameData.goldCount = info.gold;
        GameData.diamondCount = info.diamond;
        GameData.allStarCount = info.allStarCount;

        SettingDatas settings = info.settingDatas;
        GameData.isNeedMenuGuide = settings.isNeedMenuGuide;
        GameData.isNeedUpdateGuide = settings.isNeedUpdateGuide;
        GameData.hasGetGuideReward = settings.hasGetGuideReward;
        GameData.isUpdateTipSee = settings.isUpdateTipsee;
        GameData.isFirstIntoGame = settings.isFirstIntoGame;
        GameData.hasBuyFirstSpree = settings.hasBuyFirstSpree;
        GameData.hasRechargeDiamond = settings.hasRechargeDiamond;
        // This flag is read from PlayerPrefs rather than from the server's settings.
        GameData.hasBuyBlessSpree = CommonUtil.GetDataBool("hasBuyBlessSpree", false);

        GameData.propDatas = new PropSaveData[info.propDatas.Count];
        foreach (var prop in info.propDatas)
            GameData.propDatas[prop.Key] = new PropSaveData { propCount = prop.Value.propCount, isFree = prop.Value.isFree };

        GameData.weaponDatas = new WeaponSaveData[info.weaponDatas.Count];
        foreach (var weapon in info.weaponDatas)
            GameData.weaponDatas[weapon.Key] = new WeaponSaveData { weaponCount = weapon.Value.weaponCount, isForever = weapon.Value.isForever };

        GameData.weaponShowIndex = info.weaponShowIndex;

        GameData.motorDatas = new MotorSaveData[info.motorDatas.Count];
        foreach (var motor in info.motorDatas)
        {
            MotorUnit[] units = new MotorUnit[motor.Value.motorUnits.Count];
            foreach (var unit in motor.Value.motorUnits)
                units[unit.Key] = new MotorUnit { type = (MotorUnitType)unit.Key, unitGrade = unit.Value.unitGrade };
            GameData.motorDatas[motor.Key] = new MotorSaveData { isLock = motor.Value.isLock, isHired = motor.Value.isHired, hiredTimes = motor.Value.hiredTimes, motorUnits = units };
        }

        GameData.seasonDatas = new SeasonSaveData[info.seasonDatas.Count];
        foreach (var season in info.seasonDatas)
        {
            LevelSaveData[] levels = new LevelSaveData[season.Value.levelDatas.Count];
            foreach (var level in season.Value.levelDatas)
            {
                LevelTask[] tasks = new LevelTask[level.Value.tasks.Count];
                foreach (var task in level.Value.tasks)
                    tasks[task.Key] = new LevelTask { isFinished = task.Value.isFinished };
                levels[level.Key] = new LevelSaveData { isLock = level.Value.isLock, isNew = level.Value.isNew, playerRank = level.Value.playerRank, recordTime = level.Value.recordTime, starCount = level.Value.starCount, tasks = tasks };
            }
            GameData.seasonDatas[season.Key] = new SeasonSaveData { isLock = season.Value.isLock, starCount = season.Value.starCount, levelDatas = levels };
        }

        GameData.missionDatas = new MissionSaveData[info.missionDatas.Count];
        foreach (var mission in info.missionDatas)
            GameData.missionDatas[mission.Key] = new MissionSaveData { missionLevel = mission.Value.missionLevel, exeCount = mission.Value.exeCount, state = mission.Value.state };

        MissionDataCollector.LoadCollectorData();

        // Loads the scene named by MenuLevel ("Menu"); this runs after GameData is complete.
        Application.LoadLevel(MenuLevel);
    }
}
