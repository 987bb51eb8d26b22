using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

/// <summary>
/// The sync snapshot: the player's data as the server last had it, under the short keys that
/// UserAllDatas.JObjToUser reads. Init fills it from the long-name JSON of UserAllInfo; ToPatch
/// gives what UserAllInfo.allInfo has changed since, in the same short keys. It is kept as the
/// "shortcut" pref.
/// </summary>
[Serializable]
public class SCHelper
{
    public string nickname = string.Empty;
    public int a0;
    public int a1;
    public int a3;
    public int a4;
    public int a5;
    public int a6;
    public int a40;
    public float a41;
    public long t1;
    public long t2;
    public Dictionary<int, A7> a7 = new Dictionary<int, A7>();
    public Dictionary<int, A10> a10 = new Dictionary<int, A10>();
    public Dictionary<int, A13> a13 = new Dictionary<int, A13>();
    public Dictionary<int, A20> a20 = new Dictionary<int, A20>();
    public Dictionary<int, A28> a28 = new Dictionary<int, A28>();
    public A32 a32 = new A32();
    public A43 a43 = new A43();

    public void Init(JObject json)
    {
        nickname = (string)json["nickname"] ?? string.Empty;
        a0 = (int)Replace(json["gold"]);
        a1 = (int)Replace(json["diamond"]);
        a3 = (int)Replace(json["loginCount"]);
        a4 = (int)Replace(json["getrwdyear"]);
        a5 = (int)Replace(json["getrwdweek"]);
        a6 = (int)Replace(json["getrwdday"]);
        a40 = (int)Replace(json["iconID"]);
        a41 = (float)Replace(json["exe"]);
        t1 = (long)Replace(json["lastGoldLotteryTime"]);
        t2 = (long)Replace(json["lastDiamondLotteryTime"]);
        a7 = SCDic<A7>(json["propDatas"]);
        a10 = SCDic<A10>(json["weaponDatas"]);
        a13 = SCDic<A13>(json["motorDatas"]);
        a20 = SCDic<A20>(json["seasonDatas"]);
        a28 = SCDic<A28>(json["missionDatas"]);
        a32 = new A32();
        a32.SCDic((JObject)json["settingDatas"]);
        a43 = new A43();
        a43.SCDic((JObject)json["missionCount"]);
    }

    /// <summary>
    /// What differs between this snapshot and UserAllInfo.allInfo; an object with no values when
    /// nothing does.
    /// </summary>
    public JObject ToPatch()
    {
        UserAllDatas info = UserAllInfo.allInfo;
        JObject json = new JObject();
        if (nickname != info.nickname) json["nickname"] = info.nickname;
        if (a0 != info.gold) json["a0"] = info.gold;
        if (a1 != info.diamond) json["a1"] = info.diamond;
        if (a3 != info.loginCount) json["a3"] = info.loginCount;
        if (a4 != info.getrwdyear) json["a4"] = info.getrwdyear;
        if (a5 != info.getrwdweek) json["a5"] = info.getrwdweek;
        if (a6 != info.getrwdday) json["a6"] = info.getrwdday;
        if (a40 != info.iconID) json["a40"] = info.iconID;
        if (a41 != info.exe) json["a41"] = info.exe;
        if (t1 != info.lastGoldLotteryTime) json["t1"] = info.lastGoldLotteryTime;
        if (t2 != info.lastDiamondLotteryTime) json["t2"] = info.lastDiamondLotteryTime;
        Patch(json, "a7", a7, info.propDatas);
        Patch(json, "a10", a10, info.weaponDatas);
        Patch(json, "a13", a13, info.motorDatas);
        Patch(json, "a20", a20, info.seasonDatas);
        Patch(json, "a28", a28, info.missionDatas);
        JObject settings = a32.ToPatch(info.settingDatas);
        if (settings != null) json["a32"] = settings;
        JObject counts = a43.ToPatch(info.missionCount);
        if (counts != null) json["a43"] = counts;
        return json;
    }

    /// <summary>
    /// The token, or 0 when it is missing or null, so that (int), (float), (long) and (bool) casts hold.
    /// </summary>
    public static JToken Replace(JToken token)
    {
        return token == null || token.Type == JTokenType.Null ? new JValue(0) : token;
    }

    /// <summary>
    /// Snapshots of a long-name dictionary ({"3": {...}}), keyed by id.
    /// </summary>
    public static Dictionary<int, T> SCDic<T>(JToken token) where T : ISCDic, new()
    {
        Dictionary<int, T> dic = new Dictionary<int, T>();
        JObject json = token as JObject;
        if (json == null)
            return dic;
        foreach (JProperty item in json.Properties())
        {
            T snapshot = new T();
            snapshot.SCDic((JObject)item.Value);
            dic[int.Parse(item.Name)] = snapshot;
        }
        return dic;
    }

    /// <summary>
    /// Puts under <paramref name="key"/> the patch of each entry that differs from its snapshot.
    /// </summary>
    public static void Patch<TS, TD>(JObject json, string key, Dictionary<int, TS> snapshots, Dictionary<int, TD> datas) where TS : IToPatch<TD>, new()
    {
        JObject part = new JObject();
        foreach (KeyValuePair<int, TD> data in datas)
        {
            TS snapshot;
            if (!snapshots.TryGetValue(data.Key, out snapshot))
                snapshot = new TS();
            JObject patch = snapshot.ToPatch(data.Value);
            if (patch != null)
                part[data.Key.ToString()] = patch;
        }
        if (part.HasValues)
            json[key] = part;
    }
}
