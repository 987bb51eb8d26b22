using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public static class ConvertHelper
{
    /// <summary>
    /// Merges a short-key JSON object keyed by id ({"3": {...}}) into the dictionary: an entry that
    /// is missing is created, one that exists updates itself. A missing token changes nothing.
    /// </summary>
    public static void UDic<T>(JToken token, ref Dictionary<int, T> dic) where T : IUDic, new()
    {
        JObject json = token as JObject;
        if (json == null)
            return;
        foreach (JProperty item in json.Properties())
        {
            int id = int.Parse(item.Name);
            T data;
            if (!dic.TryGetValue(id, out data))
            {
                data = new T();
                dic[id] = data;
            }
            if (item.Value is JObject)
                data.UDic((JObject)item.Value);
        }
    }
}
