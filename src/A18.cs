/*
 * Keeps one motor unit's grade as loaded by SCDic. ToPatch returns the live grade under a19 when
 * it differs, otherwise null; for example, stored 2 and live 3 give {"a19":3}.
 */
using Newtonsoft.Json.Linq;
using System;

// MotorUnitsDatas JSON model for patch
[Serializable]
public class A18 : IToPatch<MotorUnitsDatas>, ISCDic
{
    public int a19;
    public void SCDic(JObject json)
    {
        a19 = (int)SCHelper.Replace(json["unitGrade"]);
    }

    public JObject ToPatch(MotorUnitsDatas data)
    {
        JObject json = new JObject();
        if (a19 != data.unitGrade)
        {
            json["a19"] = data.unitGrade;
        }

        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
