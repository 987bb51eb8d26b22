/*
 * Simulates matchmaking for a multiplayer race. On enable it rolls a random map, direction, lap
 * count and seven AI opponents into the selected level, then asks Interface.GetMultiAi for
 * opponents. On success it fills eight racer records in GameData.MuityplayerInfos, the local
 * player first, and reveals them in the lobby slots one by one through Invoke timers. The field
 * alreadyExistPlayer is the shared cursor for the next free slot; when it reaches 8 the match is
 * marked started, and ReadyToStart then StartMuityplay open the loading menu. OnDisable cancels
 * every pending timer, so a closed screen starts nothing.
 */
using UnityEngine;

namespace UI
{
    public class MatchMuityplayerController : MonoBehaviour
    {
        public static MatchMuityplayerController instance;
        public UILabel labLevelName;
        public UILabel labRoomName;
        public UILabel labLoadTip;
		public UISprite sprLevelMap;
		public LoadingUserInfo[] loadingUserInfo;
        public UIButton btnChangeRoom;

        /// <summary>
        /// Opponent profiles read by SetPlayerInfo for racers 1 to 7, so at least seven entries are
        /// needed.
        /// </summary>
        public MultiAi[] MultiAis;

        /// <summary>
        /// Number of lobby slots filled so far, which is also the index of the next one; it is
        /// reset to 0 only in OnEnable.
        /// </summary>
        int alreadyExistPlayer;

        private LevelData levelData;
        /// <summary>
        /// Seven opponents built by GetRandomAiInfo; entry k supplies the motor for racer k + 1.
        /// </summary>
        private LevelAIInfo[] aiInfos;
        private string[] nicknameArray;

        // Use this for initialization
        void Awake()
        {
            instance = this;
            // Cached once here; every later OnEnable rerolls this same levelData field through
            // SetLevelData.
            levelData = GameData.selectedLevel;
        }

        void OnEnable()
        {
            // Cleared for the new match, so its SetChangeRoomEnable can enable the button until the
            // lobby is full.
            GameData.isStartToPlay = false;
            // Kept disabled until SetChangeRoomEnable runs three seconds after a successful match
            // request.
            btnChangeRoom.isEnabled = false;
            alreadyExistPlayer = 0;
            labLoadTip.text = "匹配中...";

            // Rolls map, laps and opponents before the request, so aiInfos is ready when
            // SetPlayerInfo runs in the callback.
            GameData.selectedLevel = SetLevelData();
            // Shows a generic icon by mode while matching; on success the callback swaps in the
            // rolled map's icon.
            switch (GameData.selectedLevel.levelType)
            {
                case LevelType.MultiplayerClassic:
                    sprLevelMap.spriteName = "Icon_Map_Mult_Classic";
                    break;
                case LevelType.MultiplayerKnockout:
                    sprLevelMap.spriteName = "Icon_Map_Mult_Knockout";
                    break;
                default:
                    sprLevelMap.spriteName = "Icon_Map_Mult_Classic";
                    break;
            }
            labLevelName.text = "正在匹配";
            labRoomName.text = string.Empty;
            ClearMatchShowInfo();

			Interface.GetMultiAi(true, (isSuccess) => {
				// The reply can arrive after the screen was closed; returning here keeps a hidden
				// screen from filling slots or scheduling timers.
				if (!isActiveAndEnabled)
				{
					return;
				}
				if(isSuccess)
				{
		            sprLevelMap.spriteName = GameData.selectedLevel.levelMap;
		            labLevelName.text = GameData.selectedLevel.levelName;
		            // Display-only room number; the int overload of Random.Range excludes the
		            // upper bound, giving 1 to 999.
		            labRoomName.text = "房间ID:" + UnityEngine.Random.Range(1, 1000);
		            SetPlayerInfo();
		            StartMatching();
		            Invoke("SetChangeRoomEnable", 3);
				}
				else
				{
					// On failure no timers are set, so the slots stay in their matching state
					// behind the dialog.
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
				}
			});
        }

        void SetChangeRoomEnable()
        {
            // InvokeAiShowInfo sets isStartToPlay once all eight racers are shown, so a lobby that
            // fills within three seconds never enables the button.
            if (!GameData.isStartToPlay)
            {
                btnChangeRoom.isEnabled = true;
            }
        }

