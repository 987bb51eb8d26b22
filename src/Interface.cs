/*
 * Connects the game's screens to a remote server through WebManager's queue, and keeps player
 * state in step across two in-memory stores (UserAllInfo.allInfo and GameData) and CommonUtil's
 * local storage. Most change methods set values in both stores, save them, call ondone(true) at
 * once, and queue one request only when isNetworkConnected is true and GameData.IsNeedPost is
 * false. If that request does not come back AllSuccess, recovery passes to
 * Client.ClientLogin.TryInvokePostAllInfo. Query, competition and lottery methods can show a
 * NetworkWaiting dialog. When IsNeedPost is true they run ClientLogin.TryToPostAllData first and
 * queue their own request only after AllSuccess. Awake must run before any network check, because
 * it sets the static instance.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Every public method is static and shares static state. The component exists so that Unity calls
/// Awake, which picks the server url, publishes timeOut and registers the instance.
/// </summary>
public class Interface : MonoBehaviour
{
    public static UICamera Camera;
    /// <summary>
    /// Records the unscaled time at which ShowWaiting last opened the NetworkWaiting dialog. It is
    /// written only when the dialog opens and is not reset when it closes, so it always holds the
    /// most recent opening time.
    /// </summary>
    public static float timeNow = 0;
    /// <summary>
    /// Assigned in Awake. isNetworkConnected reads isTestNoConnect through it, so any change method
    /// that reaches the network check before Awake has run throws a NullReferenceException.
    /// </summary>
    public static Interface instance;
    /// <summary>
    /// Empty until Awake copies one of the three inspector URL fields into it. Every instance of
    /// the component writes the same static field, so the last Awake to run decides the value.
    /// </summary>
    public static string url = "";
    /// <summary>
    /// Unity does not serialize static fields, so the inspector cannot change this value. Awake
    /// forwards it, 5 unless changed in code, to GameData.timeOut. A later change here is not
    /// forwarded.
    /// </summary>
    public static float timeOut = 5;
    /// <summary>
    /// Overwritten with the item returned by WebManager.Ins.AddItem whenever a method assigns a new
    /// request. The account methods queue items without assigning them here, so the field holds the
    /// last assigned item, not the last one queued.
    /// </summary>
    public static WebItem webItem = new WebItem();

    /// <summary>
    /// When true, isNetworkConnected reports no connection whatever the platform says. Every change
    /// method then stops after its local save and queues nothing, which lets offline behaviour be
    /// tested on a connected device.
    /// </summary>
    public bool isTestNoConnect;
    public bool isDebug;
    /// <summary>
    /// Selects iOSProductURL over AndroidProductURL, but only when isDebug is false, because Awake
    /// checks the debug flag first.
    /// </summary>
    public bool isIOS;

    /// <summary>
    /// Exactly one of these three addresses becomes the static url in Awake: DebugURL if isDebug is
    /// set, then iOSProductURL if isIOS is set, otherwise AndroidProductURL.
    /// </summary>
    public string DebugURL = string.Empty;
    public string AndroidProductURL = string.Empty;
    public string iOSProductURL = string.Empty;

    /// <summary>
    /// With isDebug and isIOS both true, the debug address wins. If every flag is false the Android
    /// address is used, even when it is empty.
    /// </summary>
    void Awake()
    {
        if (isDebug)
        {
            url = DebugURL;
        }
        else if (isIOS)
        {
            url = iOSProductURL;
        }
        else
        {
            url = AndroidProductURL;
        }

        instance = this;
        // Copies the static timeout into GameData so other code can read it. The copy happens only
        // here, so GameData keeps the value seen at Awake.
        GameData.timeOut = timeOut;
    }

    /// <summary>
    /// Calls the Java static isNetworkConnected on the Android helper class named below, through
    /// JNI, on every call with no caching. The using block disposes the AndroidJavaClass handle
    /// once the answer has been read.
    /// </summary>
    static public bool isNetworkConnected()
    {
        bool ret = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.evlero.Common.CommonUtil"))
        {
            ret = jc.CallStatic<bool>("isNetworkConnected");
        }
        // The test override is checked only after the native call, so the JNI call still runs when
        // the flag is set. The flag can force false but never true.
        if (instance.isTestNoConnect)
            return false;
        return ret;
    }

    /// <summary>
    /// Opens or closes the NetworkWaiting dialog through DialogRootController's singleton. Before
    /// that controller exists, both showing and hiding are silently skipped, and timeNow is not
    /// updated.
    /// </summary>
    static public void ShowWaiting(bool isShow)
    {
        if (DialogRootController.instance == null)
            return;
        if (isShow)
        {
            // Unscaled time is used so that pausing the game through Time.timeScale does not stop
            // or skew the recorded timestamp.
            timeNow = Time.unscaledTime;
            DialogRootController.instance.ShowDialog(DialogType.NetworkWaiting);
        }
        else
        {
            // Only a NetworkWaiting dialog on top is closed, so a different dialog opened
            // meanwhile survives. The request methods call ShowWaiting(isNeedWait) at their start,
            // so a call with isNeedWait false also closes any waiting dialog an earlier request
            // left open.
            if (DialogRootController.instance.CurrentType() == DialogType.NetworkWaiting)
                DialogRootController.instance.CloseDialog();
        }

    }

    #region Diamond Click Post
    /// <summary>
    /// The caller passes the new absolute diamond and gold balances, not the amounts spent or
    /// gained. Each chained assignment writes GameData first and then copies the same number into
    /// UserAllInfo, and both values are saved under DiamondCount and GoldCount.
    /// </summary>
    static public void DiamondBuyGold(int diamond, int gold, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
        UserAllInfo.allInfo.gold = GameData.goldCount = gold;

        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataInt("GoldCount", gold, true);

        // ondone receives true right after the local save, before and regardless of any request.
        // Callers therefore never learn about a failed upload through this callback.
        if (ondone != null) ondone(true);

        // Offline, the change lives only in memory and local storage, and nothing is queued for
        // later here. The change reaches the server only through a later full upload elsewhere.
        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // The item is queued with A, P and M set as shown. P holds the two balances in
            // parameter order, so DiamondBuyGold(50, 1200) sends [50, 1200].
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "DiamondBuyGold",
                    P = new JArray(diamond, gold),
                    M = "User",
                    Callback = callback =>
                    {
                        // Any CallBackType other than AllSuccess hands the outcome to
                        // ClientLogin.TryInvokePostAllInfo. A successful response needs no further
                        // handling, and nothing is rolled back locally either way.
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Sets gold to an absolute value in both stores and under GoldCount. It also sets
    /// RewardDate.hasGetReward to true on every call, whatever the amount, so it should not be used
    /// for gold changes that must leave that flag alone.
    /// </summary>
    static public void GoldChange(int gold, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.gold = GameData.goldCount = gold;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        RewardDate.hasGetReward = true;

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P holds only the new balance, so GoldChange(1500) sends [1500]. The RewardDate flag
            // is not part of the request.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "GoldChange",
                    P = new JArray(gold),
                    M = "User",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// The diamond-only counterpart of GoldChange. It writes DiamondCount and both in-memory
    /// diamond fields and leaves RewardDate untouched.
    /// </summary>
    static public void DiamondChange(int diamond, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P holds the single new balance. Failure recovery is the same ClientLogin fallback as
            // the other change requests.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "DiamondChange",
                    P = new JArray(diamond),
                    M = "User",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Stores the login count and the three getReward date parts in allInfo's loginCount,
    /// getrwdyear, getrwdweek and getrwdday, and under four Login keys. GameData is not written by
    /// this method.
    /// </summary>
    static public void LoginCountChange(int logincount, int getRewardYear, int getRewardWeekOfYear, int getRewardDayOfWeek, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.loginCount = logincount;
        UserAllInfo.allInfo.getrwdyear = getRewardYear;
        UserAllInfo.allInfo.getrwdweek = getRewardWeekOfYear;
        UserAllInfo.allInfo.getrwdday = getRewardDayOfWeek;

        CommonUtil.SetDataInt("LoginCount", logincount, true);
        CommonUtil.SetDataInt("LoginYear", getRewardYear, true);
        CommonUtil.SetDataInt("LoginWeekOfYear", getRewardWeekOfYear, true);
        CommonUtil.SetDataInt("LoginDayOfWeek", getRewardDayOfWeek, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // The four values go out in parameter order: count, year, week of year, day of week.
            // The server response is not read back into any field.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "LoginCountChange",
                    P = new JArray(logincount, getRewardYear, getRewardWeekOfYear, getRewardDayOfWeek),
                    M = "User",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Unlike the change methods, GetTime has no isNetworkConnected check and no local write before
    /// the request. When IsNeedPost is true it reports success at once and sends nothing, so the
    /// login date fields keep their previous values.
    /// </summary>
    static public void GetTime(Action<bool> ondone = null)
    {
        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == true)
        {
            if (ondone != null) ondone(true);
            return;
        }

        // The request is queued even when the device is offline; the outcome then arrives through
        // the callback's Success flag.
        webItem = WebManager.Ins.AddItem
          (new WebItem
            {
                A = "GetTime",
                P = new JArray(),
                M = "User",
                Callback = callback =>
                {
                    // On success the result's year, week and day go into loginYear,
                    // loginWeekOfYear and loginDayOfWeek. These are separate fields from the
                    // getrwd values that LoginCountChange writes.
                    if (callback.Success)
                    {
                        // {"result":{"year":2015,"week":13,"day":5},"Code":10000,"Success":true}
                        JObject json = JObject.Parse(callback.content);
                        // Each value is turned back into JSON text and deserialized as an int. A
                        // missing key makes ToString throw on null, which leaves the fields half
                        // set and ondone uncalled.
                        int yearData = JsonConvert.DeserializeObject<int>(json["result"]["year"].ToString());
                        int weekData = JsonConvert.DeserializeObject<int>(json["result"]["week"].ToString());
                        int dayData = JsonConvert.DeserializeObject<int>(json["result"]["day"].ToString());
                        UserAllInfo.allInfo.loginYear = yearData;
                        UserAllInfo.allInfo.loginWeekOfYear = weekData;
                        UserAllInfo.allInfo.loginDayOfWeek = dayData;
                    }

                    // ondone always receives true, including after a failed request, so a caller
                    // cannot tell from this argument whether the date fields were refreshed.
                    if (ondone != null) ondone(true);
                }
            });
    }

    /// <summary>
    /// Applies the icon id and the new diamond balance together and saves them under IconID and
    /// DiamondCount. P puts diamond first and id second, the reverse of the order in which they are
    /// stored.
    /// </summary>
    static public void ChangeIcon(int diamond, int id, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.iconID = id;
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
        CommonUtil.SetDataInt("IconID", id, true);
        CommonUtil.SetDataInt("DiamondCount", diamond, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "ChangeIcon",
                    P = new JArray(diamond, id),
                    M = "User",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion

    #region Setting Click Post
    /// <summary>
    /// A one-way flag: this method can only set hasRechargeDiamond to true, in settingDatas,
    /// GameData and storage. The request's A is PostConsume and its P array is empty.
    /// </summary>
    static public void HasRechargeDiamond(Action<bool> ondone = null)
    {
        bool value;
        // The assignment writes settingDatas and sets the local value, which then carries the same
        // true into GameData.
        UserAllInfo.allInfo.settingDatas.hasRechargeDiamond = value = true;
        GameData.hasRechargeDiamond = value;
        CommonUtil.SetDataBool("hasRechargeDiamond", true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "PostConsume",
                    P = new JArray(),
                    M = "User",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Writes b into settingDatas, GameData and the isNeedMenuGuide key. Requests in this region
    /// use M = "Setting" where the currency methods use "User".
    /// </summary>
    static public void NeedMenuGuideChange(bool b, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.settingDatas.isNeedMenuGuide = GameData.isNeedMenuGuide = b;
        CommonUtil.SetDataBool("isNeedMenuGuide", b);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P carries only the flag. The callback leaves settings alone whatever the outcome and
            // passes non-AllSuccess results to ClientLogin.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "NeedMenuGuideChange",
                    P = new JArray(b),
                    M = "Setting",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Same flow as NeedMenuGuideChange for the update-guide flag, stored under isNeedUpdateGuide
    /// and sent as [b].
    /// </summary>
    static public void NeedUpdateGuideChange(bool b, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.settingDatas.isNeedUpdateGuide = GameData.isNeedUpdateGuide = b;
        CommonUtil.SetDataBool("isNeedUpdateGuide", b);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "NeedUpdateGuideChange",
                    P = new JArray(b),
                    M = "Setting",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Only the boolean is applied and saved locally, under hasGetGuideReward. gold and diamond
    /// pass straight into P as [b, gold, diamond] without changing the local balances, which must
    /// be updated separately if needed.
    /// </summary>
    static public void GetGuideRewardChange(bool b, int gold, int diamond, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.settingDatas.hasGetGuideReward = GameData.hasGetGuideReward = b;
        CommonUtil.SetDataBool("hasGetGuideReward", b);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "GetGuideRewardChange",
                    P = new JArray(b, gold, diamond),
                    M = "Setting",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// The settingDatas field is spelled isUpdateTipsee, while GameData's field and the storage key
    /// use isUpdateTipSee. Search for both spellings when renaming.
    /// </summary>
    static public void UpdateTipseeChange(bool b, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.settingDatas.isUpdateTipsee = GameData.isUpdateTipSee = b;
        CommonUtil.SetDataBool("isUpdateTipSee", b);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "UpdateTipseeChange",
                    P = new JArray(b),
                    M = "Setting",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Stores b as the first-entry flag in settingDatas, GameData and the isFirstIntoGame key, then
    /// follows the usual report, connection check and conditional request.
    /// </summary>
    static public void FirstIntoGameChange(bool b, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.settingDatas.isFirstIntoGame = GameData.isFirstIntoGame = b;
        CommonUtil.SetDataBool("isFirstIntoGame", b);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "FirstIntoGameChange",
                    P = new JArray(b),
                    M = "Setting",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion

    #region Prop Click Post
    /// <summary>
    /// Sets one prop slot to an absolute count. index must be valid in both
    /// UserAllInfo.allInfo.propDatas and GameData.propDatas; otherwise the first assignment throws
    /// before anything is saved, reported or sent.
    /// </summary>
    static public void PropCountChange(int index,int propcount, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.propDatas[index].propCount = GameData.propDatas[index].propCount = propcount;
        // The key is built by string concatenation: index 3 gives Prop3Count. The spree methods
        // below write the same keys, so both paths share one stored count per slot.
        CommonUtil.SetDataInt("Prop" + index + "Count", propcount, true);
        
        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // Prop and weapon requests use M = "Weapon". P is [index, propcount].
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "PropCountChange",
                    P = new JArray(index, propcount),
                    M = "Weapon",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Updates a prop's count and its free flag together. The flag is saved under Prop{index}Free,
    /// so index 2 gives Prop2Free, and P is [index, b, propcount].
    /// </summary>
    static public void PropFree(int index, bool b,int propcount, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.propDatas[index].propCount = GameData.propDatas[index].propCount = propcount;
        UserAllInfo.allInfo.propDatas[index].isFree = GameData.propDatas[index].isFree = b;
        CommonUtil.SetDataInt("Prop" + index + "Count", propcount, true);
        CommonUtil.SetDataBool("Prop" + index + "Free", b);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "PropFree",
                    P = new JArray(index, b, propcount),
                    M = "Weapon",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Both the gold balance and the prop count are absolute results computed by the caller. No
    /// arithmetic happens here, so the caller must pass the after-purchase values.
    /// </summary>
    static public void GoldBuyProp(int propindex, int propcount,int gold, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.gold = GameData.goldCount = gold;
        UserAllInfo.allInfo.propDatas[propindex].propCount = GameData.propDatas[propindex].propCount = propcount;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("Prop" + propindex + "Count", propcount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P order matches the parameters: [propindex, propcount, gold]. GoldBuyProp(4, 7, 300)
            // sends [4, 7, 300].
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "GoldBuyProp",
                    P = new JArray(propindex, propcount, gold),
                    M = "Weapon",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// The diamond counterpart of GoldBuyProp. It saves DiamondCount and Prop{propindex}Count and
    /// sends [propindex, propcount, diamond].
    /// </summary>
    static public void DiamondBuyProp(int propindex, int propcount, int diamond, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
        UserAllInfo.allInfo.propDatas[propindex].propCount = GameData.propDatas[propindex].propCount = propcount;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataInt("Prop" + propindex + "Count", propcount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "DiamondBuyProp",
                    P = new JArray(propindex, propcount,diamond),
                    M = "Weapon",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion

    #region Weapon Click Post
    /// <summary>
    /// Sets one weapon slot's count and the gold balance as absolute values, saved under GoldCount
    /// and Weapon{index}Count, so slot 3 is Weapon3Count.
    /// </summary>
    static public void GoldBuyWeapon(int weaponindex, int weaponcount, int gold, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.gold = GameData.goldCount = gold;

        UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount = weaponcount;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("Weapon" + weaponindex + "Count", weaponcount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P is [weaponindex, weaponcount, gold]. Any response other than AllSuccess leads to
            // ClientLogin's full-upload attempt.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "GoldBuyWeapon",
                    P = new JArray(weaponindex, weaponcount,gold),
                    M = "Weapon",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Diamond version of GoldBuyWeapon with identical key scheme and P layout, diamond in the last
    /// position.
    /// </summary>
    static public void DiamondBuyWeapon(int weaponindex, int weaponcount, int diamond, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;

        UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount = weaponcount;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataInt("Weapon" + weaponindex + "Count", weaponcount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "DiamondBuyWeapon",
                    P = new JArray(weaponindex, weaponcount,diamond),
                    M = "Weapon",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Sets a weapon slot's count without touching any balance. It writes the same
    /// Weapon{index}Count key as the purchase methods and the spree bundles.
    /// </summary>
    static public void WeaponCountChange(int index, int weaponcount, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.weaponDatas[index].weaponCount = GameData.weaponDatas[index].weaponCount = weaponcount;
        CommonUtil.SetDataInt("Weapon" + index + "Count", weaponcount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "WeaponCountChange",
                    P = new JArray(index, weaponcount),
                    M = "Weapon",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion

    #region Motor Click Post
    /// <summary>
    /// Unlocks the motor by setting isLock to false and also resets isHired to false, in both
    /// stores and under Motor{index}Lock and Motor{index}Hired. The parameter order is (gold,
    /// index), while P below is [index, false, gold].
    /// </summary>
    static public void GoldUnlockMotor(int gold, int index,Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.gold = GameData.goldCount = gold;
        UserAllInfo.allInfo.motorDatas[index].isLock = GameData.motorDatas[index].isLock = false;
        UserAllInfo.allInfo.motorDatas[index].isHired = GameData.motorDatas[index].isHired = false;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataBool("Motor" + index + "Lock", false);
        CommonUtil.SetDataBool("Motor" + index + "Hired", false);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // The middle element of P is the literal false, the lock state just applied. The hire
            // flag that was reset is not sent.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "GoldUnlockMotor",
                    P = new JArray(index, false, gold),
                    M = "Motor",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Diamond version of GoldUnlockMotor. It makes the same lock and hire resets and sends [index,
    /// false, diamond].
    /// </summary>
    static public void DiamondUnlockMotor(int diamond,int index ,Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
        UserAllInfo.allInfo.motorDatas[index].isLock = GameData.motorDatas[index].isLock = false;
        UserAllInfo.allInfo.motorDatas[index].isHired = GameData.motorDatas[index].isHired = false;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataBool("Motor" + index + "Lock", false);
        CommonUtil.SetDataBool("Motor" + index + "Hired", false);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "DiamondUnlockMotor",
                    P = new JArray(index, false, diamond),
                    M = "Motor",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// A hiredtimes below zero is clamped to 0 first. isHired is then derived from hiredtimes &gt;
    /// 0, so the count alone decides the flag in both stores and in storage.
    /// </summary>
    static public void MotorHired(int gold, int index, int hiredtimes, Action<bool> ondone = null)
    {
        if (hiredtimes < 0)
            hiredtimes = 0;
        UserAllInfo.allInfo.gold = GameData.goldCount = gold;
        UserAllInfo.allInfo.motorDatas[index].isHired = GameData.motorDatas[index].isHired = hiredtimes > 0;
        UserAllInfo.allInfo.motorDatas[index].hiredTimes = GameData.motorDatas[index].hiredTimes = hiredtimes;
        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataBool("Motor" + index + "Hired", hiredtimes > 0);
        CommonUtil.SetDataInt("Motor" + index + "HiredTimes", hiredtimes, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P is [index, hired, hiredtimes, !hired, gold]. Three hires give [index, true, 3,
            // false, gold]; -2 is clamped to 0 and gives [index, false, 0, true, gold].
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "MotorHired",
                    P = new JArray(index,hiredtimes>0,hiredtimes,hiredtimes>0?false:true,gold),
                    M = "Motor",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Sets one unit's grade on one motor, together with absolute gold and diamond balances. The
    /// grade key has no suffix, so motor 2, unit 1 is saved as Motor2Unit1.
    /// </summary>
    static public void MotorUnitLevelUp(int motorindex, int unitindex, int grade, int gold,int diamond, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.gold = GameData.goldCount = gold;
        UserAllInfo.allInfo.motorDatas[motorindex].motorUnits[unitindex].unitGrade = GameData.motorDatas[motorindex].motorUnits[unitindex].unitGrade = grade;
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;

        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("Motor" + motorindex + "Unit" + unitindex, grade, true);
        CommonUtil.SetDataInt("DiamondCount", diamond, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P sends all five values in parameter order. Both balances go out even when only one
            // of them changed.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "MotorUnitLevelUp",
                    P = new JArray(motorindex,unitindex,grade,gold,diamond),
                    M = "Motor",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Sets units 0 to 3 of the given motor to grade 5 whatever their current grades. Those four
    /// unit entries must exist in both stores, or the loop throws partway after saving some units.
    /// </summary>
    static public void AllMotorUnitsLevelUpUseDiamond(int motorindex,int diamondCount,Action<bool> ondone = null)
    {
        for (int i = 0; i < 4; i++)
        {
            UserAllInfo.allInfo.motorDatas[motorindex].motorUnits[i].unitGrade = GameData.motorDatas[motorindex].motorUnits[i].unitGrade = 5;
            CommonUtil.SetDataInt("Motor" + motorindex + "Unit" + i,5, true);
        }
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamondCount;
        CommonUtil.SetDataInt("DiamondCount", diamondCount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P carries only motorindex and the new diamond balance. The grade of 5 is not sent,
            // and the caller must know that value.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "AllMotorUnitsLevelUpUseDiamond",
                    P = new JArray(motorindex, diamondCount),
                    M = "Motor",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion

    #region Mission Click Post
    /// <summary>
    /// The enum is saved as its int value under Mission{index}State, while P receives the
    /// MissionState value itself.
    /// </summary>
    static public void MissionStateChange(int index, MissionState state, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.missionDatas[index].state = GameData.missionDatas[index].state = state;
        CommonUtil.SetDataInt("Mission" + index + "State", (int)state, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "MissionStateChange",
                    P = new JArray(index, state),
                    M = "Mission",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Writes state, exeCount and missionLevel together, under Mission{index}State,
    /// Mission{index}Level and Mission{index}Count. P is [index, level, execount, state], a
    /// different order from the parameters.
    /// </summary>
    static public void MissionChange(int index, int level,int execount, MissionState state,Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.missionDatas[index].state = GameData.missionDatas[index].state = state;
        UserAllInfo.allInfo.missionDatas[index].exeCount = GameData.missionDatas[index].exeCount = execount;
        UserAllInfo.allInfo.missionDatas[index].missionLevel = GameData.missionDatas[index].missionLevel = level;
        
        CommonUtil.SetDataInt("Mission" + index + "State", (int)state, true);
        CommonUtil.SetDataInt("Mission" + index + "Level", level, true);
        CommonUtil.SetDataInt("Mission" + index + "Count",execount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "MissionChange",
                    P = new JArray(index,level,execount, state),
                    M = "Mission",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion

    #region Season and Checkpoint Click Post
    /// <summary>
    /// Unlocks the season and its level 0 and marks that level as new. No other level's flags
    /// change, and P is [seasonindex, false, diamond].
    /// </summary>
    static public void UnlockSeason(int seasonindex, int diamond, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
        UserAllInfo.allInfo.seasonDatas[seasonindex].isLock = GameData.seasonDatas[seasonindex].isLock = false;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[0].isLock = GameData.seasonDatas[seasonindex].levelDatas[0].isLock = false;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[0].isNew = GameData.seasonDatas[seasonindex].levelDatas[0].isNew = true;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataBool("Season" + seasonindex + "Lock", false);
        // The level key joins season and level numbers: season 4 gives Season4Level0Lock, and the
        // next line's Season4Level0New.
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + 0 + "Lock", false);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + 0 + "New", true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "UnlockSeason",
                    P = new JArray(seasonindex, false, diamond),
                    M = "Season",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Unlocks one level and marks it new, without touching the season's own lock flag. P is
    /// [seasonindex, checkpointindex, false, diamond].
    /// </summary>
    static public void UnlockCheckpoint(int seasonindex, int checkpointindex, int diamond, Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].isLock = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isLock = false;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = true;
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Lock", false);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "New", true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "UnlockCheckpoint",
                    P = new JArray(seasonindex,checkpointindex , false, diamond),
                    M = "Season",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Records a finished level: both balances, the rank, the record time and two task flags. It
    /// then recounts stars across every season and clears the level's isNew flag, all before
    /// ondone(true) and the optional request.
    /// </summary>
    static public void CheckpointEnd(int seasonindex, int checkpointindex,int gold,int diamond,int playerrank,float recordtime, int motorindex,
        int weaponindex, bool task1,bool task2, Action<bool> ondone = null)
    {
        // Copies prop slots 1 to 6 from GameData into UserAllInfo and writes 0 wherever GameData
        // holds a negative count. GameData keeps its original value. Slot 0 is not copied, and
        // these copies are what P sends later.
        for(int i = 1;i < 7;i++)
            UserAllInfo.allInfo.propDatas[i].propCount = GameData.propDatas[i].propCount < 0 ? 0 : GameData.propDatas[i].propCount;
        UserAllInfo.allInfo.gold = GameData.goldCount = gold;

        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;

        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].playerRank = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].playerRank = playerrank;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].recordTime = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].recordTime = recordtime;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[0].isFinished = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[0].isFinished = task1;
        UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[1].isFinished = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].tasks[1].isFinished = task2;

        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("DiamondCount", diamond, true);
        CommonUtil.SetDataInt("Season" + seasonindex + "Level" + checkpointindex + "Rank", playerrank, true);
        // The record time is a float saved through SetDataFloat. The integer values use SetDataInt
        // with its extra true argument.
        CommonUtil.SetDataFloat("Season" + seasonindex + "Level" + checkpointindex + "RecordTime", recordtime);
        // Task keys end with the task index: season 0, level 2 gives Season0Level2Task0 and
        // Season0Level2Task1.
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Task" + 0, task1);
        CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "Task" + 1, task2);

        // 重新计算首页显示的星星数
        GameData.allStarCount = 0;
        // Full recount over 10 seasons of 6 levels each, so both stores' seasonDatas and
        // levelDatas must have at least those sizes. The recount is repeated on every call, not
        // updated incrementally.
        for (int i = 0; i < 10; i++)
        {
            // Season totals are reset before summing, so running this method again does not count
            // the same stars twice.
            GameData.seasonDatas[i].starCount = 0;
            for (int j = 0; j < 6; j++)
            {
                GameData.seasonDatas[i].levelDatas[j].starCount = 0;
                // A rank of 1 to 3 earns 4 minus rank stars (rank 1 gives 3, rank 3 gives 1), and
                // any other rank, including 0, earns none. Rank is read from UserAllInfo here, but
                // task flags come from GameData; for the level just finished both were set to the
                // same values above.
                GameData.seasonDatas[i].levelDatas[j].starCount = UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank <= 3 && UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank >= 1 ? 4 - UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank : 0;
                // Each finished task adds one star, so a level earns at most 5. Rank 2 with one
                // task done gives 3, and the overall maximum is 300.
                GameData.seasonDatas[i].levelDatas[j].starCount +=
                    (GameData.seasonDatas[i].levelDatas[j].tasks[0].isFinished ? 1 : 0) + (GameData.seasonDatas[i].levelDatas[j].tasks[1].isFinished ? 1 : 0);

                GameData.seasonDatas[i].starCount += GameData.seasonDatas[i].levelDatas[j].starCount;
            }
            GameData.allStarCount += GameData.seasonDatas[i].starCount;
        }

            // Only the grand total goes into UserAllInfo. Per-season and per-level star counts
            // exist only in GameData.
            UserAllInfo.allInfo.allStarCount = GameData.allStarCount;

        // isNew is cleared in both stores and storage once the level has been played. A level that
        // was not new is left untouched.
        if (GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew == true)
        {
            UserAllInfo.allInfo.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = GameData.seasonDatas[seasonindex].levelDatas[checkpointindex].isNew = false;
            CommonUtil.SetDataBool("Season" + seasonindex + "Level" + checkpointindex + "New", false);
        }
        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P is long and positional: season, level, gold, rank, record time, both tasks, prop
            // slots 1 to 5, then motor index, its hiredTimes, weapon index, its count, the motor's
            // isLock, prop slot 6, and diamond last. Any change must keep this order.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "CheckpointEnd",
                    P = new JArray(seasonindex, checkpointindex,gold,playerrank,recordtime,task1,task2,UserAllInfo.allInfo.propDatas[1].propCount,UserAllInfo.allInfo.propDatas[2].propCount,
                        UserAllInfo.allInfo.propDatas[3].propCount,UserAllInfo.allInfo.propDatas[4].propCount,UserAllInfo.allInfo.propDatas[5].propCount,
                        motorindex,UserAllInfo.allInfo.motorDatas[motorindex].hiredTimes,weaponindex,UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount,
                        UserAllInfo.allInfo.motorDatas[motorindex].isLock,UserAllInfo.allInfo.propDatas[6].propCount,diamond),
                    M = "Season",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion

    #region Spree Click Post
    /// <summary>
    /// Adds fixed amounts rather than setting totals: 288 diamonds, 9999 gold and 20 each to prop
    /// slots 1 and 6. It also unlocks seasons 1 and 2 with their first levels and sets
    /// hasBuyFirstSpree. Calling it twice adds the amounts twice.
    /// </summary>
    static public void BuyFirstSpree(Action<bool> ondone = null)
    {
        // The compound assignment updates GameData, and its result is copied to UserAllInfo, so
        // both hold the same new total: 100 diamonds become 388 in each.
        UserAllInfo.allInfo.diamond = GameData.diamondCount += 288;

        UserAllInfo.allInfo.gold = GameData.goldCount += 9999;

        UserAllInfo.allInfo.propDatas[1].propCount = GameData.propDatas[1].propCount += 20;

        UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount += 20;
        // b carries the true from settingDatas into GameData, the same pattern HasRechargeDiamond
        // uses.
        bool b;
        UserAllInfo.allInfo.seasonDatas[1].isLock = GameData.seasonDatas[1].isLock = false;
        UserAllInfo.allInfo.seasonDatas[1].levelDatas[0].isLock = GameData.seasonDatas[1].levelDatas[0].isLock = false;
        UserAllInfo.allInfo.seasonDatas[2].isLock = GameData.seasonDatas[2].isLock = false;
        UserAllInfo.allInfo.seasonDatas[2].levelDatas[0].isLock = GameData.seasonDatas[2].levelDatas[0].isLock = false;
        UserAllInfo.allInfo.settingDatas.hasBuyFirstSpree = b =true;
        GameData.hasBuyFirstSpree = b;

        // Saved values are read back from GameData after the additions, so storage holds the
        // totals, not the added amounts.
        CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount, true);

        CommonUtil.SetDataInt("GoldCount", GameData.goldCount, true);

        CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount, true);

        CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);

        CommonUtil.SetDataBool("Season" + 1 + "Lock", false);
        CommonUtil.SetDataBool("Season" + 1 + "Level" + 0 + "Lock", false);

        CommonUtil.SetDataBool("Season" + 2 + "Lock", false);
        CommonUtil.SetDataBool("Season" + 2 + "Level" + 0 + "Lock", false);

        CommonUtil.SetDataBool("hasBuyFirstSpree", true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // Unlike the single-field change methods, P carries resulting totals and flags read
            // from UserAllInfo: diamond, gold, prop 1 and 6 counts, four lock flags and
            // hasBuyFirstSpree. The lock flags are always false here.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "BuyFirstSpree",
                    P = new JArray(UserAllInfo.allInfo.diamond, UserAllInfo.allInfo.gold, UserAllInfo.allInfo.propDatas[1].propCount,
                        UserAllInfo.allInfo.propDatas[6].propCount, UserAllInfo.allInfo.seasonDatas[1].isLock, UserAllInfo.allInfo.seasonDatas[1].levelDatas[0].isLock,
                        UserAllInfo.allInfo.seasonDatas[2].isLock, UserAllInfo.allInfo.seasonDatas[2].levelDatas[0].isLock, UserAllInfo.allInfo.settingDatas.hasBuyFirstSpree),
                    M = "Spree",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Adds 399 diamonds, 15999 gold, 150 to prop slot 6 and 150 to weapon slot 3, and unlocks
    /// seasons 1 to 5 with their first levels.
    /// </summary>
    static public void BuyBigSpree(Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount += 399;

        UserAllInfo.allInfo.gold = GameData.goldCount += 15999;

        UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount += 150;
        UserAllInfo.allInfo.weaponDatas[3].weaponCount = GameData.weaponDatas[3].weaponCount += 150;

        // The loop saves each lock as soon as it is cleared, while the balances are saved after
        // it. The request below sends the four totals only, with no lock flags.
        for (int i = 1; i < 6; i++)
        {
            UserAllInfo.allInfo.seasonDatas[i].isLock = GameData.seasonDatas[i].isLock = false;
            CommonUtil.SetDataBool("Season" + i + "Lock", false);
            UserAllInfo.allInfo.seasonDatas[i].levelDatas[0].isLock = GameData.seasonDatas[i].levelDatas[0].isLock = false;
            CommonUtil.SetDataBool("Season" + i + "Level" + 0 + "Lock", false);

        }

        CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount, true);

        CommonUtil.SetDataInt("GoldCount", GameData.goldCount, true);

        CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);

        CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount, true);
      

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "BuyBigSpree",
                       P = new JArray(UserAllInfo.allInfo.diamond, UserAllInfo.allInfo.gold, UserAllInfo.allInfo.propDatas[6].propCount,
                           UserAllInfo.allInfo.weaponDatas[3].weaponCount),
                       M = "Spree",
                       Callback = callback =>
                       {
                           if (callback.CallBackType != WebCallBackType.AllSuccess)
                           {
                               Client.ClientLogin.instance.TryInvokePostAllInfo();
                           }
                       }
                   });
        }
    }

    /// <summary>
    /// Adds 40 each to weapon slot 3 and prop slots 1, 5 and 6. A is set to BuyLargeSpree, not the
    /// method's name, and P orders the totals as weapon 3, prop 6, prop 1, prop 5, unlike the order
    /// of the additions.
    /// </summary>
    static public void BuyValueSpree(Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.weaponDatas[3].weaponCount = GameData.weaponDatas[3].weaponCount += 40;

        UserAllInfo.allInfo.propDatas[1].propCount = GameData.propDatas[1].propCount += 40;

        UserAllInfo.allInfo.propDatas[5].propCount = GameData.propDatas[5].propCount += 40;

        UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount += 40;

        CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount, true);

        CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount, true);

        CommonUtil.SetDataInt("Prop" + 5 + "Count", GameData.propDatas[5].propCount, true);

        CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "BuyLargeSpree",
                    P = new JArray(UserAllInfo.allInfo.weaponDatas[3].weaponCount, UserAllInfo.allInfo.propDatas[6].propCount,UserAllInfo.allInfo.propDatas[1].propCount,UserAllInfo.allInfo.propDatas[5].propCount),
                    M = "Spree",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Adds 65 to prop slot 6 and 25 each to slots 3 and 4. P lists the three new totals in that
    /// order, under A = MissileSpree.
    /// </summary>
    static public void BuyMissileSpree(Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount += 65;

        UserAllInfo.allInfo.propDatas[3].propCount = GameData.propDatas[3].propCount += 25;

        UserAllInfo.allInfo.propDatas[4].propCount = GameData.propDatas[4].propCount += 25;

        CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);

        CommonUtil.SetDataInt("Prop" + 3 + "Count", GameData.propDatas[3].propCount, true);

        CommonUtil.SetDataInt("Prop" + 4 + "Count", GameData.propDatas[4].propCount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "MissileSpree",
                    P = new JArray(UserAllInfo.allInfo.propDatas[6].propCount,UserAllInfo.allInfo.propDatas[3].propCount,UserAllInfo.allInfo.propDatas[4].propCount),
                    M = "Spree",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Adds 29999 gold, 15 to prop slot 2 and 10 each to prop slots 1 and 3. A is GoldSpree and P
    /// is [gold, prop 2, prop 1, prop 3].
    /// </summary>
    static public void BuyGoldSpree(Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.gold = GameData.goldCount += 29999;

        UserAllInfo.allInfo.propDatas[2].propCount = GameData.propDatas[2].propCount += 15;

        UserAllInfo.allInfo.propDatas[1].propCount = GameData.propDatas[1].propCount += 10;

        UserAllInfo.allInfo.propDatas[3].propCount = GameData.propDatas[3].propCount += 10;

        CommonUtil.SetDataInt("GoldCount", GameData.goldCount, true);

        CommonUtil.SetDataInt("Prop" + 2 + "Count", GameData.propDatas[2].propCount, true);

        CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount, true);

        CommonUtil.SetDataInt("Prop" + 3 + "Count", GameData.propDatas[3].propCount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "GoldSpree",
                    P = new JArray(UserAllInfo.allInfo.gold,UserAllInfo.allInfo.propDatas[2].propCount,UserAllInfo.allInfo.propDatas[1].propCount,UserAllInfo.allInfo.propDatas[3].propCount),
                    M = "Spree",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Adds 5999 gold and 30 each to weapon slots 3, 1 and 2. P puts the three weapon totals first,
    /// in that slot order, and gold last.
    /// </summary>
    static public void BuyWeaponSpree(Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.gold = GameData.goldCount += 5999;

        UserAllInfo.allInfo.weaponDatas[3].weaponCount = GameData.weaponDatas[3].weaponCount += 30;
        UserAllInfo.allInfo.weaponDatas[1].weaponCount = GameData.weaponDatas[1].weaponCount += 30;
        UserAllInfo.allInfo.weaponDatas[2].weaponCount = GameData.weaponDatas[2].weaponCount += 30;

        CommonUtil.SetDataInt("GoldCount", GameData.goldCount, true);

        CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount, true);

        CommonUtil.SetDataInt("Weapon" + 1 + "Count", GameData.weaponDatas[1].weaponCount, true);

        CommonUtil.SetDataInt("Weapon" + 2 + "Count", GameData.weaponDatas[2].weaponCount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "WeaponSpree",
                    P = new JArray(UserAllInfo.allInfo.weaponDatas[3].weaponCount, UserAllInfo.allInfo.weaponDatas[1].weaponCount, UserAllInfo.allInfo.weaponDatas[2].weaponCount, UserAllInfo.allInfo.gold),
                    M = "Spree",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Small fixed bundle: 10 diamonds, 99 gold, one weapon in slot 3 and one prop in slot 6. A
    /// player with 0 gold ends up with 99.
    /// </summary>
    static public void BuyBlessSpree(Action<bool> ondone = null)
    {
        UserAllInfo.allInfo.diamond = GameData.diamondCount += 10;

        UserAllInfo.allInfo.gold = GameData.goldCount += 99;

        UserAllInfo.allInfo.weaponDatas[3].weaponCount = GameData.weaponDatas[3].weaponCount += 1;

        UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount += 1;

        CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount, true);

        CommonUtil.SetDataInt("GoldCount", GameData.goldCount, true);

        CommonUtil.SetDataInt("Weapon" + 3 + "Count", GameData.weaponDatas[3].weaponCount, true);

        CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);


        // hasBuyBlessSpree is set on GameData and in storage only. This method makes no matching
        // UserAllInfo write, and P does not include the flag.
        GameData.hasBuyBlessSpree = true;
        CommonUtil.SetDataBool("hasBuyBlessSpree", true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "BlessSpree",
                    P = new JArray(UserAllInfo.allInfo.diamond, UserAllInfo.allInfo.gold, UserAllInfo.allInfo.weaponDatas[3].weaponCount, UserAllInfo.allInfo.propDatas[6].propCount),
                    M = "Spree",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Unlocks motor 7 with isHired false and adds 10 each to prop slots 6, 1 and 3. Storage writes
    /// the two motor flags first, then the three prop totals.
    /// </summary>
    static public void BuyMotorASpree(Action<bool> ondone = null)
    {
        // The chain runs right to left, so UserAllInfo is written first and GameData receives the
        // same false, the reverse order of the other methods with the same result.
        GameData.motorDatas[7].isLock = UserAllInfo.allInfo.motorDatas[7].isLock = false;
        GameData.motorDatas[7].isHired = UserAllInfo.allInfo.motorDatas[7].isHired = false;

            UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount += 10;

            UserAllInfo.allInfo.propDatas[1].propCount = GameData.propDatas[1].propCount += 10;

            UserAllInfo.allInfo.propDatas[3].propCount = GameData.propDatas[3].propCount += 10;
            CommonUtil.SetDataBool("Motor" + 7 + "Lock", false);
            CommonUtil.SetDataBool("Motor" + 7 + "Hired", false);

            CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);

            CommonUtil.SetDataInt("Prop" + 1 + "Count", GameData.propDatas[1].propCount, true);

            CommonUtil.SetDataInt("Prop" + 3 + "Count", GameData.propDatas[3].propCount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P starts with the literal motor index 7, followed by the three prop totals. The
            // cleared lock and hire flags are not sent.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "MotorASpree",
                    P = new JArray(7,UserAllInfo.allInfo.propDatas[6].propCount, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[3].propCount),
                    M = "Spree",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Same shape as BuyMotorASpree, for motor 9 with 15 each added to prop slots 6, 2 and 5, under
    /// A = MotorSSpree.
    /// </summary>
    static public void BuyMotorSSpree(Action<bool> ondone = null)
    {
        GameData.motorDatas[9].isLock = UserAllInfo.allInfo.motorDatas[9].isLock = false;
        GameData.motorDatas[9].isHired = UserAllInfo.allInfo.motorDatas[9].isHired = false;

            UserAllInfo.allInfo.propDatas[6].propCount = GameData.propDatas[6].propCount += 15;

            UserAllInfo.allInfo.propDatas[2].propCount = GameData.propDatas[2].propCount += 15;

            UserAllInfo.allInfo.propDatas[5].propCount = GameData.propDatas[5].propCount += 15;
            CommonUtil.SetDataBool("Motor" + 9 + "Lock", false);
            CommonUtil.SetDataBool("Motor" + 9 + "Hired", false);

            CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount, true);

            CommonUtil.SetDataInt("Prop" + 2 + "Count", GameData.propDatas[2].propCount, true);

            CommonUtil.SetDataInt("Prop" + 5 + "Count", GameData.propDatas[5].propCount, true);

        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "MotorSSpree",
                    P = new JArray(9,UserAllInfo.allInfo.propDatas[6].propCount,UserAllInfo.allInfo.propDatas[2].propCount,UserAllInfo.allInfo.propDatas[5].propCount),
                    M = "Spree",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion

    #region Comp Click Post
    /// <summary>
    /// Fetches the competition list into CompetitionController and refreshes it. When IsNeedPost is
    /// true the full upload must finish with AllSuccess first; any other result closes the dialog,
    /// if one was requested, and reports false without sending this request.
    /// </summary>
    static public void GetCompetitionInfo(bool isNeedWait = false, Action<bool> ondone = null)
    {
        // Runs even when isNeedWait is false, which then closes a NetworkWaiting dialog left open
        // by an earlier call instead of doing nothing.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            // The request is built and queued inside the upload's callback, so it goes out only
            // after the full upload has answered.
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                               (new WebItem
                               {
                                   A = "GetCompetitionInfoNew",
                                   P = new JArray(),
                                   M = "Activity",
                                   Callback = callback =>
                                   {
                                       if (callback.Success)
                                       {
                                           JObject json = JObject.Parse(callback.content);
                           
                                           // int.Parse on the Code token throws if the token is
                                           // missing or not numeric. The rest of the callback is
                                           // then skipped, leaving a requested dialog open and
                                           // ondone uncalled.
                                           int v = int.Parse(json["Code"].ToString());
                           
                                           if (v == 10000)
                                           {
                                               // The whole array is replaced, not merged.
                                               // CompetitionController.instance must exist when the
                                               // response arrives, because both its field and
                                               // UpdateData are used without a null check.
                                               CompetitionController.instance.competitions = JsonConvert.DeserializeObject<CompetitionDatas[]>(json["result"].ToString());
                                               CompetitionController.instance.UpdateData();
                                           }
                                       }

                                       if (isNeedWait)
                                           ShowWaiting(false);

                                       // ondone reflects transport success, not the Code. A
                                       // response whose Code is not 10000 still reports true while
                                       // the competition list stays as it was.
                                       if (ondone != null)
                                           ondone(callback.Success);
                                   }
                               });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            // No upload is pending, so the identical request and callback are queued immediately.
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetCompetitionInfoNew",
                       P = new JArray(),
                       M = "Activity",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {
                                   CompetitionController.instance.competitions = JsonConvert.DeserializeObject<CompetitionDatas[]>(json["result"].ToString());
                                   CompetitionController.instance.UpdateData();
                               }
                           }

                           if (isNeedWait)
                               ShowWaiting(false);

                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// Submits a competition result as [actId, time, motorIndex, isFirst], where isFirst is an int.
    /// Nothing is stored locally, and the callback only closes the dialog and forwards
    /// callback.Success.
    /// </summary>
    static public void PostCompetitionInfo(bool isNeedWait, int actId, float time, int motorIndex, int isFirst, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            // A failed or partial upload ends the call with ondone(false), and the result is not
            // queued for another try.
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "PostCompetitionInfo",
                               P = new JArray(actId, time, motorIndex, isFirst),
                               M = "Activity",
                               Callback = callback =>
                               {
                                   if (isNeedWait)
                                       ShowWaiting(false);

                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                (new WebItem
                {
                    A = "PostCompetitionInfo",
                    P = new JArray(actId, time, motorIndex, isFirst),
                    M = "Activity",
                    Callback = callback =>
                    {
                        if (isNeedWait)
                            ShowWaiting(false);

                        if (ondone != null)
                            ondone(callback.Success);
                    }
                });
        }
    }

    /// <summary>
    /// Loads the rankings for one actId into compResults. hasPlayersRanking becomes true on Code
    /// 10000 and false on any other code, and keeps its previous value when the transport itself
    /// fails.
    /// </summary>
    static public void GetAllPlayersRanking(bool isNeedWait, int actId, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetCompetitionRankNew",
                               P = new JArray(actId),
                               M = "Activity",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {
                                           // The flag is set before deserializing. A malformed
                                           // result can therefore throw with the flag already true
                                           // and compResults still holding the previous list.
                                           CompetitionController.instance.hasPlayersRanking = true;
                                           CompetitionController.instance.compResults = JsonConvert.DeserializeObject<CompetitionResult[]>(json["result"].ToString());
                                       }
                                       else
                                       {
                                           CompetitionController.instance.hasPlayersRanking = false;
                                       }
                                   }

                                   if (isNeedWait)
                                       ShowWaiting(false);

                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetCompetitionRankNew",
                       P = new JArray(actId),
                       M = "Activity",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {
                                   CompetitionController.instance.hasPlayersRanking = true;
                                   CompetitionController.instance.compResults = JsonConvert.DeserializeObject<CompetitionResult[]>(json["result"].ToString());
                               }
                               else
                               {
                                   CompetitionController.instance.hasPlayersRanking = false;
                               }
                           }

                           if (isNeedWait)
                               ShowWaiting(false);

                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// Writes the player's own ranking into the CompetitionDatas object passed in, so the caller
    /// sees the values through its own reference. data must not be null, because data.actId is read
    /// while the request is built.
    /// </summary>
    static public void GetMyRanking(bool isNeedWait, CompetitionDatas data, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetPlayerRanking",
                               P = new JArray(data.actId),
                               M = "Activity",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {
                                           CompetitionController.instance.hasMyRanking = true;
                                           // result is read by position as a three-element array:
                                           // [0] the ranking as int, [1] the record time as float,
                                           // [2] isFirst as int.
                                           data.playerRanking = JsonConvert.DeserializeObject<int>(json["result"][0].ToString());
                                           data.recordTime = JsonConvert.DeserializeObject<float>(json["result"][1].ToString());
                                           data.isFirst = JsonConvert.DeserializeObject<int>(json["result"][2].ToString());
                                       }
                                       else
                                       {
                                           CompetitionController.instance.hasMyRanking = false;
                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetPlayerRanking",
                       P = new JArray(data.actId),
                       M = "Activity",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {
                                   CompetitionController.instance.hasMyRanking = true;
                                   data.playerRanking = JsonConvert.DeserializeObject<int>(json["result"][0].ToString());
                                   data.recordTime = JsonConvert.DeserializeObject<float>(json["result"][1].ToString());
                                   data.isFirst = JsonConvert.DeserializeObject<int>(json["result"][2].ToString());
                               }
                               else
                               {
                                   CompetitionController.instance.hasMyRanking = false;
                               }
                           }

                           if (isNeedWait)
                               ShowWaiting(false);

                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// Loads CompetitionFinishReward entries into playerRewards. The hasReward flag follows the
    /// Code, as hasPlayersRanking does in GetAllPlayersRanking.
    /// </summary>
    static public void GetCompetitionReward(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetCompetitionReward",
                               P = new JArray(),
                               M = "Activity",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {
                                           CompetitionController.instance.hasReward = true;
                                           CompetitionController.instance.playerRewards = JsonConvert.DeserializeObject<CompetitionFinishReward[]>(json["result"].ToString());
                                       }
                                       else
                                       {
                                           CompetitionController.instance.hasReward = false;
                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetCompetitionReward",
                       P = new JArray(),
                       M = "Activity",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {
                                   CompetitionController.instance.hasReward = true;
                                   CompetitionController.instance.playerRewards = JsonConvert.DeserializeObject<CompetitionFinishReward[]>(json["result"].ToString());
                               }
                               else
                               {
                                   CompetitionController.instance.hasReward = false;
                               }
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// Copies GameData into UserAllInfo for prop slots 1 to 6, the used weapon and the used motor,
    /// sets absolute gold and diamond, and then sends the result. There is no early ondone(true)
    /// and no isNetworkConnected check, so ondone reports the request's real outcome.
    /// </summary>
    static public void CompetitionEnd(bool isNeedWait, int gold, int diamond, int motorindex,int weaponindex, 
        Action<bool> ondone = null)
    {
        // Counts are copied as they are; negative values are not replaced with 0 here as they are
        // in CheckpointEnd.
        for (int i = 1; i < 7; i++)
            UserAllInfo.allInfo.propDatas[i].propCount = GameData.propDatas[i].propCount;
        UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount = GameData.weaponDatas[weaponindex].weaponCount;
        UserAllInfo.allInfo.motorDatas[motorindex].hiredTimes = GameData.motorDatas[motorindex].hiredTimes;
        UserAllInfo.allInfo.motorDatas[motorindex].isHired = GameData.motorDatas[motorindex].isHired;
        UserAllInfo.allInfo.motorDatas[motorindex].isLock = GameData.motorDatas[motorindex].isLock;

        UserAllInfo.allInfo.gold = GameData.goldCount = gold;

        UserAllInfo.allInfo.diamond = GameData.diamondCount = diamond;

        CommonUtil.SetDataInt("GoldCount", gold, true);
        CommonUtil.SetDataInt("DiamondCount", diamond, true);

        // The dialog appears only after the local save. The save therefore stands even when the
        // upload branch later reports false.
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    // P holds gold, prop slots 1 to 5, motor index and its hiredTimes, weapon
                    // index and its count, the motor's isLock, then diamond and prop slot 6. The
                    // last two are in the reverse order of CheckpointEnd's.
                    webItem = WebManager.Ins.AddItem
                      (new WebItem
                      {
                          A = "CompetitionEnd",
                          P = new JArray(gold, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[2].propCount,
                              UserAllInfo.allInfo.propDatas[3].propCount, UserAllInfo.allInfo.propDatas[4].propCount, UserAllInfo.allInfo.propDatas[5].propCount,
                              motorindex, UserAllInfo.allInfo.motorDatas[motorindex].hiredTimes,
                              weaponindex, UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount, UserAllInfo.allInfo.motorDatas[motorindex].isLock,
                              diamond,UserAllInfo.allInfo.propDatas[6].propCount),
                          M = "Activity",
                          Callback = callback =>
                          {
                              if (isNeedWait)
                                  ShowWaiting(false);
                              if (ondone != null)
                                  ondone(callback.Success);
                          }
                      });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                      (new WebItem
                      {
                          A = "CompetitionEnd",
                          P = new JArray(gold, UserAllInfo.allInfo.propDatas[1].propCount, UserAllInfo.allInfo.propDatas[2].propCount,
                              UserAllInfo.allInfo.propDatas[3].propCount, UserAllInfo.allInfo.propDatas[4].propCount, UserAllInfo.allInfo.propDatas[5].propCount,
                              motorindex, UserAllInfo.allInfo.motorDatas[motorindex].hiredTimes,
                              weaponindex, UserAllInfo.allInfo.weaponDatas[weaponindex].weaponCount, UserAllInfo.allInfo.motorDatas[motorindex].isLock,
                              diamond,UserAllInfo.allInfo.propDatas[6].propCount),
                          M = "Activity",
                          Callback = callback =>
                          {
                              if (isNeedWait)
                                  ShowWaiting(false);
                              if (ondone != null)
                                  ondone(callback.Success);
                          }
                      });
        }
    }

    /// <summary>
    /// Sends each entry of calculatedRewardInfo.rewardInfo as one element of P, in list order. An
    /// empty list sends an empty array, and nothing is applied locally.
    /// </summary>
    static public void GetAward(bool isNeedWait, CalculatedRewardInfo calculatedRewardInfo, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    // The array is filled inside the upload callback, so it reflects rewardInfo as
                    // it is when the upload answers, not as it was at the call.
                    JArray ja = new JArray();
                    for (int i = 0; i < calculatedRewardInfo.rewardInfo.Count; i++)
                        ja.Add(calculatedRewardInfo.rewardInfo[i]);

                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetAward",
                               P = ja,
                               M = "Activity",
                               Callback = callback =>
                               {
                                   if (isNeedWait)
                                       ShowWaiting(false);

                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            JArray ja = new JArray();
            for (int i = 0; i < calculatedRewardInfo.rewardInfo.Count; i++)
                ja.Add(calculatedRewardInfo.rewardInfo[i]);

            webItem = WebManager.Ins.AddItem
                      (new WebItem
                      {
                          A = "GetAward",
                          P = ja,
                          M = "Activity",
                          Callback = callback =>
                          {
                              if (isNeedWait)
                                  ShowWaiting(false);

                              if (ondone != null)
                                  ondone(callback.Success);
                          }
                      });
        }
    }
    #endregion

    #region Notice Click Post
    /// <summary>
    /// On Code 10000 the notice list in NoticeController is replaced with the result and UpdateData
    /// refreshes it. Other codes leave the previous list in place.
    /// </summary>
    static public void GetNoticeInfo(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetNoticeInfo",
                               P = new JArray(),
                               M = "Notice",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {
                                           UI.NoticeController.instance.noticeDatas = JsonConvert.DeserializeObject<UI.NoticeData[]>(json["result"].ToString());
                                           UI.NoticeController.instance.UpdateData();
                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetNoticeInfo",
                       P = new JArray(),
                       M = "Notice",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {
                                   UI.NoticeController.instance.noticeDatas = JsonConvert.DeserializeObject<UI.NoticeData[]>(json["result"].ToString());
                                   UI.NoticeController.instance.UpdateData();
                               }
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }
    #endregion

    #region Nickname and Address Click Post
    /// <summary>
    /// On Code 10000 the result becomes allInfo's nickname and is saved under NickName. ToString of
    /// a JSON string token gives the bare text without quotes.
    /// </summary>
    static public void GetNickName(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetNickName",
                               P = new JArray(),
                               M = "Activity",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {
                                           UserAllInfo.allInfo.nickname = json["result"].ToString();
                                           CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname, true);
                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetNickName",
                       P = new JArray(),
                       M = "Activity",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {
                                   UserAllInfo.allInfo.nickname = json["result"].ToString();
                                   CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname, true);
                               }
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// Reports the server's Code as an int instead of a bool. Neither the nickname nor the diamond
    /// value is written locally, so the caller must act on the returned code.
    /// </summary>
    static public void ChangeNickname(bool isNeedWait, string nickname,int diamond, Action<int> ondone = null)
    {
        ShowWaiting(isNeedWait);
        // Captured by both callbacks. It stays -1 when the upload fails or the transport reports
        // failure, so -1 means no Code was received.
        int code = -1;
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "ChangeNickname",
                               P = new JArray(nickname, diamond),
                               M = "User",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       code = int.Parse(json["Code"].ToString());
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(code);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(code);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "ChangeNickname",
                       P = new JArray(nickname, diamond),
                       M = "User",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               code = int.Parse(json["Code"].ToString());
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(code);
                       }
                   });
        }
    }

    /// <summary>
    /// Uses the same int-code reporting as ChangeNickname. On 10000 the result is deserialized as
    /// an int array into CompetitionController's exchangeRewardsArray.
    /// </summary>
    static public void PostExchangeCode(bool isNeedWait, string exchangeCode, Action<int> ondone = null)
    {
        ShowWaiting(isNeedWait);
        int code = -1;
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "PostExchangeCode",
                               P = new JArray(exchangeCode),
                               M = "Exchange",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       code = int.Parse(json["Code"].ToString());
                       
                                       if (code == 10000)
                                       {
                                           CompetitionController.instance.exchangeRewardsArray = JsonConvert.DeserializeObject<int[]>(json["result"].ToString());
                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(code);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(code);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "PostExchangeCode",
                       P = new JArray(exchangeCode),
                       M = "Exchange",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               code = int.Parse(json["Code"].ToString());
               
                               if (code == 10000)
                               {
                                   CompetitionController.instance.exchangeRewardsArray = JsonConvert.DeserializeObject<int[]>(json["result"].ToString());
                               }
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(code);
                       }
                   });
        }
    }

    /// <summary>
    /// Sends [tel, address] with M = "Address" and stores nothing locally. The callback only
    /// forwards callback.Success.
    /// </summary>
    static public void PostTelAndAddress(bool isNeedWait, string tel, string address, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "PostTelAndAddress",
                               P = new JArray(tel, address),
                               M = "Address",
                               Callback = callback =>
                               {
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "PostTelAndAddress",
                       P = new JArray(tel, address),
                       M = "Address",
                       Callback = callback =>
                       {
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// On any transport success, result is deserialized into a TelAndAddress on
    /// CompetitionController without reading Code, so an error response still overwrites the stored
    /// value.
    /// </summary>
    static public void GetTelAndAddress(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetTelAndAddress",
                               P = new JArray(),
                               M = "Address",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       CompetitionController.instance.telAndAddress = JsonConvert.DeserializeObject<TelAndAddress>(json["result"].ToString());
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetTelAndAddress",
                       P = new JArray(),
                       M = "Address",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               CompetitionController.instance.telAndAddress = JsonConvert.DeserializeObject<TelAndAddress>(json["result"].ToString());
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }
    #endregion

    #region Multi Click Post
    /// <summary>
    /// hasComp follows Code == 10000, but newComp is set to the result's text whatever the Code, so
    /// callers should check hasComp before using it.
    /// </summary>
    static public void GetNewComp(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetActivityIdNew",
                               P = new JArray(),
                               M = "Activity",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       CompetitionController.instance.hasComp = v == 10000;
                                       CompetitionController.instance.newComp = json["result"].ToString();
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetActivityIdNew",
                       P = new JArray(),
                       M = "Activity",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               CompetitionController.instance.hasComp = v == 10000;
                               CompetitionController.instance.newComp = json["result"].ToString();
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// Tracks whether the notice id changed since the previous successful fetch, using tempNotice
    /// as memory across calls.
    /// </summary>
    static public void GetNewNoticeID(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetNoticeIDNew",
                               P = new JArray(),
                               M = "Notice",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       UI.NoticeController.instance.hasNotice = v == 10000;
                                       UI.NoticeController.instance.newNotice = json["result"].ToString();
                       
                                       // Compares with tempNotice and then updates it, so
                                       // hasNewNotice is true once per change. With tempNotice
                                       // "5", a reply of "6" gives true and stores "6"; the next
                                       // "6" gives false. A null tempNotice makes Equals return
                                       // false, so the first fetch counts as new.
                                       UI.NoticeController.instance.hasNewNotice = !UI.NoticeController.instance.newNotice.Equals(UI.NoticeController.instance.tempNotice);
                                       UI.NoticeController.instance.tempNotice = UI.NoticeController.instance.newNotice;
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetNoticeIDNew",
                       P = new JArray(),
                       M = "Notice",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               UI.NoticeController.instance.hasNotice = v == 10000;
                               UI.NoticeController.instance.newNotice = json["result"].ToString();
               
                               UI.NoticeController.instance.hasNewNotice = !UI.NoticeController.instance.newNotice.Equals(UI.NoticeController.instance.tempNotice);
                               UI.NoticeController.instance.tempNotice = UI.NoticeController.instance.newNotice;
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// Reads result by position without checking Code: [0] is the current player count, and [1] and
    /// [2] are JSON objects handed to RewardInfo[0] and RewardInfo[1].
    /// </summary>
    static public void GetMultiRewardInfo(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetMultiRewardInfo",
                               P = new JArray(),
                               M = "Multi",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       UI.MuiltyplayerController.instance.CurrentPlayerCount = int.Parse(json["result"][0].ToString());
                                       // Each element is turned into text and parsed again as a
                                       // JObject, so an element that is not an object throws and
                                       // skips closing the dialog and ondone.
                                       UI.MuiltyplayerController.instance.RewardInfo[0].SetRewardInfo(JObject.Parse(json["result"][1].ToString()));
                                       UI.MuiltyplayerController.instance.RewardInfo[1].SetRewardInfo(JObject.Parse(json["result"][2].ToString()));
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetMultiRewardInfo",
                       P = new JArray(),
                       M = "Multi",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               UI.MuiltyplayerController.instance.CurrentPlayerCount = int.Parse(json["result"][0].ToString());
                               UI.MuiltyplayerController.instance.RewardInfo[0].SetRewardInfo(JObject.Parse(json["result"][1].ToString()));
                               UI.MuiltyplayerController.instance.RewardInfo[1].SetRewardInfo(JObject.Parse(json["result"][2].ToString()));
                           }
                       
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// The award dictionary is serialized to JSON and parsed back into a JObject, so its keys
    /// become object properties inside P. The callback only forwards transport success.
    /// </summary>
    static public void MultiRaceEnd(Dictionary<string, int> awardInfo, bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "MultiRaceEnd",
                               P = new JArray(JObject.Parse(JsonConvert.SerializeObject(awardInfo))),
                               M = "Multi",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {

                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "MultiRaceEnd",
                       P = new JArray(JObject.Parse(JsonConvert.SerializeObject(awardInfo))),
                       M = "Multi",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {

                               }
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// On Code 10000 MatchMuityplayerController.MultiAis is replaced with the result. Any other
    /// code sets CompetitionController's hasReward to false and leaves MultiAis unchanged.
    /// </summary>
    static public void GetMultiAi(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetMultiAi",
                               P = new JArray(),
                               M = "Multi",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {
                                           UI.MatchMuityplayerController.instance.MultiAis = JsonConvert.DeserializeObject<UI.MultiAi[]>(json["result"].ToString());
                                       }
                                       else
                                       {
                                           CompetitionController.instance.hasReward = false;
                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetMultiAi",
                       P = new JArray(),
                       M = "Multi",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {
                                   UI.MatchMuityplayerController.instance.MultiAis = JsonConvert.DeserializeObject<UI.MultiAi[]>(json["result"].ToString());
                               }
                               else
                               {
                                   CompetitionController.instance.hasReward = false;
                               }
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }
    #endregion

    #region Activity and Events IOS 审核 Click Post
    /// <summary>
    /// Fills ActivityCenterController.ActivityDatas and refreshes it whenever the transport
    /// succeeds. Code is not read, so result must deserialize as an array even on server-side
    /// errors.
    /// </summary>
    static public void GetEvents(bool isNeedWait, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetEvents",
                               P = new JArray(),
                               M = "Events",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                           UI.ActivityCenterController.instance.ActivityDatas = JsonConvert.DeserializeObject<UI.ActivityData[]>(json["result"].ToString());

                                           UI.ActivityCenterController.instance.UpdateData();
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetEvents",
                       P = new JArray(),
                       M = "Events",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                                   UI.ActivityCenterController.instance.ActivityDatas = JsonConvert.DeserializeObject<UI.ActivityData[]>(json["result"].ToString());

                                   UI.ActivityCenterController.instance.UpdateData();
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }
    #endregion

    #region Account And Login
    /// <summary>
    /// Account calls skip the waiting dialog, the pending-upload step and the network check. They
    /// also call ondone without a null check, so a callback must always be passed.
    /// </summary>
    static public void RegistAccount(string account, string password, Action<int> ondone)
    {
        WebManager.Ins.AddItem(
            new WebItem
            {
                A = "Register",
                //str 当做参数
                P = new JArray(account, password),
                M = "Login",
                Callback = callback =>
                {
                    // code stays -1 unless a response was parsed, so -1 covers transport failures.
                    int code = -1;
                    if (callback.Success)
                    {
                        JObject json = JObject.Parse(callback.content);

                        code = int.Parse(json["Code"].ToString());
                        //返回成功
                        if(code == 10000)
                        {
                            UserAllInfo.allInfo.username = json["result"][0].ToString();
                            UserAllInfo.allInfo.loginTime = json["result"][1].ToString();
                        }
                    }

                    ondone(code);
                }
            });
    }

    /// <summary>
    /// Success for this call is Code 10003, not the 10000 used everywhere else, so callers must
    /// compare against 10003.
    /// </summary>
    static public void LoginAccount(string account, string password, Action<int> ondone)
    {
        WebManager.Ins.AddItem(
            new WebItem
            {
                A = "Account_Login",
                //str 当做参数
                P = new JArray(account, password),
                M = "Login",
                Callback = callback =>
                {
                    int code = -1;
                    if (callback.Success)
                    {
                        JObject json = JObject.Parse(callback.content);
                        code = int.Parse(json["Code"].ToString());
                        //返回成功
                        if (code == 10003)
                        {
                            UserAllInfo.allInfo.username = json["result"][0].ToString();
                            // result[2] is compared with the locally held loginTime before that
                            // value is overwritten with result[1]. A mismatch clears every
                            // PlayerPrefs key: a held "A" against a returned "B" triggers the
                            // wipe. Swapping these steps would compare against the new time.
                            string previousLoginTime = json["result"][2].ToString();
                            if (!previousLoginTime.Equals(UserAllInfo.allInfo.loginTime))
                            {
                                PlayerPrefs.DeleteAll();
                            }
                            UserAllInfo.allInfo.loginTime = json["result"][1].ToString();
                        }
                    }

                    ondone(code);
                }
            });
    }

    /// <summary>
    /// On 10000 the result itself is the login time string. It is kept in allInfo and saved under
    /// UserAllDataLoginTime, and no username is returned by this call.
    /// </summary>
    static public void QuickLoginAccount(string uid, Action<int> ondone)
    {
        WebManager.Ins.AddItem(
            new WebItem
            {
                A = "Quick_Login",
                //str 当做参数
                P = new JArray(uid),
                M = "Login",
                Callback = callback =>
                {
                    int code = -1;
                    if (callback.Success)
                    {
                        JObject json = JObject.Parse(callback.content);

                        code = int.Parse(json["Code"].ToString());
                        //返回成功
                        if (code == 10000)
                        {
                            UserAllInfo.allInfo.loginTime = json["result"].ToString();

                            CommonUtil.SetDataString("UserAllDataLoginTime", UserAllInfo.allInfo.loginTime, true);
                        }
                    }

                    ondone(code);
                }
            });
    }

    /// <summary>
    /// Only returns the Code, with -1 on transport failure, and changes no state.
    /// </summary>
    static public void GetVerificationCode(string account, Action<int> ondone)
    {
        WebManager.Ins.AddItem(
            new WebItem
            {
                A = "GetCode",
                //str 当做参数
                P = new JArray(account),
                M = "Login",
                Callback = callback =>
                {
                    int code = -1;
                    if (callback.Success)
                    {
                        JObject json = JObject.Parse(callback.content);

                        code = int.Parse(json["Code"].ToString());
                    }

                    ondone(code);
                }
            });
    }

    /// <summary>
    /// On 10000 it acts like a successful LoginAccount: it stores the username, compares result[2]
    /// with the held loginTime, clears PlayerPrefs on a mismatch, then stores result[1].
    /// </summary>
    static public void UpdatePassword(string account, string password, string vc, Action<int> ondone)
    {
        WebManager.Ins.AddItem(
            new WebItem
            {
                A = "UpdatePwd",
                //str 当做参数
                P = new JArray(account, password, vc),
                M = "Login",
                Callback = callback =>
                {
                    int code = -1;
                    if (callback.Success)
                    {
                        JObject json = JObject.Parse(callback.content);

                        code = int.Parse(json["Code"].ToString());
                        //返回成功
                        if (code == 10000)
                        {
                            UserAllInfo.allInfo.username = json["result"][0].ToString();
                            string previousLoginTime = json["result"][2].ToString();
                            if (!previousLoginTime.Equals(UserAllInfo.allInfo.loginTime))
                            {
                                PlayerPrefs.DeleteAll();
                            }
                            UserAllInfo.allInfo.loginTime = json["result"][1].ToString();
                        }
                    }

                    ondone(code);
                }
            });
    }

    /// <summary>
    /// On 10000 it keeps the account and password passed in on allInfo and turns on
    /// GameData.isAutoLogin. None of these is written to storage here.
    /// </summary>
    static public void BindingAccount(string account, string password, Action<int> ondone)
    {
        WebManager.Ins.AddItem(
            new WebItem
            {
                A = "Binding",
                //str 当做参数
                P = new JArray(account, password),
                M = "Login",
                Callback = callback =>
                {
                    int code = -1;
                    if (callback.Success)
                    {
                        JObject json = JObject.Parse(callback.content);
                        code = int.Parse(json["Code"].ToString());
                        //返回成功
                        if (code == 10000)
                        {
                            UserAllInfo.allInfo.username = json["result"][0].ToString();
                            UserAllInfo.allInfo.loginTime = json["result"][1].ToString();
                            UserAllInfo.allInfo.account = account;
                            UserAllInfo.allInfo.password = password;
                            GameData.isAutoLogin = true;
                        }
                    }

                    ondone(code);
                }
            });
    }

    /// <summary>
    /// Returns the Code only, with -1 when no response was parsed.
    /// </summary>
    static public void CheckUsername(string uid, Action<int> ondone)
    {
        WebManager.Ins.AddItem(
            new WebItem
            {
                A = "CheckUsername",
                //str 当做参数
                P = new JArray(uid),
                M = "Login",
                Callback = callback =>
                {
                    int code = -1;
                    if (callback.Success)
                    {
                        JObject json = JObject.Parse(callback.content);
                        code = int.Parse(json["Code"].ToString());
                    }

                    ondone(code);
                }
            });
    }
    #endregion

    #region Lottery
    /// <summary>
    /// P is [award object, 1 for Gold or 2 for any other cost type, whether costInfo.value is 0]. A
    /// diamond draw with value 0 sends [{...}, 2, true].
    /// </summary>
    static public void GetLotteryAward(Dictionary<string,int> awardInfo,CostInfo costInfo, bool isNeedWait = false, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetIndianaAward",
                               P = new JArray(JObject.Parse(JsonConvert.SerializeObject(awardInfo)), costInfo.type == CostType.Gold ? 1 : 2,costInfo.value == 0),
                               M = "Indiana",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {
                                           // An empty result leaves the stored draw times alone
                                           // but still calls LotteryController.GetAward. A
                                           // non-empty result must parse as a long, or the
                                           // callback throws.
                                           if (!string.IsNullOrEmpty(json["result"].ToString()))
                                           {
                                               // The cost type selects which last-draw time is
                                               // updated and saved. Any type other than Gold or
                                               // Diamond matches no case and writes nothing.
                                               switch (costInfo.type)
                                               {
                                                   case CostType.Gold:
                                                       UserAllInfo.allInfo.lastGoldLotteryTime = long.Parse(json["result"].ToString());
                                                       CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
                                                       break;
                                                   case CostType.Diamond:
                                                       UserAllInfo.allInfo.lastDiamondLotteryTime = long.Parse(json["result"].ToString());
                                                       CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
                                                       break;
                                               }
                                           }
                                           UI.LotteryController.instance.GetAward();
                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetIndianaAward",
                       P = new JArray(JObject.Parse(JsonConvert.SerializeObject(awardInfo)), costInfo.type == CostType.Gold ? 1 : 2, costInfo.value == 0),
                       M = "Indiana",
                       Callback = callback =>
                       {
                           // In this branch the dialog closes before the response is handled,
                           // while in the upload branch it closes afterwards. Code that depends on
                           // the dialog being open during GetAward behaves differently between the
                           // two.
                           if (isNeedWait)
                               ShowWaiting(false);
                       
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
                       
                               int v = int.Parse(json["Code"].ToString());
                       
                               if (v == 10000)
                               {
                                   if (!string.IsNullOrEmpty(json["result"].ToString()))
                                   {
                                       switch (costInfo.type)
                                       {
                                           case CostType.Gold:
                                               UserAllInfo.allInfo.lastGoldLotteryTime = long.Parse(json["result"].ToString());
                                               CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
                                               break;
                                           case CostType.Diamond:
                                               UserAllInfo.allInfo.lastDiamondLotteryTime = long.Parse(json["result"].ToString());
                                               CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
                                               break;
                                       }
                                   }
                                   UI.LotteryController.instance.GetAward();
                               }
                           }
                       
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }

    /// <summary>
    /// result holds [gold time, diamond time, current system time]. An empty time becomes 0 in
    /// memory only, so storage keeps its older value; a non-empty one is parsed as a long and
    /// saved.
    /// </summary>
    static public void GetLastLotteryTime(bool isNeedWait = false, Action<bool> ondone = null)
    {
        ShowWaiting(isNeedWait);
        if (GameData.IsNeedPost == true)
        {
            Client.ClientLogin.instance.TryToPostAllData(webCallBack =>
            {
                if (webCallBack == WebCallBackType.AllSuccess)
                {
                    webItem = WebManager.Ins.AddItem
                           (new WebItem
                           {
                               A = "GetIndianaTime",
                               P = new JArray(),
                               M = "Indiana",
                               Callback = callback =>
                               {
                                   if (callback.Success)
                                   {
                                       JObject json = JObject.Parse(callback.content);
                       
                                       int v = int.Parse(json["Code"].ToString());
                       
                                       if (v == 10000)
                                       {
                                           if (string.IsNullOrEmpty(json["result"][0].ToString()))
                                           {
                                               UserAllInfo.allInfo.lastGoldLotteryTime = 0;
                                           }
                                           else
                                           {
                                               UserAllInfo.allInfo.lastGoldLotteryTime = long.Parse(json["result"][0].ToString());
                                               CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
                                           }
                       
                                           if (string.IsNullOrEmpty(json["result"][1].ToString()))
                                           {
                                               UserAllInfo.allInfo.lastDiamondLotteryTime = 0;
                                           }
                                           else
                                           {
                                               UserAllInfo.allInfo.lastDiamondLotteryTime = long.Parse(json["result"][1].ToString());
                                               CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
                                           }
                       
                                           // The current system time is stored as the raw string,
                                           // without parsing or saving.
                                           UserAllInfo.allInfo.currentSystemTime = json["result"][2].ToString();
                                       }
                                   }
                       
                                   if (isNeedWait)
                                       ShowWaiting(false);
                       
                                   if (ondone != null)
                                       ondone(callback.Success);
                               }
                           });
                }
                else
                {
                    if (isNeedWait)
                        ShowWaiting(false);

                    if (ondone != null)
                        ondone(false);
                }
            });
        }
        else
        {
            webItem = WebManager.Ins.AddItem
                   (new WebItem
                   {
                       A = "GetIndianaTime",
                       P = new JArray(),
                       M = "Indiana",
                       Callback = callback =>
                       {
                           if (callback.Success)
                           {
                               JObject json = JObject.Parse(callback.content);
               
                               int v = int.Parse(json["Code"].ToString());
               
                               if (v == 10000)
                               {
                                   if (string.IsNullOrEmpty(json["result"][0].ToString()))
                                   {
                                       UserAllInfo.allInfo.lastGoldLotteryTime = 0;
                                   }
                                   else
                                   {
                                       UserAllInfo.allInfo.lastGoldLotteryTime = long.Parse(json["result"][0].ToString());
                                       CommonUtil.SetDataLong("LastGoldLotteryTime", UserAllInfo.allInfo.lastGoldLotteryTime, true);
                                   }
               
                                   if (string.IsNullOrEmpty(json["result"][1].ToString()))
                                   {
                                       UserAllInfo.allInfo.lastDiamondLotteryTime = 0;
                                   }
                                   else
                                   {
                                       UserAllInfo.allInfo.lastDiamondLotteryTime = long.Parse(json["result"][1].ToString());
                                       CommonUtil.SetDataLong("LastDiamondLotteryTime", UserAllInfo.allInfo.lastDiamondLotteryTime, true);
                                   }

                                   UserAllInfo.allInfo.currentSystemTime = json["result"][2].ToString();
                               }
                           }
               
                           if (isNeedWait)
                               ShowWaiting(false);
               
                           if (ondone != null)
                               ondone(callback.Success);
                       }
                   });
        }
    }
    #endregion

    #region Mission Count
    /// <summary>
    /// Collects thirteen MissionDataCollector counters into an array whose positions come from the
    /// order of the Add calls. Each total is followed by its daily counterpart, except
    /// updateMotorCount, so adding or reordering entries changes the layout sent.
    /// </summary>
    static public void MissionCountChange(Action<bool> ondone = null)
    {
        JArray logJA = new JArray();
        logJA.Add(MissionDataCollector.passLevelCount);
        logJA.Add(MissionDataCollector.dailyPassLevelCount);
        logJA.Add(MissionDataCollector.updateMotorCount);
        logJA.Add(MissionDataCollector.coinGetCount);
        logJA.Add(MissionDataCollector.dailyCoinGetCount);
        logJA.Add(MissionDataCollector.rollerCount);
        logJA.Add(MissionDataCollector.dailyRollerCount);
        logJA.Add(MissionDataCollector.spiralCount);
        logJA.Add(MissionDataCollector.dailySpiralCount);
        logJA.Add(MissionDataCollector.knockedCount);
        logJA.Add(MissionDataCollector.dailyKnockedCount);
        logJA.Add(MissionDataCollector.buyPropCount);
        logJA.Add(MissionDataCollector.dailyBuyPropCount);
        // Nothing local is written. ondone(true) fires before the network check, so the counters
        // are not sent from here when offline or while IsNeedPost is true.
        if (ondone != null) ondone(true);

        if (!isNetworkConnected()) return;

        // 如果上传所有数据后，不需要每步操作都进行上传
        // 因为上传所有数据的操作中包含了所有的数据。
        if (GameData.IsNeedPost == false)
        {
            // P is built from logJA, and failure falls back to ClientLogin's full upload like the
            // other change requests.
            webItem = WebManager.Ins.AddItem
              (new WebItem
                {
                    A = "MissionCountChange",
                    P = new JArray(logJA),
                    M = "Mission",
                    Callback = callback =>
                    {
                        if (callback.CallBackType != WebCallBackType.AllSuccess)
                        {
                            Client.ClientLogin.instance.TryInvokePostAllInfo();
                        }
                    }
                });
        }
    }
    #endregion
}
