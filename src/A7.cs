/*
 * Keeps a prop's count and free flag as loaded by SCDic. ToPatch writes the live PropDatas value
 * under a8 or a9 for each one that differs, and returns null if neither does.
 */
using Newtonsoft.Json.Linq;
using System;

// PropDatas JSON model for patch
[Serializable]
public class A7 : IToPatch<PropDatas>, ISCDic
{
    public int a8;
    public bool a9;
    public void SCDic(JObject json)
    {
        a8 = (int)SCHelper.Replace(json["propCount"]);
        a9 = (bool)SCHelper.Replace(json["isFree"]);
    }

    public JObject ToPatch(PropDatas data)
    {
        JObject json = new JObject();
        if (a8 != data.propCount)
        {
            json["a8"] = data.propCount;
        }
        if (a9 != data.isFree)
        {
            json["a9"] = data.isFree;
        }

        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