        void SetPlayerInfo()
        {
            // Slot 0 is the local player; slots 1 to 7 pair MultiAis[i - 1] with aiInfos[i - 1],
            // so both must hold seven entries.
            GameData.MuityplayerInfos = new MuityplayerInfo[8];
            for (int i = 0; i < GameData.MuityplayerInfos.Length; i++)
            {
                GameData.MuityplayerInfos[i] = new MuityplayerInfo();
                if (i == 0)
                {
                    GameData.MuityplayerInfos[i].Nickname = UserAllInfo.allInfo.nickname;
                    GameData.MuityplayerInfos[i].Level = UIInfo.GetUserLevelByExe(UserAllInfo.allInfo.exe);
                    GameData.MuityplayerInfos[i].Picture = UIInfo.GetHeadIconName(UserAllInfo.allInfo.iconID);
                    // Uses the same motor selection that GetRandomAiInfo reads to choose opponent
                    // grades.
                    GameData.MuityplayerInfos[i].MotorType = MotorShowController.instance.SelectedMotor().motorType;
                }
                else
                {
                    GameData.MuityplayerInfos[i].Nickname = MultiAis[i - 1].nickname;
                    GameData.MuityplayerInfos[i].Level = UIInfo.GetUserLevelByExe(MultiAis[i - 1].exp);
                    GameData.MuityplayerInfos[i].Picture = UIInfo.GetHeadIconName(MultiAis[i - 1].icon);
                    GameData.MuityplayerInfos[i].MotorType = aiInfos[i - 1].motorType;
                }
            }
        }

        void OnDisable()
        {
            // Cancelling all four timers keeps a closed screen from later revealing racers,
            // enabling the button or opening the loading menu.
            if (IsInvoking("InvokeAiShowInfo"))
            {
                CancelInvoke("InvokeAiShowInfo");
            }
            if (IsInvoking("ReadyToStart"))
            {
                CancelInvoke("ReadyToStart");
            }
            if (IsInvoking("StartMuityplay"))
            {
                CancelInvoke("StartMuityplay");
            }
            if (IsInvoking("SetChangeRoomEnable"))
            {
                CancelInvoke("SetChangeRoomEnable");
            }
        }

        void StartMatching()
        {
            foreach (LoadingUserInfo userInfo in loadingUserInfo)
            {
                userInfo.Matching.SetActive(true);
				userInfo.Ready.SetActive(false);
            }
            // Shows a random number of racers at once. With eight slots and randomCount 4, racers
            // 1 to 3 take slots 0 to 2, the local player takes slot 3 and the cursor ends at 4;
            // with randomCount 0 or 1 the player takes slot 0.
            int randomCount = UnityEngine.Random.Range(0, loadingUserInfo.Length);
            for (int i = 1; i < randomCount; i++)
            {
                SetMatchShowInfo(i);
            }
            SetMatchShowInfo(0);
            
            float delayTime = 0;
            // Drops any reveals still queued from an earlier run before new ones are scheduled.
            if (IsInvoking("InvokeAiShowInfo"))
            {
                CancelInvoke("InvokeAiShowInfo");
            }
            // Queues one reveal per empty slot, and because delayTime accumulates, each fires 1 to
            // 3 seconds after the previous one; e.g. four empty slots might fire at 2.1, 3.4, 6.0
            // and 7.2 seconds.
            for (int i = alreadyExistPlayer; i < loadingUserInfo.Length; i++)
            {
                delayTime += UnityEngine.Random.Range(1, 3f);
                Invoke("InvokeAiShowInfo", delayTime);
            }
        }

        void InvokeAiShowInfo()
        {
            // The opening fill placed racers 1 to n - 1 and then the player, which leaves the
            // cursor n equal to the next unshown racer index, so every racer appears exactly once.
            SetMatchShowInfo(alreadyExistPlayer);
            // The eighth reveal brings the cursor to 8, the size of MuityplayerInfos; ReadyToStart
            // runs a second later and StartMuityplay two seconds after that.
            if (alreadyExistPlayer >= 8)
            {
                btnChangeRoom.isEnabled = false;
                GameData.isStartToPlay = true;
                Invoke("ReadyToStart", 1);
            }
        }

