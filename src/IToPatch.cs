using Newtonsoft.Json.Linq;

/// <summary>
/// A sync snapshot that gives the short-key patch of what differs in <typeparamref name="T"/>;
/// null when nothing differs.
/// </summary>
public interface IToPatch<T>
{
    JObject ToPatch(T data);
}
