/*
 * Keeps one level's rank, record time, stars, lock and new flags and its tasks as loaded by SCDic.
 * ToPatch writes each value of the live LevelDatas that differs under its short key and passes the
 * task dictionaries to SCHelper.Patch. It returns null when the patch stays empty.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

// LevelDatas JSON model for patch
[Serializable]
public class A22 : IToPatch<LevelDatas>, ISCDic
{
    public int a23;
    public float a24;
    public int a21;
    public bool a14;
    public bool a25;
    public Dictionary<int, A26> a26 = new Dictionary<int, A26>();
    public void SCDic(JObject json)
    {
        a23 = (int)SCHelper.Replace(json["playerRank"]);
        a24 = (float)SCHelper.Replace(json["recordTime"]);
        a21 = (int)SCHelper.Replace(json["starCount"]);
        a14 = (bool)SCHelper.Replace(json["isLock"]);
        a25 = (bool)SCHelper.Replace(json["isNew"]);
        a26 = SCHelper.SCDic<A26>(json["tasks"]);
    }

    public JObject ToPatch(LevelDatas data)
    {
        JObject json = new JObject();
        if (a23 != data.playerRank)
        {
            json["a23"] = data.playerRank;
        }
        // Floats are compared exactly, so a record time that differs in any digit is written to
        // the patch, for example 41.2 stored against 41.2001 live.
        if (a24 != data.recordTime)
        {
            json["a24"] = data.recordTime;
        }
        if (a21 != data.starCount)
        {
            json["a21"] = data.starCount;
        }
        if (a14 != data.isLock)
        {
            json["a14"] = data.isLock;
        }
        if (a25 != data.isNew)
        {
            json["a25"] = data.isNew;
        }
        SCHelper.Patch(json, "a26", a26, data.tasks);

        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
