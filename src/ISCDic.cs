using Newtonsoft.Json.Linq;

/// <summary>
/// A sync snapshot that fills itself from the long-name JSON of UserAllInfo.
/// </summary>
public interface ISCDic
{
    void SCDic(JObject json);
}
