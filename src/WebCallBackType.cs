/// <summary>
/// How a web request ended (see WebManager).
/// </summary>
public enum WebCallBackType
{
    AllSuccess,
    Success,
    NoConnect
}
