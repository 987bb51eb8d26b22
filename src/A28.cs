/*
 * Holds a snapshot of one mission's level, count and state. SCDic fills it from long-named JSON
 * keys, and ToPatch diffs it against a live MissionDatas, writing only changed values under the
 * short keys MissionDatas.UDic reads.
 */
using Newtonsoft.Json.Linq;
using System;

// MissionDatas JSON model for patch
[Serializable]
public class A28 : IToPatch<MissionDatas>, ISCDic
{
    public int a29;
    public int a30;
    public MissionState a31;
    public void SCDic(JObject json)
    {
        a29 = (int)SCHelper.Replace(json["missionLevel"]);
        a30 = (int)SCHelper.Replace(json["exeCount"]);
        a31 = (MissionState)(int)SCHelper.Replace(json["state"]);
    }
    public JObject ToPatch(MissionDatas mission)
    {
        JObject json = new JObject();
        if (a29 != mission.missionLevel)
        {
            json["a29"] = mission.missionLevel;
        }
        if (a30 != mission.exeCount)
        {
            json["a30"] = mission.exeCount;
        }
        if (a31 != mission.state)
        {
            json["a31"] = (int)mission.state;
        }

        // Null rather than an empty object signals that all three fields match the snapshot.
        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