        /// <summary>
        /// Fills the next free slot with the racer at racerIndex and moves the cursor on. The local
        /// player (racerIndex 0) gets a lighter background colour.
        /// </summary>
        void SetMatchShowInfo(int racerIndex)
        {
            // Callers keep alreadyExistPlayer below loadingUserInfo.Length; StartMatching queues
            // exactly one reveal per slot left empty.
            loadingUserInfo[alreadyExistPlayer].Picture.spriteName = GameData.MuityplayerInfos[racerIndex].Picture;
            loadingUserInfo[alreadyExistPlayer].Nickname.text = GameData.MuityplayerInfos[racerIndex].Nickname;
            loadingUserInfo[alreadyExistPlayer].Level.text = "Lv." + GameData.MuityplayerInfos[racerIndex].Level;
            loadingUserInfo[alreadyExistPlayer].Matching.SetActive(false);
            loadingUserInfo[alreadyExistPlayer].Ready.SetActive(true);
            loadingUserInfo[alreadyExistPlayer].sprBG.color = racerIndex == 0 ? new Color32(64, 80, 201, 255) : new Color32(31, 65, 101, 255);
            alreadyExistPlayer ++;
        }

        void ClearMatchShowInfo()
        {
            // Resets every slot to its matching indicator; names and pictures from the previous
            // match stay until SetMatchShowInfo overwrites them.
            for (int i = 0; i < loadingUserInfo.Length; i++)
            {
                loadingUserInfo[i].Matching.SetActive(true);
				loadingUserInfo[i].Ready.SetActive(false);
            }
        }

        void ReadyToStart()
        {
            // Shows the ready tip, then opens the loading menu two seconds later through
            // StartMuityplay.
            labLoadTip.text = "准备开始...";
            Invoke("StartMuityplay", 2);
        }

        void StartMuityplay()
        {
            MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
        }

        LevelAIInfo[] GetRandomAiInfo()
        {
            // Builds seven opponents whose level range and motor tier follow the grade of the
            // player's selected motor; e.g. grade 2 gives Random.Range(5, 8), a level of 5, 6 or
            // 7, since the int upper bound is excluded.
            aiInfos = new LevelAIInfo[7];
            for (int i = 0; i < aiInfos.Length; i++)
            {
                aiInfos[i] = new LevelAIInfo();
                switch (MotorShowController.instance.SelectedMotor().motorGrade)
                {
                    case 0:     //3-5级
                        aiInfos[i].aiLevel = UnityEngine.Random.Range(3, 6);
                        aiInfos[i].motorType = getRandomMotorByGrade(0);
                        break;
                    case 1:     //4-6级
                        aiInfos[i].aiLevel = UnityEngine.Random.Range(4, 7);
                        aiInfos[i].motorType = getRandomMotorByGrade(1);
                        break;
                    case 2:     //5-7级
                        aiInfos[i].aiLevel = UnityEngine.Random.Range(5, 8);
                        aiInfos[i].motorType = getRandomMotorByGrade(2);
                        break;
                    case 3:     //6-9级
                        aiInfos[i].aiLevel = UnityEngine.Random.Range(6, 10);
                        aiInfos[i].motorType = getRandomMotorByGrade(3);
                        break;
                    case 4:     //7-12级
                        aiInfos[i].aiLevel = UnityEngine.Random.Range(7, 13);
                        aiInfos[i].motorType = getRandomMotorByGrade(4);
                        break;
                    case 5:     //8-14级
                        aiInfos[i].aiLevel = UnityEngine.Random.Range(8, 15);
                        aiInfos[i].motorType = getRandomMotorByGrade(5);
                        break;
                    default:    //5-14级
                        aiInfos[i].aiLevel = UnityEngine.Random.Range(5, 15);
                        aiInfos[i].motorType = getRandomMotorByGrade(3);
                        break;
                }
                // Each opponent gets one of four weapons with equal chance; the int range 0 to 4
                // yields only cases 0 to 3.
                switch (UnityEngine.Random.Range(0, 4))
                {
                    case 0:
                        aiInfos[i].weaponType = WeaponType.Boots;
                        break;
                    case 1:
                        aiInfos[i].weaponType = WeaponType.Bat;
                        break;
                    case 2:
                        aiInfos[i].weaponType = WeaponType.Chain;
                        break;
                    case 3:
                        aiInfos[i].weaponType = WeaponType.Cactus;
                        break;
                }
            }
            return aiInfos;
        }

