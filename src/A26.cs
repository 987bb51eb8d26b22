/*
 * Keeps one task's finished flag as loaded by SCDic. ToPatch returns the live flag under a27 when
 * it differs from the live TaskDatas, otherwise null.
 */
using Newtonsoft.Json.Linq;
using System;

// TaskDatas JSON model for patch
[Serializable]
public class A26 : IToPatch<TaskDatas>, ISCDic
{
    public bool a27;
    public void SCDic(JObject json)
    {
        a27 = (bool)SCHelper.Replace(json["isFinished"]);
    }

    public JObject ToPatch(TaskDatas data)
    {
        JObject json = new JObject();
        if (a27 != data.isFinished)
        {
            json["a27"] = data.isFinished;
        }

        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
