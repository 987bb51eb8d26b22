/*
 * Sets up a race at scene start. It activates the chosen track's race objects and fills the shared
 * race manager's human and AI prefabs from the selected level, motor, prop and weapon. Once
 * StartRace is called, the following LateUpdate starts the race. ChooseRace must run first because
 * it assigns GameStaticData.raceManager. The motor steps rely on GameStaticData.motorInfo already
 * being set.
 */
using UnityEngine;

/// <summary>
/// 添加场景并调用开始比赛
/// </summary>
public class RacePrepare : MonoBehaviour
{

    public RaceObjects[] raceObjs;

    private bool start = false;


    void Start()
    {
        GameStaticData.racePrepare = this;
        ChooseRace();
        ApplyAIMotor();
        ChooseMotor();
    }
    void LateUpdate()
    {
        if (start)
        {
            start = false;
            GameStaticData.raceManager.StartRace();
        }
    }

    void ChooseRace()
    {
        // spawnIndex picks which track's RaceObjects to enable and whose race manager becomes the
        // shared one.
        raceObjs[GameData.selectedLevel.spawnIndex].gameObject.SetActive(true);
        GameStaticData.raceManager = raceObjs[GameData.selectedLevel.spawnIndex].raceManager;
        GameStaticData.raceManager.RaceLaps = GameData.selectedLevel.lapCount;
        GameStaticData.raceManager.RacePlayers = GameData.selectedLevel.GetPlayerCount();
        GameStaticData.myRaceManager.racerTotal = GameStaticData.raceManager.RacePlayers;
    }

    void ChooseMotor()
    {
        int prefabIndex = ChooseMotorFromType.Choose(GameData.selectedMotor.motorType);
        // The settings are written onto the playerMotors entry itself before it is handed to the
        // race manager as HumanRacerPrefab.
        MotorControl mc = GameStaticData.motorInfo.playerMotors[prefabIndex].GetComponent<MotorControl>();
        // The performance prop raises every figure by its value in percent for this race.
        float performance = GameData.selectedProp.isPerformance ? 1 + GameData.selectedProp.performanceValue / 100f : 1;
        // For example, performanceValue 20 gives a factor of 1.2, so an engine value of 100 sets
        // normalTargetSpeed to 120.
        mc.normalTargetSpeed = GameData.selectedMotor.CurrentEngineValue * performance;
        mc.brakeTorque = GameData.selectedMotor.CurrentBrakeValue * performance;
        mc.maxSteerAngle = GameData.selectedMotor.CurrentTireValue * performance;
        mc.nitroTargetSpeed = GameData.selectedMotor.CurrentNitrogenValue * performance;

        MotorInput mi = GameStaticData.motorInfo.playerMotors[prefabIndex].GetComponent<MotorInput>();
        mi.weapon = GameData.selectedWeapon.type;
        mi.index = 0;

        GameStaticData.raceManager.HumanRacerPrefab = GameStaticData.motorInfo.playerMotors[prefabIndex];

    }
    public void StartRace()
    {
        start = true;//延迟一帧防止被NPC检测到而执行Start()方法
        GameState.state = GameState.GameStateEnum.RaceReady;
        GameStaticData.myRaceManager.startRecord = true;
    }
    void ApplyAIMotor()
    {
        // background ai motors
        for (int i = 0; i < GameStaticData.raceManager.RacePlayers - 1; i++)
        {
            // There is one AI slot per racer except the player. When aiInfos is given, it needs at
            // least RacePlayers - 1 entries; without it, every AI uses the ChuanQi motor type.
            if (GameData.selectedLevel.aiInfos != null && GameData.selectedLevel.aiInfos.Length > 0)
            {
                GameStaticData.raceManager.AIRacerPrefab[i] = ChooseAiMotor(GameData.selectedLevel.aiInfos[i].motorType);
            }
            else
            {
                GameStaticData.raceManager.AIRacerPrefab[i] = ChooseAiMotor(MotorType.ChuanQi);
            }
        }
    }

    GameObject ChooseAiMotor(MotorType type)
    {
        return GameStaticData.motorInfo.AiMotors[ChooseMotorFromType.Choose(type)];
    }
}
