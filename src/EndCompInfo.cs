/*
 * Runs the end-of-competition result screen each time the object is enabled. It works out the coin
 * reward from rank, collected coins and stunts, and passes the raw counts to mission tracking. It
 * then replays a staged win animation with counting labels and reports the result to the server in
 * two chained calls. The earnedCoins field carries the reward from CalculateResult to the coin
 * count-up tween and to the server's new gold total. Level, motor, weapon, prop and competition
 * are all read from GameData.
 */
using UnityEngine;

public class EndCompInfo : MonoBehaviour
{
    public GameObject successGO;
    public GameObject successLabel;
    public GameObject successBG;
    public GameObject successLight;
    public GameObject successStars;
    public UISprite sprRank;
    public UILabel timeLabel;
    public UILabel coinCountLabel;
    public GameObject backButton;
    public GameObject restartButton;
    public GameObject[] lights;

    /// <summary>
    /// Coins won this race after the prop multiplier; the server receives goldCount plus this value
    /// as the new balance.
    /// </summary>
    private int earnedCoins;

    void OnEnable()
    {
        if (GameData.selectedLevel == null)
        {
            return;
        }
        // CalculateResult must run first: ShowCountLabel animates up to earnedCoins, and
        // RecordRank sets the playerRank that the report below sends.
        CalculateResult();
        InitAnimation();
        InitLabel();
        ShowSuccessAnimation();
        ShowCountLabel();
        ShowButton();
        // The win flag sent is 1 only for first place. CompetitionEnd is sent only after
        // PostCompetitionInfo succeeds, and a failure at either step opens the Timeout dialog.
        Interface.PostCompetitionInfo(true, GameData.selectedComp.actId, GameData.selectedLevel.OverTime, GameData.selectedMotor.motorIndex, GameData.selectedLevel.playerRank == 1 ? 1 : 0, delegate(bool posted)
        {
            if (posted)
            {
                // Sends the gold balance after the reward (current gold plus earnedCoins), the
                // unchanged diamond count, and the selected motor and weapon.
                Interface.CompetitionEnd(true, GameData.goldCount + earnedCoins, GameData.diamondCount, GameData.selectedMotor.motorIndex, GameData.selectedWeapon.weaponIndex, delegate(bool ended)
                {
                    if (!ended)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.Timeout);
                    }
                    else
                    {
                        Interface.MissionCountChange(null); //关卡通过之后接口而外调用
                    }
                });
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
    }

    void CalculateResult()
    {
        // Reset on every enable, so showing the screen again does not add a previous race's reward
        // a second time.
        earnedCoins = 0;
        RecordRank();
        earnedCoins += GameData.selectedLevel.GetCoinCount;
        MissionDataCollector.CollectCoinGet(GameData.selectedLevel.GetCoinCount);
        // Worked example: rank 1 (100) plus 40 coins, 2 rollers (14), 1 spiral (8), 3 knockdowns
        // (15) and no damage (25) gives 202. The mission collectors receive the raw counts, not
        // these coin values.
        earnedCoins += GameData.selectedLevel.RollerCount*7;
        MissionDataCollector.CollectRoller(GameData.selectedLevel.RollerCount);
        earnedCoins += GameData.selectedLevel.SpiralCount*8;
         MissionDataCollector.CollectSpiral(GameData.selectedLevel.SpiralCount);
        earnedCoins += GameData.selectedLevel.KnockedCount*5;
        MissionDataCollector.CollectKnocked(GameData.selectedLevel.KnockedCount);
        earnedCoins +=  GameData.selectedLevel.DamageCount <= 0 ? 25: 0;

        // A coin prop scales the whole total, rank bonus included; with coinValue 20, 202 becomes
        // 202 × 1.2 = 242 after the int cast truncates.
        if (GameData.selectedProp.isCoin)
        {
            earnedCoins = (int) (earnedCoins*(1 + (GameData.selectedProp.coinValue/100f)));
        }

		GameAnalytics.CoinBonusAnaytics (earnedCoins, CostType.Gold, Umeng.GA.BonusSource.Level);

        // Runs after the collectors above, so missions are checked against this race's counts.
        AllMissionsController.instance.UpdateAllMissions();
    }

    //赛事排名奖励的金币
    void RecordRank()
    {
        // Only ranks 1 to 3 pay a bonus; any other rank adds nothing.
        switch (GameData.selectedLevel.OverRank)
        {
            case 1:
                earnedCoins += 100;
                break;
            case 2:
                earnedCoins += 80;
                break;
            case 3:
                earnedCoins += 60;
                break;
        }
        GameData.selectedLevel.playerRank = GameData.selectedLevel.OverRank;
        // Only first place counts toward the daily pass mission.
        if (GameData.selectedLevel.playerRank == 1)
        {
            MissionDataCollector.CollectDailyPassLevel(1);
        }
    }

    void InitAnimation()
    {
        // iTween.Stop with no target halts every running tween; every animated element is then
        // hidden, so each enable starts the reveal from nothing.
        iTween.Stop();
        successGO.SetActive(false);
        successLabel.SetActive(false);
        successLight.SetActive(false);
        successBG.SetActive(false);
        successStars.SetActive(false);
        backButton.SetActive(false);
        restartButton.SetActive(false);
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].SetActive(false);
        }
    }

    void InitLabel()
    {
        sprRank.spriteName = UI.UIInfo.GetRankSpriteName(GameData.selectedLevel.OverRank);
        timeLabel.text = CommonUtil.GetFormatTime(0);
        coinCountLabel.text = "0";
    }

    void ShowSuccessAnimation()
    {
        iTween.Stop();
        SoundManager.instance.PlayGameWin();
        successGO.SetActive(true);
        successLabel.SetActive(true);
		GameAnalytics.LevelAnalytics(GameData.selectedLevel.seasonIndex,GameData.selectedLevel.levelIndex,true, false);
        // A pending ShowSuccessBG from an earlier enable is cancelled, so only one background
        // reveal fires, 0.5 s after this call.
        if (IsInvoking("ShowSuccessBG"))
        {
            CancelInvoke("ShowSuccessBG");
        }
        Invoke("ShowSuccessBG", 0.5f);
        // Ranks 1 to 3 mark the level as passed and any lower finish as failed, the same ranks
        // that earn a coin bonus.
        if(GameData.selectedLevel.OverRank <= 3)
        {
            GameData.selectedLevel.isFail = false;
        }else{
                GameData.selectedLevel.isFail = true;
        }
    }


    public void ShowSuccessBG()
    {
        successBG.SetActive(true);
        // Ignores time scale so it plays even while the game is paused; ShowSuccessLight starts in
        // the same frame, so both punches overlap.
        iTween.PunchScale(successBG, iTween.Hash("x", 2f, "y", 2f, "time", 0.5f,"ignoretimescale",true));
        ShowSuccessLight();
    }

    public void ShowSuccessLight()
    {
        successLight.SetActive(true);
        iTween.PunchScale(successLight, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f, "ignoretimescale", true));
        successStars.SetActive(true);
    }

    public void ShowCountLabel()
    {
        // Counts time up to OverTime, then counts coins up to earnedCoins after a 0.3 s delay.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", GameData.selectedLevel.OverTime, "onupdate", "UpdateTime", "ignoretimescale", true));
        // The onupdate targets are method names looked up on this GameObject, so renaming
        // UpdateTime or UpdateCoinCount stops the labels from changing.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", earnedCoins, "onupdate", "UpdateCoinCount", "delay", 0.3f, "ignoretimescale", true));
    }

    public void UpdateTime(float time)
    {
        timeLabel.text = CommonUtil.GetFormatTime(time);
    }

    public void UpdateCoinCount(int count)
    {
        coinCountLabel.text = count + string.Empty;
    }

    public void ShowButton()
    {
        // Needs at least two entries in lights. Both sweep in opposite directions between x = 1200
        // and x = -1200 every 2 s, looping, with z reset to 0.
        lights[0].SetActive(true);
        lights[0].transform.localPosition = new Vector3(1200, lights[0].transform.localPosition.y, 0);
        iTween.MoveTo(lights[0], iTween.Hash("x", -1200f, "time", 2f, "islocal", true, "looptype", "loop", "ignoretimescale", true));
        lights[1].SetActive(true);
        lights[1].transform.localPosition = new Vector3(-1200, lights[1].transform.localPosition.y, 0); 
        iTween.MoveTo(lights[1], iTween.Hash("x", 1200f, "time", 2f, "islocal", true, "looptype", "loop", "ignoretimescale", true));
        backButton.SetActive(true);
        restartButton.SetActive(true);
    }
}
