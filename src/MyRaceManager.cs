/*
 * Each frame after startRecord is set, copies countdown, laps, rank and elapsed time from the
 * shared race manager and moves raceState through Ready, Started and Finished. It checks the
 * finish rule for the selected level type and pushes the results into GameData.selectedLevel for
 * the menus. Knockout levels add a 25 s elimination timer whose first expiry only ends a warm-up.
 * FinishGame fixes the final time and rank and reports the end of the race.
 */
using UnityEngine;



/// <summary>
/// 控制菜单上要显示的比赛内容
/// </summary>
public class MyRaceManager : MonoBehaviour
{
    public AudioClip startAudio;

    /// <summary>
    /// 开始倒数
    /// </summary>
    public int countDown;
    /// <summary>
    /// 比赛总圈数
    /// </summary>
    public int lapTotal;
    /// <summary>
    /// 当前圈数
    /// </summary>
    public int lapNow;
    /// <summary>
    /// 当前名次
    /// </summary>
    public int standing;
    /// <summary>
    /// 比赛总人数
    /// </summary>
    public int racerTotal;
    /// <summary>
    /// 比赛总时长
    /// </summary>
    public float time;

    [HideInInspector]
    public RaceState raceState;
    /// <summary>
    /// 是否检查过比赛是否完成
    /// </summary>
    public bool finishChecked = false;
    /// <summary>
    /// 达到完成条件后耗时
    /// </summary>
    public float finishTime;
    /// <summary>
    /// 达到完成条件后名次
    /// </summary>
    public int finishStanding;

    /// <summary>
    /// 比赛暂停的总时间
    /// </summary>
    public float pauseTime = 0;
    /// <summary>
    /// 应该开始记录比赛数据
    /// </summary>
    public bool startRecord = false;

    /// <summary>
    /// 比赛已经开始
    /// </summary>
    private bool isStarted = false;

    /// <summary>
    /// Starts at 4, so the first countdown value read counts as a change.
    /// </summary>
    int lastCountDown = 4;


    //大逃杀模式使用变量
    /// <summary>
    /// 淘汰倒数时间
    /// </summary>
    float eliminateTime = 25;
    /// <summary>
    /// 第一次淘汰的预热
    /// </summary>
    [HideInInspector]
    public bool isPrewarm = true;

    void Awake()
    {
        GameStaticData.myRaceManager = this;
    }


    void Update()
    {
        if (!startRecord)
        {
            return;
        }

        // Retries the player's racer detail lookup each frame until it is found, skipping the rest
        // of the update meanwhile.
        if (GameStaticData.playerDetail == null)//游戏中玩家没找到
        {
            GameStaticData.playerDetail = GameStaticData.player.GetComponent<MotorInput>().rr.RacerDetail;
            return;
        }

        //倒数
        countDown = GameStaticData.raceManager.CurrentCount;
        if (lastCountDown != countDown)
        {
            lastCountDown = countDown;
            // Counts 3, 2 and 1 each move the camera to CountDownPos[count - 1]. The start sound
            // plays once at 3 unless effects are paused.
            if (lastCountDown < 4 && lastCountDown > 0)//在开始时设置镜头动画
            {
                if (lastCountDown == 3 && !GameData.isEffectPaused)
                {
                    NGUITools.PlaySound(startAudio);
                }
                GameStaticData.motorCamera.SetCountDownCameraPos(CameraStartPos.CountDownPos[lastCountDown - 1]);
            }

        }
        //圈数
        lapTotal = GameStaticData.raceManager.RaceLaps;
        lapNow = (int)GameStaticData.playerDetail.RacerLap;
        //名次
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Knockout:
            case LevelType.MultiplayerKnockout:
                standing = EliminateRank.Instance().GetPlayerStand();
                racerTotal = EliminateRank.Instance().GetTotalPlayer();
                break;
            default:
                standing = (int)GameStaticData.playerDetail.RacerStanding;
                break;
        }

        //耗时(减去暂停总时间)
        time = GameStaticData.raceManager.TimeTotal - pauseTime;

