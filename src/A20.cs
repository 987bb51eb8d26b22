/*
 * Keeps a season's lock flag, star count and per-level records as loaded by SCDic. ToPatch writes
 * each changed value from the live SeasonDatas under its short key and hands the level
 * dictionaries to SCHelper.Patch. It returns null if nothing was written.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

// SeasonDatas JSON model for patch
[Serializable]
public class A20 : IToPatch<SeasonDatas>, ISCDic
{
    public bool a14;
    public int a21;
    public Dictionary<int, A22> a22 = new Dictionary<int, A22>();
    public void SCDic(JObject json)
    {
        a14 = (bool)SCHelper.Replace(json["isLock"]);
        a21 = (int)SCHelper.Replace(json["starCount"]);
        a22 = SCHelper.SCDic<A22>(json["levelDatas"]);
    }

    public JObject ToPatch(SeasonDatas data)
    {
        JObject json = new JObject();
        if (a14 != data.isLock)
        {
            json["a14"] = data.isLock;
        }
        if (a21 != data.starCount)
        {
            json["a21"] = data.starCount;
        }
        SCHelper.Patch(json, "a22", a22, data.levelDatas);

        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
