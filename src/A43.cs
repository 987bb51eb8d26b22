/*
 * Keeps a snapshot of thirteen mission counters and turns differences from a live MissionCount
 * into a compact patch. SCDic loads the snapshot from long-named JSON keys. ToPatch then compares
 * field by field and writes the live value, not the difference, under the short keys a44 to a56
 * that MissionCount.UDic reads. If no counter differs, the result is null.
 */
using Newtonsoft.Json.Linq;
using System;

// MissionCount JSON model for patch
[Serializable]
public class A43 : ISCDic
{
    /// <summary>
    /// Each field is named after the short patch key it maps to, so a44 holds the snapshot of
    /// passLevelCount.
    /// </summary>
    public int a44;
    public int a45;
    public int a46;
    public int a47;
    public int a48;
    public int a49;
    public int a50;
    public int a51;
    public int a52;
    public int a53;
    public int a54;
    public int a55;
    public int a56;
    /// <summary>
    /// Each key goes through SCHelper.Replace and is cast to int; load the snapshot before calling
    /// ToPatch, otherwise every live counter that isn't zero shows up as changed.
    /// </summary>
    public void SCDic(JObject json)
    {
        a44 = (int)SCHelper.Replace(json["passLevelCount"]);
        a45 = (int)SCHelper.Replace(json["dailyPassLevelCount"]);
        a46 = (int)SCHelper.Replace(json["updateMotorCount"]);
        a47 = (int)SCHelper.Replace(json["coinGetCount"]);
        a48 = (int)SCHelper.Replace(json["dailyCoinGetCount"]);
        a49 = (int)SCHelper.Replace(json["rollerCount"]);
        a50 = (int)SCHelper.Replace(json["dailyRollerCount"]);
        a51 = (int)SCHelper.Replace(json["spiralCount"]);
        a52 = (int)SCHelper.Replace(json["dailySpiralCount"]);
        a53 = (int)SCHelper.Replace(json["knockedCount"]);
        a54 = (int)SCHelper.Replace(json["dailyKnockedCount"]);
        a55 = (int)SCHelper.Replace(json["buyPropCount"]);
        a56 = (int)SCHelper.Replace(json["dailyBuyPropCount"]);
    }
    public JObject ToPatch(MissionCount missionCount)
    {
        JObject json = new JObject();
        // The live value is sent, not the delta: with a44 = 5 and passLevelCount = 7, the patch
        // holds "a44": 7.
        if (a44 != missionCount.passLevelCount)
        {
            json["a44"] = missionCount.passLevelCount;
        }
        if (a45 != missionCount.dailyPassLevelCount)
        {
            json["a45"] = missionCount.dailyPassLevelCount;
        }
        if (a46 != missionCount.updateMotorCount)
        {
            json["a46"] = missionCount.updateMotorCount;
        }
        if (a47 != missionCount.coinGetCount)
        {
            json["a47"] = missionCount.coinGetCount;
        }
        if (a48 != missionCount.dailyCoinGetCount)
        {
            json["a48"] = missionCount.dailyCoinGetCount;
        }
        if (a49 != missionCount.rollerCount)
        {
            json["a49"] = missionCount.rollerCount;
        }
        if (a50 != missionCount.dailyRollerCount)
        {
            json["a50"] = missionCount.dailyRollerCount;
        }
        if (a51 != missionCount.spiralCount)
        {
            json["a51"] = missionCount.spiralCount;
        }
        if (a52 != missionCount.dailySpiralCount)
        {
            json["a52"] = missionCount.dailySpiralCount;
        }
        if (a53 != missionCount.knockedCount)
        {
            json["a53"] = missionCount.knockedCount;
        }
        if (a54 != missionCount.dailyKnockedCount)
        {
            json["a54"] = missionCount.dailyKnockedCount;
        }
        if (a55 != missionCount.buyPropCount)
        {
            json["a55"] = missionCount.buyPropCount;
        }
        if (a56 != missionCount.dailyBuyPropCount)
        {
            json["a56"] = missionCount.dailyBuyPropCount;
        }

        if (!json.HasValues)
        {
            return null;
        }

        return json;
    }
}