        //Ready状态
        if (GameStaticData.raceManager.IsRaceReady && !GameStaticData.raceManager.IsRaceStarted)
        {
            raceState = RaceState.Ready;
        }
        // Started is set every frame after the start until the race finishes. The first such frame
        // also starts the sprint and enables the player's audio.
        if (GameStaticData.raceManager.IsRaceStarted && raceState != RaceState.Finished)
        {
            //开始
            if (!isStarted)
            {
                isStarted = true;
                GameStaticData.inputPlayer.EnableStartSprint();
                GameStaticData.player.audio.enabled = true;//前面声音暂停播放，这时开始播放
            }

            raceState = RaceState.Started;
        }
        //完成
        if (raceState != RaceState.Finished && !finishChecked)
        {
            //检查是否完成了比赛
            switch (GameData.selectedLevel.levelType)
            {
                case LevelType.Classic:
                case LevelType.Guide:
                case LevelType.Competition:
                case LevelType.MultiplayerClassic:
                    if (GameStaticData.raceManager.IsRaceFinished)
                    {
                        finishStanding = standing;
                        FinishGame();
                    }
                    break;
                case LevelType.Knockout:
                case LevelType.MultiplayerKnockout:
                    //排名
                    EliminateRank.Instance().Sort();
                    //倒数
                    eliminateTime -= Time.deltaTime;
                    // DoEliminate refills the timer, so one expiry happens per 25 s, and the
                    // remaining time is shown through CurrentCountDownTime.
                    if (eliminateTime <= 0)
                        DoEliminate();
                    GameData.selectedLevel.CurrentCountDownTime = eliminateTime;
                    // The last racer left, ranked first, wins. Setting IsRaceFinished makes the
                    // check just below call FinishGame in the same frame.
                    if (racerTotal == 1 && EliminateRank.Instance().GetPlayerStand() == 1)
                    {
                        finishStanding = 1;
                        GameStaticData.raceManager.IsRaceFinished = true;
                    }
                    if (GameStaticData.raceManager.IsRaceFinished)
                    {
                        FinishGame();
                    }
                    break;

                case LevelType.Fence:
                    if (GameStaticData.raceManager.IsRaceFinished)
                    {
                        finishStanding = standing;
                        FinishGame();
                    }
                    break;

            }
        }
        else
        {
            // After the finish has been handled, knockout sorting and the elimination timer keep
            // running.
            switch (GameData.selectedLevel.levelType)
            {
                case LevelType.Knockout:
                case LevelType.MultiplayerKnockout:
                    //排名
                    EliminateRank.Instance().Sort();
                    //倒数
                    eliminateTime -= Time.deltaTime;
                    if (eliminateTime <= 0)
                        DoEliminate();
                    GameData.selectedLevel.CurrentCountDownTime = eliminateTime;
                    break;
            }
        }

        // UpdateMenuValue runs on every recorded frame, whichever branch ran.
        UpdateMenuValue();
    }

    void DoEliminate()
    {
        eliminateTime = 25;
        // The first expiry only clears the warm-up flags here and in the level data. From then on,
        // each expiry removes the last-ranked racer.
        if (isPrewarm)
        {
            isPrewarm = false;
            GameData.selectedLevel.isPrewarm = false;
            return;
        }
        EliminateRank.Instance().EliminateLast();
    }

    public void FinishGame()
    {
        // finishChecked stops the finish check from running on later frames.
        finishChecked = true;
        finishTime = time;
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Classic:
            case LevelType.Fence:
            case LevelType.Guide:
            case LevelType.Competition:
            case LevelType.MultiplayerClassic:
                // Non-knockout types take the live standing. Knockout keeps the finishStanding set
                // earlier, such as 1 for the winner or racerTotal + 1 after elimination.
                finishStanding = standing;
                break;
        }
        raceState = RaceState.Finished;
        GameData.selectedLevel.OverRank = finishStanding;
        GameData.selectedLevel.OverTime = finishTime;

        PlayExeMessage.instance.OverGame();
        GameStaticData.player.audio.mute = true;
    }

    void UpdateMenuValue()
    {
        GameData.selectedLevel.CountDownTime = countDown;
        GameData.selectedLevel.CurrentTime = time;
        GameData.selectedLevel.CurrentLap = lapNow;
        GameData.selectedLevel.CurrentPlayerCount = racerTotal;
        GameData.selectedLevel.CurrentRank = standing;

        // While the bike is airborne, the wrong-way flag is cleared unless the player has fallen
        // below y = -500.
        if (!GameStaticData.playerControl.groundHit)
        {
            if (GameStaticData.player.transform.position.y > -500)
            {
                GameData.selectedLevel.isWrongWay = false;
            }
            else
            {
                GameData.selectedLevel.isWrongWay = GameStaticData.inputPlayer.isWrongWay;
            }
        }
        else
            GameData.selectedLevel.isWrongWay = GameStaticData.inputPlayer.isWrongWay;
        GameData.selectedLevel.CurrentNitrogenCount = GameStaticData.playerControl.NitroPower;
        // Speed is truncated to an int, so 87.9 shows as 87.
        GameData.selectedLevel.CurrentSpeed = (int)GameStaticData.playerControl.speed;
    }

    /// <summary>
    /// 玩家被淘汰计算名次的方法
    /// </summary>
    public void PlayerWasEliminate()
    {
        Invoke("DelayEliminate", 2f);
    }

    /// <summary>
    /// Runs 2 s after elimination. The rank becomes the remaining count plus 1: with 3
    /// racers left, the player is 4th.
    /// </summary>
    void DelayEliminate()
    {
        switch (GameData.selectedLevel.levelType)
        {
            case LevelType.Knockout:
                finishStanding = racerTotal + 1;
                break;
            case LevelType.MultiplayerKnockout:
                finishStanding = racerTotal + 1;
                break;

        }

        // With IsRaceFinished set, the next Update calls FinishGame, which records finishStanding
        // as the final rank.
        GameStaticData.raceManager.IsRaceFinished = true;
    }
}
