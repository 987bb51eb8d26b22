/*
 * Drives one mission panel. Each frame it reads its MissionData, rebuilds the name, type, reward
 * and description text only when the level changes, and updates the progress bar and claim button
 * from the current level's state. ReceiveReward pays out the current level's reward and marks it
 * Received. It then either advances to the next level through Interface.MissionChange and a slide
 * animation, or, on the last level, stores the Received state.
 */
using UnityEngine;

public class MissionShowController : MonoBehaviour {

    /// <summary>
    /// When left null, this is filled on the first update from dailyMissions, so daily panels set
    /// missionIndex and dailyMissions instead.
    /// </summary>
    public MissionData missionData;

    //以下由Inspector赋值
    //-----------------------------
    public int missionIndex;

    public DailyMissions dailyMissions;

    public UILabel nameLabel;

    public UILabel typeLabel;

    public UILabel rewardCountLabel;

    public UILabel descriptionLabel;

    public UISlider progressSlider;

    public UILabel progressLabel;

    public GameObject receivedButtonGO;

    public UIButton receivedButton;

    public UILabel receivedLabel;

    public UISprite iconSprite;

    public PropSelectedInfo propSelectedInfo;

    /// <summary>
    /// 任务数据
    /// </summary>
    private MissionInfo missionInfo;

    //以下缓存上个刷新的值，便于本次刷新时做比较
    //-----------------------------
    private int missionLevel = -1;

    private int exeCount = -1;

    private int totalCount = -1;

    void Start() {

        Update();
    }

    void OnEnable() {

        Update();
    }

    void Update() {

        UpdateMissionInfo();
    }

    /// <summary>
    /// Labels are rebuilt only on a level change, but progress and the button run on every call
    /// because count and state can change within a level.
    /// </summary>
    private void UpdateMissionInfo() {

        if (missionData == null) {
            missionData = dailyMissions.GetMissionData(missionIndex);
        }

        if (missionLevel != missionData.missionLevel) {

            missionLevel = missionData.missionLevel;
            missionInfo = missionData.missinInfo[missionData.missionLevel];

            UpdateLabel();
        }

        UpdateProgress();

        UpdateButton();
    }

    private void UpdateLabel() {

        nameLabel.text = missionData.missionName;
        rewardCountLabel.text = "x" + missionInfo.reward.rewardCount;
        UpdateIcon();
        UpdateTypeLabel();
        UpdateDescriptionLabel();
    }

    private void UpdateIcon() {

        switch (missionInfo.reward.type) {

            case MissionRewardType.Coin:
                iconSprite.spriteName = "Icon_UI_More_Gold";
                break;

            case MissionRewardType.Diamond:
                iconSprite.spriteName = "Icon_UI_More_Gem";
                break;

            case MissionRewardType.Performance:
                iconSprite.spriteName = "Icon_Prop_Performance";
                break;

            case MissionRewardType.Reserve:
                iconSprite.spriteName = "Icon_Prop_Reserve_Doubled";
                break;

            case MissionRewardType.RevivalSprint:
                iconSprite.spriteName = "Icon_Prop_RevivalSprint";
                break;

            case MissionRewardType.Shield:
                iconSprite.spriteName = "Icon_Prop_Shield";
                break;

            case MissionRewardType.StartSprint:
                iconSprite.spriteName = "Icon_Prop_StartSprint";
                break;

            default:
                iconSprite.spriteName = string.Empty;
                break;
        }
    }

    private void UpdateTypeLabel() {

        switch (missionData.type) {

            case MissionType.Add_Up:
                typeLabel.text = "累计";
                break;

            case MissionType.Daily:
                typeLabel.text = "日常";
                break;

            default:
                typeLabel.text = "Error";
                break;
        }
    }

