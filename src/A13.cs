/*
 * Keeps a motor's lock, hired and handsel flags, its hire count and its per-unit grades as loaded
 * by SCDic. ToPatch compares them with the live MotorDatas and writes each changed value under its
 * short key. The unit dictionaries are handed to SCHelper.Patch.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

// MotorDatas JSON model for patch
[Serializable]
public class A13 : IToPatch<MotorDatas>, ISCDic
{
    public bool a14;
    public bool a15;
    public bool a16;
    public int a17;
    public Dictionary<int, A18> a18 = new Dictionary<int, A18>();
    public void SCDic(JObject json)
    {
        a14 = (bool)SCHelper.Replace(json["isLock"]);
        a15 = (bool)SCHelper.Replace(json["isHired"]);
        a16 = (bool)SCHelper.Replace(json["isHandsel"]);
        a17 = (int)SCHelper.Replace(json["hiredTimes"]);
        a18 = SCHelper.SCDic<A18>(json["motorUnits"]);
    }

    public JObject ToPatch(MotorDatas data)
    {
        JObject json = new JObject();
        if (a14 != data.isLock)
        {
            json["a14"] = data.isLock;
        }
        if (a15 != data.isHired)
        {
            json["a15"] = data.isHired;
        }
        if (a16 != data.isHandsel)
        {
            json["a16"] = data.isHandsel;
        }
        if (a17 != data.hiredTimes)
        {
            json["a17"] = data.hiredTimes;
        }
        // This call comes before the emptiness check, so whatever it adds under a18 counts toward
        // whether a patch is returned.
        SCHelper.Patch(json, "a18", a18, data.motorUnits);

        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
