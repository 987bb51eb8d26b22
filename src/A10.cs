/*
 * Keeps a weapon's count and forever flag as loaded by SCDic. ToPatch writes each of these that
 * differs in the live WeaponDatas into a short-key patch.
 */
using Newtonsoft.Json.Linq;
using System;

// WeaponDatas JSON model for patch
[Serializable]
public class A10 : IToPatch<WeaponDatas>, ISCDic
{
    public int a11;
    public bool a12;
    public void SCDic(JObject json)
    {
        a11 = (int)SCHelper.Replace(json["weaponCount"]);
        a12 = (bool)SCHelper.Replace(json["isForever"]);
    }

    public JObject ToPatch(WeaponDatas data)
    {
        JObject json = new JObject();
        if (a11 != data.weaponCount)
        {
            json["a11"] = data.weaponCount;
        }
        if (a12 != data.isForever)
        {
            json["a12"] = data.isForever;
        }

        // With a stored count of 5 and a live count of 7, the patch is {"a11":7}. With nothing
        // changed, the result is null.
        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
