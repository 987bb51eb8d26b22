using Newtonsoft.Json.Linq;

/// <summary>
/// Data that updates itself from the short-key JSON the server sends.
/// </summary>
public interface IUDic
{
    void UDic(JObject json);
}