        /// <summary>
        /// Maps the player's grade to a range of motor tiers and lets getOneMotorInGrade pick one
        /// motor inside the drawn tier; grades 0 and 1 both draw tiers 0 to 2, grade 2 draws 1 to 3
        /// and grade 5 draws 3 to 5.
        /// </summary>
        MotorType getRandomMotorByGrade(int grade)
        {
            MotorType motor;
            switch (grade)
            {
                case 0:
                    motor = getOneMotorInGrade(UnityEngine.Random.Range(0, 3));
                    break;
                case 1:
                    motor = getOneMotorInGrade(UnityEngine.Random.Range(0, 3));
                    break;
                case 2:
                    motor = getOneMotorInGrade(UnityEngine.Random.Range(1, 4));
                    break;
                case 3:
                    motor = getOneMotorInGrade(UnityEngine.Random.Range(2, 4));
                    break;
                case 4:
                    motor = getOneMotorInGrade(UnityEngine.Random.Range(2, 5));
                    break;
                case 5:
                    motor = getOneMotorInGrade(UnityEngine.Random.Range(3, 6));
                    break;
                default:
                    motor = getOneMotorInGrade(UnityEngine.Random.Range(0, 6));
                    break;
            }
            return motor;
        }

        /// <summary>
        /// Picks one motor with equal chance within a tier: tiers 0 and 2 have two choices, tiers
        /// 1, 3 and 4 have three, tier 5 has one, and any other value gives a fixed motor.
        /// </summary>
        MotorType getOneMotorInGrade(int grade)
        {
            MotorType motor;
            switch (grade)
            {
                case 0:
                    switch (UnityEngine.Random.Range(0, 2))
                    {
                        case 0:
                            motor = MotorType.HaoJue;
                            break;
                        case 1:
                            motor = MotorType.LiFan;
                            break;
                        default:
                            motor = MotorType.HaoJue;
                            break;
                    }
                    break;
                case 1:
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 0:
                            motor = MotorType.ChuanQi;
                            break;
                        case 1:
                            motor = MotorType.LinMu;
                            break;
                        case 2:
                            motor = MotorType.YAMAHA;
                            break;
                        default:
                            motor = MotorType.YAMAHA;
                            break;
                    }
                    break;
                case 2:
                    switch (UnityEngine.Random.Range(0, 2))
                    {
                        case 0:
                            motor = MotorType.BenTian;
                            break;
                        case 1:
                            motor = MotorType.HaLei;
                            break;
                        default:
                            motor = MotorType.HaLei;
                            break;
                    }
                    break;
                case 3:
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 0:
                            motor = MotorType.BaoMa;
                            break;
                        case 1:
                            motor = MotorType.DaoQi;
                            break;
                        case 2:
                            motor = MotorType.DuKaBin;
                            break;
                        default:
                            motor = MotorType.DaoQi;
                            break;
                    }
                    break;
                case 4:
                    switch (UnityEngine.Random.Range(0, 3))
                    {
                        case 0:
                            motor = MotorType.FaLaLi;
                            break;
                        case 1:
                            motor = MotorType.ChuangZhanJi;
                            break;
                        case 2:
                            motor = MotorType.ChaoNeng;
                            break;
                        default:
                            motor = MotorType.ChuangZhanJi;
                            break;
                    }
                    break;
                case 5:
                    motor = MotorType.BianFuZhanChe;
                    break;
                default:
                    motor = MotorType.BenTian;
                    break;
            }
            return motor;
        }

        /// <summary>
        /// Picks one of eighteen layouts with equal chance, three per scene, and overwrites the map
        /// icon, scene and name on levelData.
        /// </summary>
        void GetRandomLevelMap()
        {
            switch (UnityEngine.Random.Range(0, 18))
            {
                case 0:
                    levelData.levelMap = "Icon_Map_Bridge_1";
                    levelData.levelScene = "Level_Bridge";
                    levelData.levelName = "山脊高速";
                    break;
                case 1:
                    levelData.levelMap = "Icon_Map_Bridge_2";
                    levelData.levelScene = "Level_Bridge";
                    levelData.levelName = "生死时速";
                    break;
                case 2:
                    levelData.levelMap = "Icon_Map_Bridge_3";
                    levelData.levelScene = "Level_Bridge";
                    levelData.levelName = "无限回避";
                    break;
                case 3:
                    levelData.levelMap = "Icon_Map_City_1";
                    levelData.levelScene = "Level_City";
                    levelData.levelName = "环夜都市";
                    break;
                case 4:
                    levelData.levelMap = "Icon_Map_City_2";
                    levelData.levelScene = "Level_City";
                    levelData.levelName = "午夜狂飙";
                    break;
                case 5:
                    levelData.levelMap = "Icon_Map_City_3";
                    levelData.levelScene = "Level_City";
                    levelData.levelName = "极限漂移";
                    break;
                case 6:
                    levelData.levelMap = "Icon_Map_Snow_1";
                    levelData.levelScene = "Level_Snow";
                    levelData.levelName = "零度出击";
                    break;
                case 7:
                    levelData.levelMap = "Icon_Map_Snow_2";
                    levelData.levelScene = "Level_Snow";
                    levelData.levelName = "雪道滑行";
                    break;
                case 8:
                    levelData.levelMap = "Icon_Map_Snow_3";
                    levelData.levelScene = "Level_Snow";
                    levelData.levelName = "冰原风影";
                    break;
                case 9:
                    levelData.levelMap = "Icon_Map_Dust_1";
                    levelData.levelScene = "Level_Dust";
                    levelData.levelName = "沙漠回廊";
                    break;
                case 10:
                    levelData.levelMap = "Icon_Map_Dust_2";
                    levelData.levelScene = "Level_Dust";
                    levelData.levelName = "黄沙迷阵";
                    break;
                case 11:
                    levelData.levelMap = "Icon_Map_Dust_3";
                    levelData.levelScene = "Level_Dust";
                    levelData.levelName = "荒野镖客";
                    break;
                case 12:
                    levelData.levelMap = "Icon_Map_Mountain_1";
                    levelData.levelScene = "Level_Mountain";
                    levelData.levelName = "极速隧道";
                    break;
                case 13:
                    levelData.levelMap = "Icon_Map_Mountain_2";
                    levelData.levelScene = "Level_Mountain";
                    levelData.levelName = "死亡躲避";
                    break;
                case 14:
                    levelData.levelMap = "Icon_Map_Mountain_3";
                    levelData.levelScene = "Level_Mountain";
                    levelData.levelName = "时速追击";
                    break;
                case 15:
                    levelData.levelMap = "Icon_Map_Space_1";
                    levelData.levelScene = "Level_Space";
                    levelData.levelName = "星际航线";
                    break;
                case 16:
                    levelData.levelMap = "Icon_Map_Space_2";
                    levelData.levelScene = "Level_Space";
                    levelData.levelName = "太空飞驰";
                    break;
                case 17:
                    levelData.levelMap = "Icon_Map_Space_3";
                    levelData.levelScene = "Level_Space";
                    levelData.levelName = "光速轨道";
                    break;
                default:
                    break;
            }

            //是否反向
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                // The switch above rewrites the name on every roll, so this suffix never
                // accumulates across matches; spawnIndex 1 is paired with reverse driving.
                levelData.levelName += " 反向";
                levelData.spawnIndex = 1;
                levelData.isReverse = true;
            }
            else
            {
                levelData.spawnIndex = 0;
                levelData.isReverse = false;
            }
        }

        /// <summary>
        /// Rolls map and direction, sets laps from the levelType already on levelData, then rolls
        /// opponents; OnEnable stores the result in GameData.selectedLevel.
        /// </summary>
        public LevelData SetLevelData()
        {
            GetRandomLevelMap();

            //生成计圈数
            if (levelData.levelType == LevelType.MultiplayerClassic)
            {
                // Classic races run one lap; every other type, knockout included, gets 100.
                levelData.lapCount = 1;
            }
            else
            {
                levelData.lapCount = 100;
            }

            //生成对手摩托类型
            levelData.aiInfos = GetRandomAiInfo();

            return levelData;
        }
    }

}
