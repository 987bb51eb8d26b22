using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UI;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// 客户端的登陆脚本，控制从启动到进入主界面的本地加载数据部分
    /// </summary>
    public class ClientLogin : MonoBehaviour
    {


        /// <summary>
        /// Set in the Inspector; every entry path (ContinueEnter, EnterWithPost, Enter) calls its
        /// StartGame, so it must be assigned before any of them runs.
        /// </summary>
        public LogoController logoController;       //logo控制器

        /// <summary>
        /// Assigned in Awake, so a later copy of this component replaces the reference when its own
        /// Awake runs.
        /// </summary>
        public static ClientLogin instance;         //控制器单例

        private void Awake()
        {
            // Set in Awake rather than Start so other scripts can reach the instance from their
            // own Start in the same scene load.
            instance = this;
        }

        void Start()
        {
            // Keeps this object alive across scene loads, which also keeps the InvokeRepeating
            // upload timer on it running after the game scene opens.
            DontDestroyOnLoad(this.gameObject);
        }


        //登录失败就进入游戏，使用默认数据
        public void DoLoginFail()
        {
            // A failed login takes the same route as a failed login request: local data, then a
            // scheduled upload.
            ContinueEnter();
        }


        // 真接退出游戏
        public void QuitGame()
        {
            // Application.Quit does nothing inside the Unity editor, only in a built player.
            Application.Quit();
        }


        //继续游戏
        public void ContinueEnter()
        {
            // Offline fallback: shows loading, reads all stored data, starts the game, then
            // schedules an upload so local changes reach the server later.
            AccountLoginController.instance.ShowLoading(true);

            // 默认读取本地数据
            LoadLocalData();

            logoController.StartGame();

            TryInvokePostAllInfo();
        }

        /// <summary>
        /// Used after Login's callback has already run LoadLocalData, so it skips reloading and
        /// only starts the game and schedules the upload.
        /// </summary>
        public void EnterWithPost()
        {
            logoController.StartGame();
            TryInvokePostAllInfo();
        }


        //强行进入游戏
        public void Enter()
        {
            // Success path after GetServerInfo; it leaves the upload timer and isNeedPost flag as
            // they are.
            logoController.StartGame();
        }


        //登录
        public void Login()
        {
            AccountLoginController.instance.ShowLoading(true);

            // Restores the pending-upload flag saved by TryInvokePostAllInfo or
            // CancelInvokePostAllInfo in the last session; false when never stored.
            GameData.IsNeedPost = CommonUtil.GetDataBool("isNeedPost", false);

            // Queues the request on WebManager; the callback below runs with the outcome and
            // decides which download, if any, follows.
            WebManager.Ins.AddItem(new WebItem
            {
                A = "Login",
                P = new JArray(),
                M = "User",
                Callback = callback =>
                {
                    // Only CallBackType Success goes on to the server path; any other type enters
                    // with local data via ContinueEnter.
                    if (callback.CallBackType == WebCallBackType.Success)
                    {
                        JObject LoginObject = JObject.Parse(callback.content);
                        int loginCode = int.Parse(LoginObject["Code"].ToString());
                        // Only code 10003 copies configuration; for any other code the current
                        // GameData values stay and the flow still continues to LoadLocalData.
                        if (loginCode == 10003)
                        {
                            // Copies result entries 0 up to ServerConfigs.Length - 1 by position,
                            // then forces index 2 to 0; result must also hold entries 5 and 6 for
                            // the lottery values below.
                            for (int i = 0; i < GameData.ServerConfigs.Length; i++)
                            {
                                GameData.ServerConfigs[i] = (int)LoginObject["result"][i];
                            }
                            GameData.ServerConfigs[2] = 0;

                            GameData.LotteryServerConfigs[0] = float.Parse(LoginObject["result"][5].ToString());
                            GameData.LotteryServerConfigs[1] = float.Parse(LoginObject["result"][6].ToString());
                        }

                        // Must run before the check below, because isFirstIntoGame is read from
                        // storage by LoadLocalSettingData inside this call (default true on a
                        // fresh install, which leads to GetAllInfo).
                        LoadLocalData();
                        if (UserAllInfo.allInfo.settingDatas.isFirstIntoGame)
                        {
                            // First entry: download the whole account, which itself continues to
                            // GetServerInfo.
                            GetAllInfo();
                        }
                        else
                        {
                            // Later entries keep the device data and only fetch notices and
                            // competition data.
                            GetServerInfo();
                        }
                    }
                    else
                    {
                        ContinueEnter();
                    }
                }
            });
        }

        #region 上传本地数据

        /// <summary>
        /// Forwards to PostLocalData with the same optional callback.
        /// </summary>
        public void TryToPostAllData(System.Action<WebCallBackType> next = null)
        {
            PostLocalData(next);
        }

        /// <summary>
        /// 定时上传本地数据时调用的方法
        /// </summary>
        public void InvokePostAllInfo()
        {
            // Target of InvokeRepeating and CancelInvoke by the string "InvokePostAllInfo";
            // renaming this method stops the timer from finding it, with no compile error.
            PostLocalData();
        }

        public void PostLocalData(Action<WebCallBackType> next = null)
        {
            // Offline calls report NoConnect and leave the repeating timer untouched, so the next
            // tick tries again.
            if (Interface.isNetworkConnected())
            {
                PostAllInfo(next);
            }
            else
            {
                if (next != null) next(WebCallBackType.NoConnect);
            }
        }

        /// <summary>
        /// 上传除了安全验证信息的全部数据
        /// 如果没有上传成功，会每隔3分钟，上传一次
        /// </summary>
        public void PostAllInfo(System.Action<WebCallBackType> next = null)
        {
            // Serialises the current allInfo and parses it back to get a JObject; this captured
            // state is what becomes the new snapshot on success. In the empty-snapshot case below,
            // sc stays initialised with this current data.
            JObject allInfoJson = JObject.Parse(JsonConvert.SerializeObject(UserAllInfo.allInfo));
            UserAllInfo.sc.Init(allInfoJson);

            // Reads the snapshot written by SaveShortcut; the empty string default is the case
            // handled just below.
            var shortcutJson = CommonUtil.GetDataString("shortcut", string.Empty);
            // An empty stored snapshot means there is nothing to diff against. It counts as a
            // successful sync: the retry timer is stopped and the caller is told AllSuccess without
            // any request being sent.
            if (shortcutJson.Equals(string.Empty))
            {
                CancelInvokePostAllInfo();
                if (next != null) next(WebCallBackType.AllSuccess);
                return;
            }

            // Replaces sc with the stored snapshot, and the patch is taken from it; a patch with
            // no values means nothing needs sending.
            UserAllInfo.sc = JsonConvert.DeserializeObject<SCHelper>(shortcutJson);
            var patch = UserAllInfo.sc.ToPatch();

            if (patch.HasValues)
            {
                WebManager webManager = WebManager.Ins;
                WebItem webItem = new WebItem()
                {
                    A = "PostAllInfo",
                    P = new JArray(patch),
                    M = "User",
                    Callback = callback =>
                    {
                        if (callback.Success)
                        {
                            // Stops the retry timer and clears isNeedPost before saving the
                            // snapshot.
                            CancelInvokePostAllInfo();
                            // Saves the JSON captured when the request was built, not the data at
                            // callback time, so edits made while the request was in flight still
                            // differ from the snapshot and go out in the next upload.
                            SaveShortcut(allInfoJson);
                        }
                        else
                        {
                            //3分钟之后重试
                            TryInvokePostAllInfo();
                        }

                        // The caller gets the raw callback type in both cases, after the timer
                        // state has already been updated.
                        if (next != null) next(callback.CallBackType);
                    }
                };
                // Records this request as the latest one in Interface.webItem before queueing it.
                Interface.webItem = webItem;
                webManager.AddItem(webItem);
            }
            else
            {
                // No changes against the snapshot counts as synced: timer stopped, flag cleared,
                // caller told AllSuccess.
                CancelInvokePostAllInfo();

                if (next != null) next(WebCallBackType.AllSuccess);
            }
        }

        /// <summary>
        /// Keeps the player's data as the server now has it (the long-name JSON of UserAllInfo)
        /// as the "shortcut" snapshot that the next PostAllInfo diffs against.
        /// </summary>
        public static void SaveShortcut(JObject allInfoJson)
        {
            // Builds a fresh SCHelper from the given JSON and stores it serialised under
            // "shortcut", overwriting any earlier snapshot.
            SCHelper snapshot = new SCHelper();
            snapshot.Init(allInfoJson);
            CommonUtil.SetDataString("shortcut", JsonConvert.SerializeObject(snapshot), true);
        }

        /// <summary>
        /// 5秒之后发送当前本地数据；如果发送失败，3分钟之后再次发送
        /// </summary>
        public void TryInvokePostAllInfo()
        {
            // Persists the flag so Login can restore it on the next launch even if the app closes
            // before the upload succeeds.
            GameData.IsNeedPost = true;
            CommonUtil.SetDataBool("isNeedPost", true);

            // Cancelling first means repeated calls never stack timers; each call restarts the
            // schedule from the latest call.
            if (IsInvoking("InvokePostAllInfo"))
            {
                CancelInvoke("InvokePostAllInfo");
            }
            // First upload 5 seconds after this call, then every 180 seconds: a call at t=0
            // uploads at 5 s, 185 s, 365 s and so on until CancelInvokePostAllInfo runs.
            InvokeRepeating("InvokePostAllInfo", 5f, 180f);
        }

        /// <summary>
        /// 取消发送当前最新本地数据，服务器同步成功
        /// </summary>
        public void CancelInvokePostAllInfo()
        {
            // Clears the flag in memory and in storage, then stops the timer if one is pending.
            GameData.IsNeedPost = false;
            CommonUtil.SetDataBool("isNeedPost", false);

            if (IsInvoking("InvokePostAllInfo"))
            {
                CancelInvoke("InvokePostAllInfo");
            }
        }

        #endregion

        #region 下载服务器数据

        /// <summary>
        /// 执行登录，获取账户的所有信息
        /// </summary>
        public void GetAllInfo()
        {
            // Full download for the first entry; on success it overwrites local data and storage
            // with the server copy.
            WebManager webManager = WebManager.Ins;
            WebItem webItem = new WebItem
            {
                A = "GetAllInfo",
                P = new JArray(),
                M = "User",
                Callback = callback =>
                {
                    if (callback.Success)
                    {
                        JObject allInfoObject = JObject.Parse(callback.content);

                        // The result object is copied into allInfo; as JObject yields null when
                        // result is not an object.
                        UserAllInfo.allInfo.JObjToUser(allInfoObject["result"] as JObject);
                        // The first entry's full download is done: later starts keep the device copy.
                        Interface.FirstIntoGameChange(false);

                        // Writes the downloaded data into storage first, because
                        // LoadLocalLevelData next reads storage back to rebuild the star counts.
                        SetLocalData();
                        // The star counts are summed again from the downloaded ranks and tasks.
                        LoadLocalLevelData();
                        // The snapshot is taken from the downloaded state, so the next PostAllInfo
                        // only sends changes made after this download.
                        SaveShortcut(JObject.Parse(JsonConvert.SerializeObject(UserAllInfo.allInfo)));

                        // Continues to notices and competitions; entering the game happens there.
                        GetServerInfo();
                    }
                    else
                    {
                        // Download failed: local data loaded by Login stays in use and an upload
                        // is scheduled.
                        EnterWithPost();
                    }
                }
            };
            Interface.webItem = webItem;
            webManager.AddItem(webItem);
        }

        /// <summary>
        /// 获取服务器的排行榜公告等信息
        /// </summary>
        public void GetServerInfo()
        {
            // Without a network the request is skipped and the game starts with an upload
            // scheduled.
            if (Interface.isNetworkConnected())
            {
                WebManager webManager = WebManager.Ins;
                WebItem webItem = new WebItem()
                {
                    A = "GetServerInfo",
                    P = new JArray(),
                    M = "User",
                    Callback = callback =>
                    {
                        if (callback.Success)
                        {
                            // The result array is read by position: 0 and 1 feed the notice
                            // controller, 2 and 3 the competition controller; 1 and 3 are JSON
                            // arrays deserialised into data arrays.
                            JObject serverInfoObject = JObject.Parse(callback.content);
                            //全局公告             
                            NoticeController.instance.tempNotice = serverInfoObject["result"][0].ToString();
                            NoticeController.instance.noticeDatas = JsonConvert.DeserializeObject<NoticeData[]>(serverInfoObject["result"][1].ToString());
                            NoticeController.instance.UpdateData();

                            //大奖赛排名 
                            CompetitionController.instance.tempComp = serverInfoObject["result"][2].ToString();
                            CompetitionController.instance.competitions = JsonConvert.DeserializeObject<CompetitionDatas[]>(serverInfoObject["result"][3].ToString());
                            CompetitionController.instance.UpdateData();

                            // Enter runs in the GetTime callback whatever value done carries,
                            // since the lambda ignores it.
                            Interface.GetTime(done => Enter());
                        }
                        else
                        {
                            EnterWithPost();
                        }
                    }
                };
                Interface.webItem = webItem;
                webManager.AddItem(webItem);
            }
            else
            {
                EnterWithPost();
            }
        }
        #endregion

        #region 游戏数据加载与本地设置
        /// <summary>
        /// 从本地文档加载数据（从本地PlayPrefebs）
        /// </summary>
        public static void LoadLocalData()
        {
            //从本地PlayerPrefs当中获取数据
            LoadLocalStoreData();
            // Each loader replaces array entries with new objects, so allInfo's arrays must
            // already hold at least 7 props, 4 weapons, 14 motors, 10 seasons of 6 levels with 2
            // tasks, and 10 missions.
            LoadLocalPropData();
            LoadLocalWeaponData();
            LoadLocalMotorData();
            LoadLocalLevelData();
            LoadLocalMissionData();
            // Settings load last, and Login reads isFirstIntoGame only after this whole method
            // returns.
            LoadLocalSettingData();
        }

        /// <summary>
        /// 将现在的本地存储数据转入本地数据文档
        /// </summary>
        public static void SetLocalData()
        {
            // Mirror of LoadLocalData using the same keys, and also writes the mission counters.
            SetLocalStoreData();
            SetLocalPropData();
            SetLocalWeaponData();
            SetLocalMotorData();
            SetLocalLevelData();
            SetLocalMissionData();
            SetLocalSettingData();

            SetLocalMissionCount();
        }

        public static void LoadLocalStoreData()
        {
            //主页面数据读取
            UserAllInfo.allInfo.nickname = CommonUtil.GetDataString("NickName", string.Empty);
            // Every getter falls back to its default when the key is absent, so a fresh install
            // yields zeros, an empty nickname and zero lottery times.
            UserAllInfo.allInfo.iconID = CommonUtil.GetDataInt("IconID", 0);
            UserAllInfo.allInfo.exe = CommonUtil.GetDataFloat("Player_Level", 0f);
            UserAllInfo.allInfo.loginCount = CommonUtil.GetDataInt("LoginCount", 0);
            UserAllInfo.allInfo.getrwdyear = CommonUtil.GetDataInt("LoginYear", 0);
            UserAllInfo.allInfo.getrwdweek = CommonUtil.GetDataInt("LoginWeekOfYear", 0);
            UserAllInfo.allInfo.getrwdday = CommonUtil.GetDataInt("LoginDayOfWeek", 0);
            UserAllInfo.allInfo.gold = CommonUtil.GetDataInt("GoldCount", 0);
            UserAllInfo.allInfo.diamond = CommonUtil.GetDataInt("DiamondCount", 0);

            UserAllInfo.allInfo.lastGoldLotteryTime = CommonUtil.GetDataLong("LastGoldLotteryTime", 0L);
            UserAllInfo.allInfo.lastDiamondLotteryTime = CommonUtil.GetDataLong("LastDiamondLotteryTime", 0L);
        }

        public static void LoadLocalPropData()
        {
            for (int i = 0; i < 7; i++)
            {
                UserAllInfo.allInfo.propDatas[i] = new PropDatas();
                UserAllInfo.allInfo.propDatas[i].propCount = CommonUtil.GetDataInt("Prop" + i + "Count", 0);
                // Props default to free when nothing is stored.
                UserAllInfo.allInfo.propDatas[i].isFree = CommonUtil.GetDataBool("Prop" + i + "Free", true);
            }
        }

        public static void LoadLocalWeaponData()
        {
            for (int i = 0; i < 4; i++)
            {
                UserAllInfo.allInfo.weaponDatas[i] = new WeaponDatas();
                UserAllInfo.allInfo.weaponDatas[i].weaponCount = CommonUtil.GetDataInt("Weapon" + i + "Count", 0);
                // Weapon 0 is always treated as permanently owned, whatever storage holds.
                UserAllInfo.allInfo.weaponDatas[i].isForever = i == 0 ? true : CommonUtil.GetDataBool("Weapon" + i + "Forever", false);

                // Leaves weaponShowIndex at the highest owned index; weapon 0 always passes, so it
                // is always set. Example: counts {0,2,0,0} with only weapon 0 permanent gives
                // index 1.
                if (UserAllInfo.allInfo.weaponDatas[i].weaponCount > 0 || UserAllInfo.allInfo.weaponDatas[i].isForever)
                {
                    UserAllInfo.allInfo.weaponShowIndex = i; //假设最后一个道具是拥有的道具
                }
            }
        }

        public static void LoadLocalMotorData()
        {
            for (int i = 0; i < 14; i++)
            {
                UserAllInfo.allInfo.motorDatas[i] = new MotorDatas();
                // Motor 0 is never locked; the rest default to locked.
                UserAllInfo.allInfo.motorDatas[i].isLock = i == 0 ? false : CommonUtil.GetDataBool("Motor" + i + "Lock", true);

                // Unlocked motors get hire data zeroed; locked ones read their stored hire values.
                if (!UserAllInfo.allInfo.motorDatas[i].isLock)
                {
                    //如果没有被锁住
                    UserAllInfo.allInfo.motorDatas[i].isHired = false;
                    UserAllInfo.allInfo.motorDatas[i].hiredTimes = 0;
                }
                else
                {
                    //如果是锁住的状态
                    UserAllInfo.allInfo.motorDatas[i].isHired = CommonUtil.GetDataBool("Motor" + i + "Hired", false);
                    UserAllInfo.allInfo.motorDatas[i].hiredTimes = CommonUtil.GetDataInt("Motor" + i + "HiredTimes", 0);
                }

                //设置是否租用 
                UserAllInfo.allInfo.motorDatas[i].isHired = UserAllInfo.allInfo.motorDatas[i].hiredTimes > 0;

                for (int j = 0; j < 4; j++)
                {
                    UserAllInfo.allInfo.motorDatas[i].motorUnits[j] = new MotorUnitsDatas();
                    // Four unit grades per motor, default 0.
                    UserAllInfo.allInfo.motorDatas[i].motorUnits[j].unitGrade = CommonUtil.GetDataInt("Motor" + i + "Unit" + j, 0);
                }
            }

            UserAllInfo.allInfo.motorShowIndex = CommonUtil.GetDataInt("MotorShowIndex", 0);
        }

        public static void LoadLocalLevelData()
        {
            // Reset because the totals below accumulate, which lets GetAllInfo rerun this method
            // without double counting.
            UserAllInfo.allInfo.allStarCount = 0;

            for (int i = 0; i < 10; i++)
            {
                //为每个赛季添加新的数据
                UserAllInfo.allInfo.seasonDatas[i] = new SeasonDatas();
                //如果是新赛季的话则加锁
                UserAllInfo.allInfo.seasonDatas[i].isLock = (i == 0 ? false : CommonUtil.GetDataBool("Season" + i + "Lock", true));
                //初始化赛季的星数量
                UserAllInfo.allInfo.seasonDatas[i].starCount = 0;

                for (int j = 0; j < 6; j++)
                {
                    //为每个关卡添加新的数据
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j] = new LevelDatas();
                    //如果是新关卡的话初始化记录时间
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].starCount = 0;
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].recordTime = CommonUtil.GetDataFloat("Season" + i + "Level" + j + "RecordTime", 0f);
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank = CommonUtil.GetDataInt("Season" + i + "Level" + j + "Rank", 0);
                    // Rank stars: rank 1 gives 3, rank 2 gives 2, rank 3 gives 1, and 0 or above 3
                    // gives 0.
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].starCount += (UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank <= 3 && UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank >= 1) ? 4 - UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank : 0;
                    // A locked season forces all its levels locked; in an open season level 0 is
                    // always open and others default to locked.
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].isLock = UserAllInfo.allInfo.seasonDatas[i].isLock ? true : (j == 0 ? false : CommonUtil.GetDataBool("Season" + i + "Level" + j + "Lock", true));
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].isNew = CommonUtil.GetDataBool("Season" + i + "Level" + j + "New", true);

                    for (int n = 0; n < 2; n++)
                    {
                        UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].tasks[n] = new TaskDatas();
                        UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].tasks[n].isFinished = CommonUtil.GetDataBool("Season" + i + "Level" + j + "Task" + n, false);
                        // Each finished task adds one star, so a level holds at most 5: rank 2
                        // with both tasks done gives 2 + 2 = 4.
                        if (UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].tasks[n].isFinished)
                        {
                            UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].starCount++;
                        }
                    }
                    UserAllInfo.allInfo.seasonDatas[i].starCount += UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].starCount;
                }
                // Season totals roll up into allStarCount, the sum over all 10 seasons.
                UserAllInfo.allInfo.allStarCount += UserAllInfo.allInfo.seasonDatas[i].starCount;
            }

            UserAllInfo.allInfo.seasonShowIndex = CommonUtil.GetDataInt("SeasonShowIndex", 0);
        }

        public static void LoadLocalMissionData()
        {
            for (int i = 0; i < 10; i++)
            {
                UserAllInfo.allInfo.missionDatas[i] = new MissionDatas();
                UserAllInfo.allInfo.missionDatas[i].missionLevel = CommonUtil.GetDataInt("Mission" + i + "Level", 0);
                UserAllInfo.allInfo.missionDatas[i].exeCount = CommonUtil.GetDataInt("Mission" + i + "Count", 0);
                // The stored int is cast straight to MissionState; the default 0 maps to whichever
                // member has value 0.
                UserAllInfo.allInfo.missionDatas[i].state = (MissionState)CommonUtil.GetDataInt("Mission" + i + "State", 0);
            }
        }
        /// <summary>
        /// 设置存储一些关卡之外的本地数据
        /// </summary>
        public static void LoadLocalSettingData()
        {
            // Defaults to true, so with nothing stored Login takes the full GetAllInfo path.
            UserAllInfo.allInfo.settingDatas.isFirstIntoGame = CommonUtil.GetDataBool("isFirstIntoGame", true);
            UserAllInfo.allInfo.settingDatas.isNeedMenuGuide = CommonUtil.GetDataBool("isNeedMenuGuide", true);
            UserAllInfo.allInfo.settingDatas.isNeedUpdateGuide = CommonUtil.GetDataBool("isNeedUpdateGuide", true);
            UserAllInfo.allInfo.settingDatas.hasGetGuideReward = CommonUtil.GetDataBool("hasGetGuideReward", false);

            UserAllInfo.allInfo.settingDatas.hasRechargeDiamond = CommonUtil.GetDataBool("hasRechargeDiamond", false);
            UserAllInfo.allInfo.settingDatas.hasBuyFirstSpree = CommonUtil.GetDataBool("hasBuyFirstSpree", false);

            // The key "isUpdateTipSee" must stay identical to the one SetLocalSettingData writes.
            UserAllInfo.allInfo.settingDatas.isUpdateTipsee = CommonUtil.GetDataBool("isUpdateTipSee", true);
            UserAllInfo.allInfo.settingDatas.isFirstTimeStart = CommonUtil.GetDataBool("isFirstTimeStart", true);
        }

        public static void SetLocalStoreData()
        {
            // Keys here must match LoadLocalStoreData exactly, or values written now are not found
            // on the next load.
            CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname, true);
            CommonUtil.SetDataInt("LoginYear", UserAllInfo.allInfo.getrwdyear, true);
            CommonUtil.SetDataInt("LoginWeekOfYear", UserAllInfo.allInfo.getrwdweek, true);
            CommonUtil.SetDataInt("LoginDayOfWeek", UserAllInfo.allInfo.getrwdday, true);
            CommonUtil.SetDataInt("LoginCount", UserAllInfo.allInfo.loginCount, true);

            CommonUtil.SetDataInt("GoldCount", UserAllInfo.allInfo.gold, true);
            CommonUtil.SetDataInt("DiamondCount", UserAllInfo.allInfo.diamond, true);
            CommonUtil.SetDataInt("IconID", UserAllInfo.allInfo.iconID, true);
            CommonUtil.SetDataFloat("Player_Level", UserAllInfo.allInfo.exe);

            CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
            CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
        }

        public static void SetLocalPropData()
        {
            for (int i = 0; i < 7; i++)
            {
                CommonUtil.SetDataInt("Prop" + i + "Count", UserAllInfo.allInfo.propDatas[i].propCount, true);
                // Same key pattern as LoadLocalPropData, for the same 7 indices.
                CommonUtil.SetDataBool("Prop" + i + "Free", UserAllInfo.allInfo.propDatas[i].isFree);
            }
        }

        public static void SetLocalWeaponData()
        {
            for (int i = 0; i < 4; i++)
            {
                CommonUtil.SetDataInt("Weapon" + i + "Count", UserAllInfo.allInfo.weaponDatas[i].weaponCount, true);
                // Weapon 0 is always stored as permanent, matching the loader.
                CommonUtil.SetDataBool("Weapon" + i + "Forever", i == 0 ? true : UserAllInfo.allInfo.weaponDatas[i].isForever);
            }
        }

        public static void SetLocalMotorData()
        {
            for (int i = 0; i < 14; i++)
            {
                // Motor 0 is always stored unlocked, matching the loader.
                CommonUtil.SetDataBool("Motor" + i + "Lock", i == 0 ? false : UserAllInfo.allInfo.motorDatas[i].isLock);
                CommonUtil.SetDataInt("Motor" + i + "HiredTimes", UserAllInfo.allInfo.motorDatas[i].hiredTimes, true);
                // Stored for completeness, but the loader derives isHired from HiredTimes for
                // locked motors and zeroes it for unlocked ones.
                CommonUtil.SetDataBool("Motor" + i + "Hired", UserAllInfo.allInfo.motorDatas[i].isHired);

                for (int j = 0; j < 4; j++)
                {
                    // Four unit grades per motor under "Motor{i}Unit{j}", as the loader reads
                    // them.
                    CommonUtil.SetDataInt("Motor" + i + "Unit" + j, UserAllInfo.allInfo.motorDatas[i].motorUnits[j].unitGrade, true);
                }
            }
            CommonUtil.SetDataInt("MotorShowIndex", UserAllInfo.allInfo.motorShowIndex, true);
        }

        public static void SetLocalLevelData()
        {
            for (int i = 0; i < 10; i++)
            {
                //如果是新赛季的话则加锁
                CommonUtil.SetDataBool("Season" + i + "Lock", i == 0 ? false : UserAllInfo.allInfo.seasonDatas[i].isLock);
                for (int j = 0; j < 6; j++)
                {
                    //如果是新关卡的话初始化记录时间
                    CommonUtil.SetDataFloat("Season" + i + "Level" + j + "RecordTime", UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].recordTime);
                    CommonUtil.SetDataInt("Season" + i + "Level" + j + "Rank", UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank, true);
                    // Applies the same lock rule as the loader: a locked season stores all levels
                    // locked and level 0 of an open season is stored unlocked.
                    CommonUtil.SetDataBool("Season" + i + "Level" + j + "Lock", UserAllInfo.allInfo.seasonDatas[i].isLock ? true : (j == 0 ? false : UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].isLock));
                    CommonUtil.SetDataBool("Season" + i + "Level" + j + "New", UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].isNew);

                    for (int n = 0; n < 2; n++)
                    {
                        // Task flags use the same keys the loader counts stars from.
                        CommonUtil.SetDataBool("Season" + i + "Level" + j + "Task" + n, UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].tasks[n].isFinished);
                    }
                }
            }
            // The show index is written once after all seasons.
            CommonUtil.SetDataInt("SeasonShowIndex", UserAllInfo.allInfo.seasonShowIndex, true);
        }

        public static void SetLocalMissionData()
        {
            for (int i = 0; i < 10; i++)
            {
                // Mission state is stored as its int value and cast back by the loader.
                CommonUtil.SetDataInt("Mission" + i + "Level", UserAllInfo.allInfo.missionDatas[i].missionLevel, true);
                CommonUtil.SetDataInt("Mission" + i + "Count", UserAllInfo.allInfo.missionDatas[i].exeCount, true);
                CommonUtil.SetDataInt("Mission" + i + "State", (int)UserAllInfo.allInfo.missionDatas[i].state, true);
            }
        }

        public static void SetLocalSettingData()
        {
            // Writes the flag that GetAllInfo's FirstIntoGameChange(false) has just set, so later
            // launches skip the full download.
            CommonUtil.SetDataBool("isFirstIntoGame", UserAllInfo.allInfo.settingDatas.isFirstIntoGame);
            Debug.Log("Set : " + UserAllInfo.allInfo.settingDatas.isNeedMenuGuide);
            CommonUtil.SetDataBool("isNeedMenuGuide", UserAllInfo.allInfo.settingDatas.isNeedMenuGuide);
            CommonUtil.SetDataBool("isNeedUpdateGuide", UserAllInfo.allInfo.settingDatas.isNeedUpdateGuide);
            CommonUtil.SetDataBool("hasGetGuideReward", UserAllInfo.allInfo.settingDatas.hasGetGuideReward);

            CommonUtil.SetDataBool("hasBuyFirstSpree", UserAllInfo.allInfo.settingDatas.hasBuyFirstSpree);
            CommonUtil.SetDataBool("hasRechargeDiamond", UserAllInfo.allInfo.settingDatas.hasRechargeDiamond);

            CommonUtil.SetDataBool("isUpdateTipSee", UserAllInfo.allInfo.settingDatas.isUpdateTipsee);
            CommonUtil.SetDataBool("isFirstTimeStart", UserAllInfo.allInfo.settingDatas.isFirstTimeStart);
        }

        public static void SetLocalMissionCount()
        {
            // Writes the mission counters under their own keys, after all other data in
            // SetLocalData.
            CommonUtil.SetDataInt("PassLevelCount", UserAllInfo.allInfo.missionCount.passLevelCount, true);
            CommonUtil.SetDataInt("UpdateMotorCount", UserAllInfo.allInfo.missionCount.updateMotorCount, true);
            CommonUtil.SetDataInt("CoinGetCount", UserAllInfo.allInfo.missionCount.coinGetCount, true);
            CommonUtil.SetDataInt("RollerCount", UserAllInfo.allInfo.missionCount.rollerCount, true);
            CommonUtil.SetDataInt("SpiralCount", UserAllInfo.allInfo.missionCount.spiralCount, true);
            CommonUtil.SetDataInt("KnockedCount", UserAllInfo.allInfo.missionCount.knockedCount, true);
            CommonUtil.SetDataInt("BuyPropCount", UserAllInfo.allInfo.missionCount.buyPropCount, true);
        }
        #endregion
    }
}
