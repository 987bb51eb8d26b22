/*
 * Static lookup and formatting helpers for the UI. They map enums, numeric ids and string ids to
 * sprite names and display text, convert between experience and player level, and turn Unix
 * timestamps into local DateTime values. They also format remaining time, validate input strings,
 * and choose which promotional dialog to open. Almost every method is a pure mapping with a
 * fallback branch; IsAllPromoMotorUnLock and ShowNoticeInfo read GameData, and ShowNoticeInfo
 * opens dialogs through DialogRootController.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

namespace UI
{
    public class UIInfo


    {
        private static Dictionary<string, int> motorNumberMap;

        private static Dictionary<string, int> motorIconNumberMap;

        private static Dictionary<string, int> difficultyMap;

        /// <summary>
        /// Appends a letter for the grade: 0 to 5 give D, C, B, A, S and R, so grade 3 yields
        /// Icon_Motor_Grade_A. Any other value, including a negative one, falls back to D like
        /// grade 0.
        /// </summary>
        public static void SetMotorGradeIcon(UISprite spr, int grade)
        {
            string str = "Icon_Motor_Grade_";
            switch (grade)
            {
                case 0:
                    str += "D";
                    break;
                case 1:
                    str += "C";
                    break;
                case 2:
                    str += "B";
                    break;
                case 3:
                    str += "A";
                    break;
                case 4:
                    str += "S";
                    break;
                case 5:
                    str += "R";
                    break;
                default:
                    str += "D";
                    break;
            }
            spr.spriteName = str;
        }

        //根据关卡类型描述游戏目标
        public static string GetLevelGoalDesc(LevelType type) 
        {
            // Starts empty so that any LevelType without a case here returns an empty string.
            string str = string.Empty;
            switch (type)
            {
                case LevelType.Classic:
                    str = "以最快速度甩开对手到达终点！";
                    break;
                case LevelType.Fence:
                    str = "以最短的时间躲避赛道上的所有障碍到达终点！";
                    break;
                case LevelType.Knockout:
                    str = "倒计时结束前击败所有对手获得第一名！";
                    break;
                case LevelType.Guide:
                    str = "欢迎来到暴力摩托的世界！";
                    break;
                case LevelType.Competition:
                    str = "排名越高奖励越丰厚！";
                    break;
                case LevelType.MultiplayerClassic:
                    str = "以最好的排名获取属于你的奖励！";
                    break;
                case LevelType.MultiplayerKnockout:
                    str = "干掉所有的对手赢取最终的奖励！";
                    break;
            }
            return str;
        }

        //根据关卡类型获取关卡名称
        public static string GetLevelTypeName(LevelType type) 
        {
            // Covers the same seven LevelType cases as GetLevelGoalDesc, giving the short mode
            // name instead of the goal; unlisted types again return an empty string.
            string str = string.Empty;
            switch (type)
            {
                case LevelType.Classic:
                    str = "经典竞速";
                    break;
                case LevelType.Fence:
                    str = "障碍模式";
                    break;
                case LevelType.Knockout:
                    str = "生存模式";
                    break;
                case LevelType.Guide:
                    str = "新手教程";
                    break;
                case LevelType.Competition:
                    str = "赛事模式";
                    break;
                case LevelType.MultiplayerClassic:
                    str = "多人竞速";
                    break;
                case LevelType.MultiplayerKnockout:
                    str = "多人淘汰";
                    break;
            }
            return str;
        }

        //根据地图Id获取地图图片的名称
        public static string GetLevelMapSpriteByMapId(int Id)
        {
            // Ids 0 to 17 each map to one map sprite. The numbering is not grouped by theme (12 is
            // Snow_3, 13 is Dust_3), so look entries up by id, not by name. Unknown ids, including
            // negatives, reuse Bridge_1, the same sprite as id 0.
            string str = "Icon_Map_";
            switch (Id)
            {
                case 0:
                    str += "Bridge_1";
                    break;
                case 1:
                    str += "Bridge_2";
                    break;
                case 2:
                    str += "Bridge_3";
                    break;
                case 3:
                    str += "City_1";
                    break;
                case 4:
                    str += "City_2";
                    break;
                case 5:
                    str += "City_3";
                    break;
                case 6:
                    str += "Snow_1";
                    break;
                case 7:
                    str += "Snow_2";
                    break;
                case 8:
                    str += "Dust_1";
                    break;
                case 9:
                    str += "Dust_2";
                    break;
                case 10:
                    str += "Mountain_1";
                    break;
                case 11:
                    str += "Mountain_2";
                    break;
                case 12:
                    str += "Snow_3";
                    break;
                case 13:
                    str += "Dust_3";
                    break;
                case 14:
                    str += "Mountain_3";
                    break;
                case 15:
                    str += "Space_1";
                    break;
                case 16:
                    str += "Space_2";
                    break;
                case 17:
                    str += "Space_3";
                    break;
                default:
                    str += "Bridge_1";
                    break;
            }
            return str;
        }      

        //根据任务获取任务描述
        public static string GetTaskInfo(LevelTask task)
        {
            // Each description uses NGUI color markup: [A3A3A3]...[-] tints the label grey and
            // [00FF00]...[-] tints the value green. exeCount means a count for Spiral, Roller,
            // Knocked and GetCoin, a motor real index for UseMotor, a time for LimitTime and a
            // weapon array index for UseWeapon. NoDamage ignores it, and unlisted types give an
            // empty string.
            string description = string.Empty;
            switch (task.type)
            {
                case TaskType.NoDamage:
                    description = "[A3A3A3]无损坏[-]";
                    break;
                case TaskType.Spiral:
                    description = "[A3A3A3]水平螺旋x[-][00FF00]" + task.exeCount + "[-]";
                    break;
                case TaskType.Roller:
                    description = "[A3A3A3]桶滚x[-][00FF00]" + task.exeCount + "[-]";
                    break;
                case TaskType.Knocked:
                    description = "[A3A3A3]击倒对手x[-][00FF00]" + task.exeCount + "[-]";
                    break;
                case TaskType.GetCoin:
                    description = "[A3A3A3]获得金币x[-][00FF00]" + task.exeCount + "[-]";
                    break;
                case TaskType.UseMotor:
                    // Reads motorName straight from the lookup result, so
                    // MotorShowController.instance must exist and know a motor for this index.
                    description = "[A3A3A3]使用赛车[-][00FF00]<" + MotorShowController.instance.GetMotorDataByRealIndex(task.exeCount).motorName + ">[-]";
                    break;
                case TaskType.LimitTime:
                    // The limit is formatted with CommonUtil.GetFormatTime, the same formatter the
                    // result screen uses for race time.
                    description = "[A3A3A3]限时完成[-][00FF00]" + CommonUtil.GetFormatTime(task.exeCount) + "[-]";
                    break;
                case TaskType.UseWeapon:
                    // Indexes the weapons array directly, so exeCount must be a valid index into
                    // WeaponSelectController.instance.weapons.
                    description = "[A3A3A3]使用武器[-][00FF00]<" + WeaponSelectController.instance.weapons[task.exeCount].weaponName + ">[-]";
                    break;
            }
            return description;
        }

        //根据道具获取道具描述
        public static string GetPropDescription(PropInfo info)
        {
            // Only StartSprint, RevivalSprint and Performance embed info.value: as seconds for the
            // two sprints and as a percentage for Performance. A type without a case returns a
            // fixed error text, not an empty string.
            string prop_desc = string.Empty;
            switch (info.type)
            {
                case PropType.Roll:
                    prop_desc = "随机道具，可获得强力效果";
                    break;
                case PropType.StartSprint:
                    prop_desc = "开局冲刺" + info.value + "秒";
                    break;
                case PropType.Reserve:
                    prop_desc = "单局氮气储量翻倍";
                    break;
                case PropType.Shield:
                    prop_desc = "抵御一次伤害";
                    break;
                case PropType.RevivalSprint:
                    prop_desc = "重置后加速" + info.value + "秒";
                    break;
                case PropType.Performance:
                    prop_desc = "单局提升赛车所有属性" + info.value + "%";
                    break;
                case PropType.Missile:
                    prop_desc = "导弹道具：瞬间击倒对手";
                    break;
                default:
                    prop_desc = "错误";
                    break;
            }
            return prop_desc;
        }

        /// <summary>
        /// Inverse of GetMinExpByLevel: solving 15·L·(L+1)/2 = exp for L gives sqrt(2·exp/15 +
        /// 0.25) − 0.5, and the int cast truncates to the highest level already reached. Example:
        /// exp 45 gives sqrt(6.25) − 0.5 = 2, so level 2; exp 44 gives about 1.97, so level 1; exp
        /// 0 gives level 0.
        /// </summary>
        public static int GetUserLevelByExe(float exp)
        {
            return (int)(Mathf.Sqrt(2f * (exp / 15f) + 0.25f) - 0.5f);
        }

        //根据level获取exp
        public static float GetMinExpByLevel(int level)
        {
            // Total experience needed to reach a level, 15 times the triangular number of the
            // level: level 1 needs 15, level 2 needs 45 and level 3 needs 90. Reaching level L
            // costs 15·L more than level L − 1.
            return 15f * level * (level + 1) / 2;
        }

        public static float GetGapExpByLevel(int before, int after)
        {
            // Experience between two levels, e.g. from 2 to 4 it is 150 − 45 = 105; the result is
            // negative when after is below before.
            return UIInfo.GetMinExpByLevel(after) - UIInfo.GetMinExpByLevel(before);
        }

        //根据赛事排名获取奖励经验
        public static float GetExpByRank(int rank)
        {
            // Linear reward: first place earns 8 experience and eighth place earns 1; rank 9 gives
            // 0 and larger ranks give negative values.
            return 9 - rank;
        }

        /// <summary>
        /// Ids arrive as strings, so "0" and "00" differ. Ids 0 and 1 are currencies, 2 to 7 props,
        /// 8 to 10 weapons and 11 to 20 motor rentals. Any other string, including null, falls back
        /// to the gold name, the same as "0".
        /// </summary>
        public static string GetAwardTypeById(string id) //根据每日的奖励Id  获得该赛季的奖励
        {
            string awardName = string.Empty;
            switch (id)
            {
                case "0":
                    awardName = "金币";    
                    break;
                case "1":
                    awardName = "钻石";   
                    break;
                case "2":
                    awardName = "导弹道具";
                    break;
                case "3":
                    awardName = "开局冲刺";
                    break;
                case "4":
                    awardName = "氮气翻倍";
                    break;
                case "5":
                    awardName = "抵御伤害";
                    break;
                case "6":
                    awardName = "重置加速";
                    break;
                case "7":
                    awardName = "提升属性";
                    break;
                case "8":
                    awardName = "仙人掌";
                    break;
                case "9":
                    awardName = "链条";
                    break;
                case "10":
                    awardName = "棒球棍";
                    break;
                case "11":
                    awardName = "租用力帆火刃";
                    break;
                case "12":
                    awardName = "租用川崎ER";
                    break;
                case "13":
                    awardName = "租用铃木隼";
                    break;
                case "14":
                    awardName = "租用雅马哈";
                    break;
                case "15":
                    awardName = "租用本田瑞影";
                    break;
                case "16":
                    awardName = "租用哈雷火龙";
                    break;
                case "17":
                    awardName = "租用宝马幻影";
                    break;
                case "18":
                    awardName = "租用道奇战斧";
                    break;
                case "19":
                    awardName = "租用法拉利V4";
                    break;
                case "20":
                    awardName = "租用创战纪";
                    break;
                default:     //金币
                    awardName = "金币";
                    break;
            }
            return awardName;
        }

        /// <summary>
        /// Uses the same string ids as GetAwardTypeById, so a name and an icon can come from one
        /// id. All ten motor rentals, 11 to 20, share one motor icon. Unknown ids differ between
        /// the two methods: the name falls back to gold, but the icon falls back to Icon_Top_Spree.
        /// </summary>
        public static string GetAwardIconById(string id)//根据每日的奖励Id  获得该赛季的奖励
        {
            string awardIcon = string.Empty;
            switch (id)
            {
                case "0":    // Icon_UI_Gold  金币
                    awardIcon = "Icon_UI_Gold";
                    break;
                case "1":   // Icon_UI_Gem 钻石 
                    awardIcon = "Icon_UI_Gem";
                    break;
                case "2":  // Icon_Prop_Missile  导弹道具
                    awardIcon = "Icon_Prop_Missile";
                    break;
                case "3":   //开局冲刺
                    awardIcon = "Icon_Prop_StartSprint";
                    break;
                case "4":   //Icon_Prop_Reserve_Doubled  氮气翻倍
                    awardIcon = "Icon_Prop_Reserve_Doubled";
                    break;
                case "5":    //Icon_Prop_Shield    抵御伤害
                    awardIcon = "Icon_Prop_Shield";
                    break;
                case "6":   //Icon_Prop_RevivalSprint  重置加速
                    awardIcon = "Icon_Prop_RevivalSprint";
                    break;
                case "7":  //Icon_Prop_Performance   提升属性
                    awardIcon = "Icon_Prop_Performance";
                    break;
                case "8":   //仙人掌
                    awardIcon = "Icon_Weapon_Cactus_Small";
                    break;
                case "9":  //链条
                    awardIcon = "Icon_Weapon_Chain_Small";
                    break;
                case "10":   //棒球棍
                    awardIcon = "Icon_Weapon_Bat_Small";
                    break;
                case "11":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "12":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "13":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "14":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "15":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "16":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "17":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "18":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "19":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                case "20":
                    awardIcon = "Button_Reset_Motor_Icon";
                    break;
                default:
                    awardIcon = "Icon_Top_Spree";
                    break;
            }
            return awardIcon;
        }

        /// <summary>
        /// Currency icons here use the Icon_UI_More_ variants, while the daily award icons use
        /// Icon_UI_Gold and Icon_UI_Gem; prop and weapon icons are the same as in GetAwardIconById.
        /// Unlisted lottery types fall back to the coin icon.
        /// </summary>
        public static string GetPropWeaponSpriteNameByLotteryType(LotteryAwardType type)
        {
            string str;
            switch (type)
            {
                case LotteryAwardType.Coin:
                    str = "Icon_UI_More_Gold";
                    break;
                case LotteryAwardType.Diamond:
                    str = "Icon_UI_More_Gem";
                    break;
                case LotteryAwardType.Weapon_Cactus:
                    str = "Icon_Weapon_Cactus_Small";
                    break;
                case LotteryAwardType.Weapon_Chain:
                    str = "Icon_Weapon_Chain_Small";
                    break;
                case LotteryAwardType.Weapon_Bat:
                    str = "Icon_Weapon_Bat_Small";
                    break;
                case LotteryAwardType.Missile:
                    str = "Icon_Prop_Missile";
                    break;
                case LotteryAwardType.Reserve_Doubled:
                    str = "Icon_Prop_Reserve_Doubled";
                    break;
                case LotteryAwardType.RevivalSprint:
                    str = "Icon_Prop_RevivalSprint";
                    break;
                case LotteryAwardType.Shield:
                    str = "Icon_Prop_Shield";
                    break;
                case LotteryAwardType.StartSprint:
                    str = "Icon_Prop_StartSprint";
                    break;
                case LotteryAwardType.Performance:
                    str = "Icon_Prop_Performance";
                    break;
                default:
                    str = "Icon_UI_More_Gold";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Matches GetPropWeaponSpriteNameByLotteryType case for case, and both fall back to coin,
        /// so an unknown type shows a coin icon with a matching coin label.
        /// </summary>
        public static string GetPropWeaponLabelByLotteryType(LotteryAwardType type)
        {
            string str;
            switch (type)
            {
                case LotteryAwardType.Coin:
                    str = "金币";
                    break;
                case LotteryAwardType.Diamond:
                    str = "钻石";
                    break;
                case LotteryAwardType.Weapon_Cactus:
                    str = "仙人掌";
                    break;
                case LotteryAwardType.Weapon_Chain:
                    str = "链条";
                    break;
                case LotteryAwardType.Weapon_Bat:
                    str = "棒球棍";
                    break;
                case LotteryAwardType.Missile:
                    str = "导弹道具";
                    break;
                case LotteryAwardType.Reserve_Doubled:
                    str = "氮气翻倍";
                    break;
                case LotteryAwardType.RevivalSprint:
                    str = "重置加速";
                    break;
                case LotteryAwardType.Shield:
                    str = "抵御伤害";
                    break;
                case LotteryAwardType.StartSprint:
                    str = "开局冲刺";
                    break;
                case LotteryAwardType.Performance:
                    str = "提升属性";
                    break;
                default:
                    str = "金币";
                    break;
            }
            return str;
        }


        /// <summary>
        /// Ids 0 to 26 map to requirement labels. Ids 18 to 26 are purchase targets for the same
        /// props and weapons, in the same order, as award ids 2 to 10. Unknown ids fall back to the
        /// label of id "2".
        /// </summary>
        public static string GetActivityRequirementById(string id)  //根据每月福利活动的id获得达成目标的描述
        {
            string str = string.Empty;
            switch (id)
            {
                case "0":
                    str = "解锁关卡";
                    break;
                case "1":
                    str = "关卡累计星数";
                    break;
                case "2":
                    str = "累计游戏局数";
                    break;
                case "3":
                    str = "累计游戏时间";
                    break;
                case "4":
                    str = "累计获得金币";
                    break;
                case "5":
                    str = "赛事参与局数达到";
                    break;
                case "6":
                    str = "赛事排名";
                    break;
                case "7":
                    str = "通关关卡";
                    break;
                case "8":
                    str = "完成赛事";
                    break;
                case "9":
                    str = "使用摩托车";
                    break;
                case "10":
                    str = "完成任务数";
                    break;
                case "11":
                    str = "累计消耗钻石";
                    break;
                case "12":
                    str = "一次性消耗钻石";
                    break;

                case "13":
                    str = "充值达到";
                    break;

                case "14":
                    str = "新用户";
                    break;

                case "15":
                    str = "首次登录";
                    break;
                case "16":
                    str = "解锁摩托车";
                    break;
                case "17":
                    str = "解锁摩托车数量 x";
                    break;
                case "18":
                    str = "购买导弹道具 x";
                    break;
                case "19":
                    str = "购买开局冲刺 x";
                    break;
                case "20":
                    str = "购买氮气翻倍 x";
                    break;
                case "21":
                    str = "购买抵御伤害 x";
                    break;
                case "22":
                    str = "购买重置加速 x";
                    break;
                case "23":
                    str = "购买提升属性 x";
                    break;
                case "24":
                    str = "购买仙人掌 x";
                    break;
                case "25":
                    str = "购买链条 x";
                    break;
                case "26":
                    str = "购买棒球棍 x";
                    break;
                default:
                    str = "累计游戏局数";
                    break;
            }
            return str;
        }


        //根据timeStamp 获取time(0000000)
        public static DateTime GetTime(string timeStamp)  
        {
            // Appending seven zeros multiplies the seconds by 10,000,000, giving TimeSpan ticks of
            // 100 ns, which are added to the Unix epoch converted to local time. Example: "60"
            // becomes 600000000 ticks, one minute after the epoch. A non-numeric string makes
            // long.Parse throw, and more than 12 digits overflow long.
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));//当地时区
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dateTimeStart.Add(toNow);
        }


        public static DateTime GetTime(long timeStamp)
        {
            // Numeric overload: AddSeconds takes the seconds directly, so GetTime(60L) and
            // GetTime("60") give the same result.
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

            return dateTimeStart.AddSeconds(timeStamp);
        }

        /// <summary>
        /// Counts every promo motor id and how many of them are unlocked; the result is true only
        /// when none is locked, which also holds for an empty id list. Each id must be a valid
        /// index into GameData.motorDatas.
        /// </summary>
        public static bool IsAllPromoMotorUnLock()
        {
            int total = 0;
            int unlock = 0;
            for (int i = 0; i < GameData.allPromoMotorId.Length; i++)
            {
                total++;
                if (!GameData.motorDatas[GameData.allPromoMotorId[i]].isLock)
                {
                    unlock++;
                }
            }
            return unlock >= total;
        }

        /// <summary>
        /// The switch in ServerConfigs[2] decides what opens. 0 opens the BigSpree dialog. 1 opens
        /// it only when every promo motor is unlocked and otherwise shows a random motor promotion.
        /// Any other value shows neither. The notice check runs afterwards on its own, so one call
        /// can request both a gift or promo dialog and the notice dialog.
        /// </summary>
        public static void ShowNoticeInfo()
        {
            if (GameData.ServerConfigs[2] == 0)
            {
                DialogRootController.instance.ShowDialog(DialogType.BigSpree);
            }
            else if (GameData.ServerConfigs[2] == 1)
            {
                if (IsAllPromoMotorUnLock())
                {
                    DialogRootController.instance.ShowDialog(DialogType.BigSpree);
                }
                else
                {
                    MotorPromo.instance.ShowRandomPromoWithoutStore();
                }
            }
            if (NoticeController.instance.GetNoticeCount() > 0)
            {
               DialogRootController.instance.ShowDialog(DialogType.NoticeInfo);
            }
        }

        /// <summary>
        /// Shows minutes only when under an hour, hours and minutes when under a day, and days,
        /// hours and minutes otherwise; seconds are always dropped. Example: 1 day 2 hours 5
        /// minutes gives "1 天 2 小时5 分钟", and 59 seconds gives "0 分钟".
        /// </summary>
        public static string GetFullFormatTime(TimeSpan sub)
        {
            string formatRemainTime = string.Empty;
            if (sub.Days == 0)
            {
                if (sub.Hours == 0)
                {
                    formatRemainTime = sub.Minutes.ToString()+ " 分钟";
                }
                else
                {
                    formatRemainTime = sub.Hours.ToString() + " 小时" + sub.Minutes.ToString() + " 分钟";
                }
            }
            else 
            {
                formatRemainTime = sub.Days.ToString() + " 天 "+ sub.Hours.ToString() + " 小时" + sub.Minutes.ToString() + " 分钟";
            }
            return formatRemainTime;
        }

        public static bool CheckEmail(string mail)
        {
            Regex r = new Regex(@"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$");
            return r.IsMatch(mail);
        }
        public static bool IsStringEmpty(string s)
        {
            // Only space characters are removed, so a string of spaces counts as empty but one
            // holding a tab or newline does not; null also returns true.
            if(s!=null)
                s = s.Replace(" ", string.Empty);
            return string.IsNullOrEmpty(s);
        }

        public static string GetRankSpriteName(int rank)
        {
            // Appends the rank as is, e.g. rank 2 gives Label_Num_2; there is no range check, so a
            // sprite must exist for every rank passed.
            return "Label_Num_" + rank;
        }

        /// <summary>
        /// 获取头像图片的名字
        /// </summary>
        public static string GetHeadIconName(int id)
        {
            // Same pattern for avatars: id 5 gives Icon_Head_5.
            return "Icon_Head_" + id;
        }
    }
}
