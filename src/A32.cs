/*
 * Snapshot of seven settings flags used to build a settings patch: SCDic loads it from long-named
 * JSON keys, and ToPatch diffs it against a live SettingDatas, writing each differing flag under
 * the short key that SettingDatas.UDic reads back.
 */
using Newtonsoft.Json.Linq;
using System;

// SettingDatas JSON model for patch
[Serializable]
public class A32 : ISCDic
{
    public bool a33;
    public bool a34;
    public bool a35;
    public bool a36;
    public bool a37;
    public bool a38;
    public bool a39;
    public void SCDic(JObject json)
    {
        a33 = (bool)SCHelper.Replace(json["isNeedMenuGuide"]);
        a34 = (bool)SCHelper.Replace(json["isNeedUpdateGuide"]);
        a35 = (bool)SCHelper.Replace(json["hasGetGuideReward"]);
        a36 = (bool)SCHelper.Replace(json["hasBuyFirstSpree"]);
        a37 = (bool)SCHelper.Replace(json["isUpdateTipsee"]);
        a38 = (bool)SCHelper.Replace(json["isFirstTimeStart"]);
        a39 = (bool)SCHelper.Replace(json["isFirstIntoGame"]);
    }
    public JObject ToPatch(SettingDatas set)
    {
        JObject json = new JObject();
        // Each check is independent; if only isFirstIntoGame flipped from false to true, the
        // result is {"a39": true}.
        if (a33 != set.isNeedMenuGuide)
        {
            json["a33"] = set.isNeedMenuGuide;
        }
        if (a34 != set.isNeedUpdateGuide)
        {
            json["a34"] = set.isNeedUpdateGuide;
        }
        if (a35 != set.hasGetGuideReward)
        {
            json["a35"] = set.hasGetGuideReward;
        }
        if (a36 != set.hasBuyFirstSpree)
        {
            json["a36"] = set.hasBuyFirstSpree;
        }
        if (a37 != set.isUpdateTipsee)
        {
            json["a37"] = set.isUpdateTipsee;
        }
        if (a38 != set.isFirstTimeStart)
        {
            json["a38"] = set.isFirstTimeStart;
        }
        if (a39 != set.isFirstIntoGame)
        {
            json["a39"] = set.isFirstIntoGame;
        }

        // An unchanged snapshot yields null, so a caller never receives an empty patch object.
        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