    private void UpdateDescriptionLabel() {

        // Built in two parts: a prefix from the mission type, then a phrase from the info type
        // with totalCount inserted. PassLevel also branches on the mission type, and an unknown
        // type appends Error.
        string str = string.Empty;

        switch (missionData.type) {

            case MissionType.Add_Up:
                str = "累计";
                break;

            case MissionType.Daily:
                str = "当日累计";
                break;

            default:
                str = "Error";
                break;
        }

        switch (missionInfo.type) {

            case MissionInfoType.GetCoin:
                str += "在比赛中收集" + missionInfo.totalCount + "金币";
                break;

            case MissionInfoType.PassLevel:

                switch (missionData.type) {

                    case MissionType.Add_Up:
                        str += "闯关模式" + missionInfo.totalCount + "关获得第一名";
                        break;

                    case MissionType.Daily:
                        str += missionInfo.totalCount + "场比赛获得第一名";
                        break;

                    default:
                        break;

                }

                break;

            case MissionInfoType.Knocked:
                str += "击倒对手" + missionInfo.totalCount + "次";
                break;

            case MissionInfoType.BuyProp:
                str += "使用" + missionInfo.totalCount + "次道具";
                break;

            case MissionInfoType.Roller:
                str += "表演桶滚特技" + missionInfo.totalCount + "次";
                break;

            case MissionInfoType.Spiral:
                str += "表演水平螺旋特技" + missionInfo.totalCount + "次";
                break;

            case MissionInfoType.UpdateMotor:
                str += "强化升级赛车" + missionInfo.totalCount + "次";
                break;

            default:
                str += "Error";
                break;
        }


        descriptionLabel.text = str;
    }

    private void UpdateProgress() {

        // Progress shows only while Undone; Done and Received hide the slider.
        if (missionInfo.state == MissionState.Undone) {

            if (progressSlider.gameObject.activeInHierarchy == false) {
                progressSlider.gameObject.SetActive(true);
            }

            // Skips the slider and label work when neither the count nor the target changed since
            // the last frame.
            if (exeCount != missionData.exeCount || totalCount != missionInfo.totalCount) {

                exeCount = missionData.exeCount;
                totalCount = missionInfo.totalCount;

                // Float division gives the fill ratio; for example, 3 of 10 gives 0.3 and the
                // label 3/10.
                progressSlider.value = (float)missionData.exeCount / (float)missionInfo.totalCount;
                progressLabel.text = missionData.exeCount + "/" + missionInfo.totalCount;

                // Marks only the local MissionInfo Done, so UpdateButton, which runs right after,
                // shows the claim button; saved data is not touched here.
                if (missionData.exeCount >= missionInfo.totalCount) {
                    missionInfo.state = MissionState.Done;
                }
            }

        } else {

            if (progressSlider.gameObject.activeInHierarchy == true) {
                progressSlider.gameObject.SetActive(false);
            }
        }
    }

    private void UpdateButton() {

        // Undone hides the button, Done shows it enabled with the claim text, and Received shows
        // it disabled with the claimed text.
        if (missionInfo.state == MissionState.Undone) {

            if (receivedButtonGO.activeInHierarchy == true) {
                receivedButtonGO.SetActive(false);
            }

        } else {

            if (receivedButtonGO.activeInHierarchy == false) {
                receivedButtonGO.SetActive(true);
            }

            if (missionInfo.state == MissionState.Done) {

                if (receivedButton.isEnabled == false) {
                    receivedButton.isEnabled = true;
                    receivedLabel.text = "领取";
                }

            } else {

                if (receivedButton.isEnabled == true) {
                    receivedButton.isEnabled = false;
                    receivedLabel.text = "已领取";
                }
            }
        }
    }

