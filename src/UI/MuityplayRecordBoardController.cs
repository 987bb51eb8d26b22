/*
 * Shows results after a multiplayer race and grants its rewards. OnEnable works in a fixed order:
 * CalculateResult totals race coins and reports mission progress, and InitShowInfo adds rank-based
 * EXP and sets the labels and level bar. Only when the network is up, ShowCountLabel animates
 * time, coins and EXP, ShowRewardInfo lists the rank rewards, and GetReward adds them and the
 * coins to the saved inventory and sends new totals through Interface.MultiRaceEnd. The EXP tween
 * calls UpdateExp, which hands off to ShowLevelUp each time the bar fills, and the three buttons
 * delegate to PlayExeMessage.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    /// <summary>
    /// 多人竞技完成后结算管理器类
    /// </summary>
    public class MuityplayRecordBoardController : MonoBehaviour
    {

        public UISprite PlayerRank;
        public UISprite Picture;
        public UILabel labFinishTime;
        public UILabel labCoinCount;
        public UILabel LeftLevel;
        public UILabel RightLevel;
        public UILabel labExp;
        public GameObject LevelUp;
        public UISlider LevelSlider;

        public GameObject Grid;
        public UIScrollBar barReward;
        public GameObject NoReward;

        /// <summary>
        /// Bar position the EXP tween heads for; it goes above 1 when the gain crosses into the
        /// next level, e.g. 1.75.
        /// </summary>
        private float sliderEndValue;

        GameObject gridItem;

        /// <summary>
        /// Race coins from CalculateResult, counted up by ShowCountLabel and banked by GetReward.
        /// </summary>
        int earnedCoins;

        /// <summary>
        /// Maps each reward sign to the new total sent to the server; GetReward also writes the
        /// keys g for gold and e for EXP.
        /// </summary>
        private Dictionary<string, int> RewardDataForServer = new Dictionary<string, int>();

        /// <summary>
        /// Level shown on the left of the bar; it starts from the pre-race EXP and rises once per
        /// ShowLevelUp.
        /// </summary>
        int shownLevel;
        float oldExp;

        List<MultiRewardData> rewardList;

        static System.Action<bool> ls;

        /// <summary>
        /// 界面加载时显示内容
        /// </summary>
        void OnEnable()
        {
            SoundManager.instance.StopGameBackGroundMusic();
            // Must run before InitShowInfo and ShowCountLabel so that earnedCoins is filled in.
            CalculateResult();
            // iTween.Stop with no arguments halts all running tweens, so counters from an earlier
            // showing cannot keep writing these labels.
            InitAnimation();
            InitShowInfo();
            // Offline, InitShowInfo has already added and saved the EXP, but coins and item
            // rewards are neither animated nor granted.
            if (!Interface.isNetworkConnected())
            {
                DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            }
            else
            {
                ShowCountLabel();
                ShowRewardInfo();
                GetReward();
            }
        }

        void OnDisable()
        {
            // ShowRewardInfo rebuilds the reward items on every showing, so they are destroyed
            // here to keep them from stacking.
            foreach (Transform child in Grid.transform)
            {
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// 初始化界面显示信息
        /// </summary>
        void InitShowInfo()
        {
            labFinishTime.text = CommonUtil.GetFormatTime(0);
            labCoinCount.text = "0";
            Picture.spriteName = UIInfo.GetHeadIconName(UserAllInfo.allInfo.iconID);
            // Index 0 of MuityplayerInfos is the local player, as filled by the matching screen.
            PlayerRank.spriteName = UIInfo.GetRankSpriteName(GameData.MuityplayerInfos[0].Rank);

            oldExp = UserAllInfo.allInfo.exe;
            shownLevel = UIInfo.GetUserLevelByExe(oldExp);
            // EXP is granted here, before the network check, and saved under Player_Level;
            // shownLevel comes from the old value so the bar can animate up from it.
            UserAllInfo.allInfo.exe = oldExp + UIInfo.GetExpByRank(GameData.MuityplayerInfos[0].Rank);
            labExp.text = "EXP + " + (UserAllInfo.allInfo.exe - oldExp);

            LevelUp.SetActive(false);
            CommonUtil.SetDataFloat("Player_Level", UserAllInfo.allInfo.exe);
            // Sets the bar to the fraction of the current level already earned. If
            // GetMinExpByLevel gives 100 and GetGapExpByLevel gives 200, old EXP 150 starts the
            // bar at 0.25. A gain of 300 makes sliderEndValue (450 - 100) / 200 = 1.75, which
            // later triggers ShowLevelUp.
            LevelSlider.value = (oldExp - UIInfo.GetMinExpByLevel(shownLevel)) / UIInfo.GetGapExpByLevel(shownLevel, shownLevel + 1);
            LeftLevel.text = "Lv." + shownLevel;
            RightLevel.text = "Lv." + (shownLevel + 1);
            sliderEndValue = (UserAllInfo.allInfo.exe - UIInfo.GetMinExpByLevel(shownLevel)) / UIInfo.GetGapExpByLevel(shownLevel, shownLevel + 1);
        }

        void InitAnimation()
        {
            iTween.Stop();
        }

        void ShowLevelUp()
        {
            SoundManager.instance.PlayExpUp();

            // Advances one level and measures the rest of the gain against it. Continuing the
            // example with a new minimum of 300 and a gap of 250, (450 - 300) / 250 = 0.6 and the
            // bar stops there; a result of 1 or more levels up again.
            shownLevel++;
            LeftLevel.text = "Lv." + shownLevel;
            RightLevel.text = "Lv." + (shownLevel + 1);
            LevelSlider.value = 0;
            sliderEndValue = (UserAllInfo.allInfo.exe - UIInfo.GetMinExpByLevel(shownLevel)) / UIInfo.GetGapExpByLevel(shownLevel, shownLevel + 1);
            LevelUp.SetActive(true);

            // Stops the tween that just reached 1 before a new one runs from 0, keeping a single
            // ExpValueTo tween alive.
            iTween.StopByName("ExpValueTo");
            iTween.ValueTo(gameObject, iTween.Hash("name", "ExpValueTo","from", 0f, "to", sliderEndValue, "onupdate", "UpdateExp", "ignoretimescale", true));
        }

        /// <summary>
        /// 计算计分板显示信息
        /// </summary>
        void CalculateResult()
        {
            // Adds the rank bonus, coins picked up, 7 per roller, 8 per spiral, 5 per knock and 25
            // for a damage-free race, then the coin prop bonus. E.g. second place 80 + 12 coins +
            // 2 rollers 14 + 1 spiral 8 + 3 knocks 15 + 25 = 154, and a 20 percent prop gives
            // (int)(154 * 1.2) = 184.
            earnedCoins = 0;
            RecordRank();
            earnedCoins += GameData.selectedLevel.GetCoinCount;
            MissionDataCollector.CollectCoinGet(GameData.selectedLevel.GetCoinCount);
            earnedCoins += GameData.selectedLevel.RollerCount * 7;
            MissionDataCollector.CollectRoller(GameData.selectedLevel.RollerCount);
            earnedCoins += GameData.selectedLevel.SpiralCount * 8;
            MissionDataCollector.CollectSpiral(GameData.selectedLevel.SpiralCount);
            earnedCoins += GameData.selectedLevel.KnockedCount * 5;
            MissionDataCollector.CollectKnocked(GameData.selectedLevel.KnockedCount);
            earnedCoins += GameData.selectedLevel.DamageCount <= 0 ? 25 : 0;
            if (GameData.selectedProp.isCoin)
            {
                earnedCoins = (int)(earnedCoins * (1f + GameData.selectedProp.coinValue / 100f));
            }

            // Analytics receives the total after the prop bonus.
            GameAnalytics.CoinBonusAnaytics(earnedCoins, CostType.Gold, Umeng.GA.BonusSource.Level);
            // Runs after every Collect call above, so mission progress includes this race.
            AllMissionsController.instance.UpdateAllMissions();
        }

        /// <summary>
        /// 更新该局排名奖励
        /// </summary>
        void RecordRank()
        {
            // Only ranks 1 to 3 add coins; any other rank falls through with no bonus.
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

            // playerRank mirrors OverRank, and only a win counts toward the daily pass-level
            // mission.
            GameData.selectedLevel.playerRank = GameData.selectedLevel.OverRank;
            if (GameData.selectedLevel.playerRank == 1)
            {
                MissionDataCollector.CollectDailyPassLevel(1);
            }
        }

        /// <summary>
        /// 显示计数动画lab
        /// </summary>
        public void ShowCountLabel()
        {
            // Time and coins count up from 0, the coins after 0.3 seconds; the EXP tween is named
            // ExpValueTo so ShowLevelUp can stop it by name.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", GameData.MuityplayerInfos[0].Time, "onupdate", "UpdateTime", "ignoretimescale", true));
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", earnedCoins, "onupdate", "UpdateCoinCount", "delay", 0.3f, "ignoretimescale", true));
            iTween.ValueTo(gameObject, iTween.Hash("name", "ExpValueTo","from", LevelSlider.value, "to", sliderEndValue, "onupdate", "UpdateExp", "delay", 0.3f, "ignoretimescale", true));
        }

        /// <summary>
        /// 更新完成时间
        /// </summary>
        /// <param name="time">Time.</param>
        public void UpdateTime(float time)
        {
            labFinishTime.text = CommonUtil.GetFormatTime(time);
        }

        /// <summary>
        /// 更新获得金币数量
        /// </summary>
        /// <param name="count">Count.</param>
        public void UpdateCoinCount(int count)
        {
            // Appending string.Empty turns the tweened int into label text.
            labCoinCount.text = count + string.Empty;
        }

        public void UpdateExp(float value)
        {
            LevelSlider.value = value;
            // A full bar hands off to ShowLevelUp, which resets the bar to 0 and starts a new
            // tween.
            if (LevelSlider.value >= 1)
            {
               ShowLevelUp();
            }
        }

        /// <summary>
        /// 显示奖励物品信息
        /// </summary>
        void ShowRewardInfo()
        {
            // Rewards depend on mode and the local player's rank; a null or empty list shows
            // NoReward instead.
            rewardList = MuiltyplayerController.instance.GetRewardList(GameData.selectedLevel.levelType, GameData.MuityplayerInfos[0].Rank);
            if (rewardList != null && rewardList.Count > 0)
            {
                foreach (MultiRewardData reward in rewardList)
                {
                    // Each reward loads the MultiplayRewardItem prefab from Resources and adds it
                    // as a child of Grid.
                    gridItem = NGUITools.AddChild(Grid, (GameObject)Resources.Load("MultiplayRewardItem"));
                    gridItem.GetComponent<MultiplayRewardItem>().Name.text = reward.name;
                    gridItem.GetComponent<MultiplayRewardItem>().Icon.spriteName = reward.icon;
                    gridItem.GetComponent<MultiplayRewardItem>().Count.text = "x" + reward.count;
                }
                NoReward.SetActive(false);
                Grid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();
                // Resets the scroll bar to its start after the grid is sorted.
                barReward.value = 0;
            }
            else
            {
                NoReward.SetActive(true);
            }
        }
        
        /// <summary>
        /// 获得比赛奖励
        /// </summary>
        void GetReward()
        {
            // Cleared on each call so only this race's totals are sent.
            RewardDataForServer.Clear();
            if (rewardList != null && rewardList.Count > 0)
            {
                foreach (MultiRewardData reward in rewardList)
                {
                    switch (reward.type)
                    {
                        case MultiRewardType.Gold:
                            // The chained assignment raises GameData's count and copies the result
                            // into UserAllInfo before saving. The dictionary gets the new total,
                            // not the reward amount, so two rewards with the same sign leave the
                            // later total.
                            UserAllInfo.allInfo.gold = GameData.goldCount += reward.count;
                            CommonUtil.SetDataInt("GoldCount", UserAllInfo.allInfo.gold, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.goldCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.goldCount;
                            }
                            break;
                        case MultiRewardType.Diamond:
                            UserAllInfo.allInfo.diamond = GameData.diamondCount += reward.count;
                            CommonUtil.SetDataInt("DiamondCount", UserAllInfo.allInfo.diamond, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.diamondCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.diamondCount;
                            }
                            break;
                        case MultiRewardType.Weapon_Cactus:
                            // Weapon and prop cases follow the gold pattern, each on the stock
                            // slot indexed by its enum value.
                            UserAllInfo.allInfo.weaponDatas[(int)WeaponType.Cactus].weaponCount = GameData.weaponDatas[(int)WeaponType.Cactus].weaponCount += reward.count;
                            CommonUtil.SetDataInt("Weapon" + (int)WeaponType.Cactus + "Count", GameData.weaponDatas[(int)WeaponType.Cactus].weaponCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.weaponDatas[(int)WeaponType.Cactus].weaponCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.weaponDatas[(int)WeaponType.Cactus].weaponCount;
                            }
                            break;
                        case MultiRewardType.Weapon_Chain:
                            UserAllInfo.allInfo.weaponDatas[(int)WeaponType.Chain].weaponCount = GameData.weaponDatas[(int)WeaponType.Chain].weaponCount += reward.count;
                            CommonUtil.SetDataInt("Weapon" + (int)WeaponType.Chain + "Count", GameData.weaponDatas[(int)WeaponType.Chain].weaponCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.weaponDatas[(int)WeaponType.Chain].weaponCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.weaponDatas[(int)WeaponType.Chain].weaponCount;
                            }
                            break;
                        case MultiRewardType.Weapon_Bat:
                            UserAllInfo.allInfo.weaponDatas[(int)WeaponType.Bat].weaponCount = GameData.weaponDatas[(int)WeaponType.Bat].weaponCount += reward.count;
                            CommonUtil.SetDataInt("Weapon" + (int)WeaponType.Bat + "Count", GameData.weaponDatas[(int)WeaponType.Bat].weaponCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.weaponDatas[(int)WeaponType.Bat].weaponCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.weaponDatas[(int)WeaponType.Bat].weaponCount;
                            }
                            break;
                        case MultiRewardType.Prop_Missile:
                            UserAllInfo.allInfo.propDatas[(int)PropType.Missile].propCount = GameData.propDatas[(int)PropType.Missile].propCount += reward.count;
                            CommonUtil.SetDataInt("Prop" + (int)PropType.Missile + "Count", GameData.propDatas[(int)PropType.Missile].propCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.propDatas[(int)PropType.Missile].propCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.propDatas[(int)PropType.Missile].propCount;
                            }
                            break;
                        case MultiRewardType.Prop_StartSprint:
                            UserAllInfo.allInfo.propDatas[(int)PropType.StartSprint].propCount = GameData.propDatas[(int)PropType.StartSprint].propCount += reward.count;
                            CommonUtil.SetDataInt("Prop" + (int)PropType.StartSprint + "Count", GameData.propDatas[(int)PropType.StartSprint].propCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.propDatas[(int)PropType.StartSprint].propCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.propDatas[(int)PropType.StartSprint].propCount;
                            }
                            break;
                        // This reward type adds to the PropType.Reserve stock.
                        case MultiRewardType.Prop_Reserve_Double:
                            UserAllInfo.allInfo.propDatas[(int)PropType.Reserve].propCount = GameData.propDatas[(int)PropType.Reserve].propCount += reward.count;
                            CommonUtil.SetDataInt("Prop" + (int)PropType.Reserve + "Count", GameData.propDatas[(int)PropType.Reserve].propCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.propDatas[(int)PropType.Reserve].propCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.propDatas[(int)PropType.Reserve].propCount;
                            }
                            break;
                        case MultiRewardType.Prop_Shield:
                            UserAllInfo.allInfo.propDatas[(int)PropType.Shield].propCount = GameData.propDatas[(int)PropType.Shield].propCount += reward.count;
                            CommonUtil.SetDataInt("Prop" + (int)PropType.Shield + "Count", GameData.propDatas[(int)PropType.Shield].propCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.propDatas[(int)PropType.Shield].propCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.propDatas[(int)PropType.Shield].propCount;
                            }
                            break;
                        case MultiRewardType.Prop_RevivalSprint:
                            UserAllInfo.allInfo.propDatas[(int)PropType.RevivalSprint].propCount = GameData.propDatas[(int)PropType.RevivalSprint].propCount += reward.count;
                            CommonUtil.SetDataInt("Prop" + (int)PropType.RevivalSprint + "Count", GameData.propDatas[(int)PropType.RevivalSprint].propCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.propDatas[(int)PropType.RevivalSprint].propCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.propDatas[(int)PropType.RevivalSprint].propCount;
                            }
                            break;
                        case MultiRewardType.Prop_Performance:
                            UserAllInfo.allInfo.propDatas[(int)PropType.Performance].propCount = GameData.propDatas[(int)PropType.Performance].propCount += reward.count;
                            CommonUtil.SetDataInt("Prop" + (int)PropType.Performance + "Count", GameData.propDatas[(int)PropType.Performance].propCount, true);
                            if (!RewardDataForServer.ContainsKey(reward.sign))
                            {
                                RewardDataForServer.Add(reward.sign, GameData.propDatas[(int)PropType.Performance].propCount);
                            }
                            else
                            {
                                RewardDataForServer[reward.sign] = GameData.propDatas[(int)PropType.Performance].propCount;
                            }
                            break;
                    }
                }
            }
            // Race coins are added after any gold reward, so g carries the final balance and
            // replaces any reward total stored under the same key.
            UserAllInfo.allInfo.gold = GameData.goldCount += earnedCoins;
            CommonUtil.SetDataInt("GoldCount", UserAllInfo.allInfo.gold, true);
            if (!RewardDataForServer.ContainsKey("g"))
            {
                RewardDataForServer.Add("g", GameData.goldCount);
            }
            else
            {
                RewardDataForServer["g"] = GameData.goldCount;
            }
            if (!RewardDataForServer.ContainsKey("e"))
            {
                // EXP is sent as an int, dropping any fraction.
                RewardDataForServer.Add("e", (int)UserAllInfo.allInfo.exe);
            }
            else
            {
                RewardDataForServer["e"] = (int)UserAllInfo.allInfo.exe;
            }
            // Local stocks are saved before this call, so a failed request shows the timeout
            // dialog without undoing them; success plays the win sound and passes null to
            // MissionCountChange.
            Interface.MultiRaceEnd(RewardDataForServer, true, (isSuccess) => {
				if(isSuccess)
				{
                    SoundManager.instance.PlayGameWin();
                    Interface.MissionCountChange(null);
				}
				else
				{
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
				}
			});
        }

        /// <summary>
        /// 点击返回主界面
        /// </summary>
        public void QuitMuityplay()
        {
            // Each button hands off to PlayExeMessage: BackMain here, RestartGame for ChangeMotor
            // and NextLevel for StartNext.
            PlayExeMessage.instance.BackMain();
        }

        /// <summary>
        /// 点击更换摩托车
        /// </summary>
        public void ChangeMotor()
        {
            PlayExeMessage.instance.RestartGame();
        }

        public void StartNext()
        {
            PlayExeMessage.instance.NextLevel();
        }
    }

}
