/*
 * All the work runs in OnEnable, each time the screen is shown. It reads the finished race from
 * GameData.selectedLevel and its saved record, then works out the coins, the merged task flags,
 * the best rank and the best time. It sends them in one Interface.CheckpointEnd call before it
 * refreshes the missions and fills the labels. IsDone checks one star task against the race
 * counters. StartLoadController.LoadRace zeroes those counters at the start of each race.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The result screen of a single-player race (OVER): what the race earned by the rules of the other result
    /// screens (EndCompInfo): coins for the rank (first three), the coins picked up, the stunts and knock-downs, a
    /// race without damage, the coin prop; the level's star tasks done; the best rank and, when passed (first
    /// three), the best time. It saves them (CheckpointEnd) and counts the race for the missions.
    /// </summary>
    public class EndLevelInfo : MonoBehaviour
    {
        public UISprite sprRank;
        public UILabel timeLabel;
        public UILabel coinCountLabel;
        public UILabel starCountLabel;

        public int earnedCoins;

        void OnEnable()
        {
            LevelData level = GameData.selectedLevel;
            LevelSaveData saved = GameData.seasonDatas[level.seasonIndex].levelDatas[level.levelIndex];
            // A rank of 0, the value LoadRace sets, counts as not passed.
            bool passed = level.OverRank >= 1 && level.OverRank <= 3;
            level.playerRank = level.OverRank;

            // Example: rank 2, 10 coins, 1 roller, 2 spirals, no knock-downs and no damage give 80
            // + 10 + 7 + 16 + 0 + 25 = 138.
            earnedCoins = level.OverRank == 1 ? 100 : level.OverRank == 2 ? 80 : level.OverRank == 3 ? 60 : 0;
            earnedCoins += level.GetCoinCount + level.RollerCount * 7 + level.SpiralCount * 8 + level.KnockedCount * 5;
            earnedCoins += level.DamageCount <= 0 ? 25 : 0;
            if (GameData.selectedProp.isCoin)
            {
                // With a coinValue of 20, 138 × 1.2 = 165.6, and the int cast truncates it to 165.
                earnedCoins = (int)(earnedCoins * (1 + GameData.selectedProp.coinValue / 100f));
            }
            MissionDataCollector.CollectCoinGet(level.GetCoinCount);
            MissionDataCollector.CollectRoller(level.RollerCount);
            MissionDataCollector.CollectSpiral(level.SpiralCount);
            MissionDataCollector.CollectKnocked(level.KnockedCount);
            // Only first place counts toward the pass-level missions, even though passed covers
            // ranks 1 to 3.
            if (level.OverRank == 1)
            {
                MissionDataCollector.CollectPassLevel(1);
                MissionDataCollector.CollectDailyPassLevel(1);
            }

            bool[] tasksDone = new bool[2];
            for (int i = 0; i < tasksDone.Length; i++)
            {
                // Only the first two tasks are checked. A task that is already finished stays
                // finished, and a new task can only be finished by a passed race.
                tasksDone[i] = saved.tasks[i].isFinished || (passed && IsDone(level.tasks[i], level));
            }
            // A saved rank of 0 means no rank yet. Otherwise the lower, better rank is kept, so
            // saved 2 and new 3 keep 2.
            int rank = saved.playerRank == 0 ? level.OverRank : Mathf.Min(saved.playerRank, level.OverRank);
            // The record changes only on a passed race that is faster than the saved time, or when
            // no time is saved yet (0).
            float record = passed && (saved.recordTime == 0 || level.OverTime < saved.recordTime) ? level.OverTime : saved.recordTime;
            // The gold sent is the player's current total plus this race's coins.
            Interface.CheckpointEnd(level.seasonIndex, level.levelIndex, GameData.goldCount + earnedCoins, GameData.diamondCount, rank, record,
                GameData.selectedMotor.motorIndex, GameData.selectedWeapon.weaponIndex, tasksDone[0], tasksDone[1]);
            GameAnalytics.LevelAnalytics(level.seasonIndex, level.levelIndex, passed, !passed);
            Interface.MissionCountChange(null);
            AllMissionsController.instance.UpdateAllMissions();

            sprRank.spriteName = UIInfo.GetRankSpriteName(level.OverRank);
            timeLabel.text = CommonUtil.GetFormatTime(level.OverTime);
            coinCountLabel.text = earnedCoins.ToString();
            starCountLabel.text = saved.starCount.ToString();
        }

        static bool IsDone(LevelTask task, LevelData level)
        {
            switch (task.type)
            {
                case TaskType.GetCoin: return level.GetCoinCount >= task.exeCount;
                case TaskType.Knocked: return level.KnockedCount >= task.exeCount;
                case TaskType.Roller: return level.RollerCount >= task.exeCount;
                case TaskType.Spiral: return level.SpiralCount >= task.exeCount;
                case TaskType.NoDamage: return level.DamageCount <= 0;
                case TaskType.LimitTime: return level.OverTime <= task.exeCount;
                case TaskType.UseMotor: return GameData.selectedMotor.motorIndex == task.exeCount;
                case TaskType.UseWeapon: return GameData.selectedWeapon.weaponIndex == task.exeCount;
            }
            // Task types not listed above never count as done.
            return false;
        }
    }
}