    /// <summary>
    /// Coin and diamond rewards send the new total, current plus reward, so 300 gold plus 50 sends
    /// 350, and they log the bonus to analytics. Prop rewards go through propSelectedInfo. Any
    /// other type pays nothing but is still marked Received.
    /// </summary>
    public void ReceiveReward() {

        switch (missionInfo.reward.type) {

            case MissionRewardType.Coin:
                Interface.GoldChange(GameData.goldCount + missionInfo.reward.rewardCount, ondone => { });
                GameAnalytics.CoinBonusAnaytics(missionInfo.reward.rewardCount, CostType.Gold, Umeng.GA.BonusSource.Task);
                break;

            case MissionRewardType.Diamond:
                Interface.DiamondChange(GameData.diamondCount + missionInfo.reward.rewardCount, ondone => { });
                GameAnalytics.CoinBonusAnaytics(missionInfo.reward.rewardCount, CostType.Diamond, Umeng.GA.BonusSource.Task);
                break;

            case MissionRewardType.Performance:
                propSelectedInfo.AddPropsCount(PropType.Performance, missionInfo.reward.rewardCount, true, ondone => { });
                break;

            case MissionRewardType.Reserve:
                propSelectedInfo.AddPropsCount(PropType.Reserve, missionInfo.reward.rewardCount, true, ondone => { });
                break;

            case MissionRewardType.RevivalSprint:
                propSelectedInfo.AddPropsCount(PropType.RevivalSprint, missionInfo.reward.rewardCount, true, ondone => { });
                break;

            case MissionRewardType.Shield:
                propSelectedInfo.AddPropsCount(PropType.Shield, missionInfo.reward.rewardCount, true, ondone => { });
                break;

            case MissionRewardType.StartSprint:
                propSelectedInfo.AddPropsCount(PropType.StartSprint, missionInfo.reward.rewardCount, true, ondone => { });
                break;

            default:
                break;
        }

        // Set before the branch so the last-level path can store this Received value.
        missionInfo.state = MissionState.Received;

        // More levels remain when the current index is below the last one; for example, with three
        // rows, level 1 advances and level 2 does not.
        if (missionData.missionLevel < missionData.missinInfo.Length - 1) {

            // The next level is based on the saved level in GameData.missionDatas, not on the
            // local field.
            missionData.missionLevel = GameData.missionDatas[missionData.missionIndex].missionLevel + 1;

            // A count already at the next target makes the next level claimable straight away.
            // With totals 5 and 10, claiming level 0 with a count of 12 gives Done, and with a
            // count of 7 gives Undone.
            if (missionData.exeCount < missionData.missinInfo[missionData.missionLevel].totalCount) {
                GameData.missionDatas[missionData.missionIndex].state = MissionState.Undone;
            } else {
                GameData.missionDatas[missionData.missionIndex].state = MissionState.Done;
            }

            // The animation plays only once the Interface callback fires.
            Interface.MissionChange(missionData.missionIndex, missionData.missionLevel, missionData.exeCount,
                    GameData.missionDatas[missionData.missionIndex].state, ondone => {

                        PlayUpdateAnimation();
                    });

        } else {

            // On the last level the Received state is stored. Add_Up missions go through
            // GameData.missionDatas, a Mission key and Interface.MissionStateChange; daily ones go
            // through the slot in GameData.dailyMissionDatas and a DailyMission key.
            if (missionData.type == MissionType.Add_Up) {

                GameData.missionDatas[missionData.missionIndex].state = missionInfo.state;
                CommonUtil.SetDataInt("Mission" + missionData.missionIndex + "State", (int)missionInfo.state, true);
                Interface.MissionStateChange(missionData.missionIndex, missionInfo.state, null);

            } else {

                GameData.dailyMissionDatas[missionIndex].missionData.state = missionInfo.state;
                CommonUtil.SetDataInt("DailyMission" + missionIndex + "State", (int)missionInfo.state, true);
            }
        }

        SoundManager.instance.PlayBuySuccess();
    }

    /// <summary>
    /// Slides the panel down to local y -500 in half a second. iTween then calls EndAnimation by
    /// name, which jumps it to y 500 and slides it back to 0, so the panel leaves downward and
    /// re-enters from above.
    /// </summary>
    private void PlayUpdateAnimation() {

        iTween.MoveTo(gameObject, iTween.Hash(
            "y", -500f,
            "islocal", true,
            "time", .5f,
            "oncomplete", "EndAnimation"));
    }

    private void EndAnimation() {

        gameObject.transform.localPosition = new Vector3(0f, 500f, 0f);

        iTween.MoveTo(gameObject, iTween.Hash(
            "y", 0f,
            "islocal", true,
            "time", .5f));
    }
}
