using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// One request to the game server (M, A, P) and, once answered, its result, handed to Callback:
/// content is the reply's JSON text, Success whether a reply came, CallBackType how it ended.
/// </summary>
public class WebItem
{
    public string M;
    public string A;
    public JArray P = new JArray();
    public Action<WebItem> Callback;

    public string content = string.Empty;
    public bool Success;
    public WebCallBackType CallBackType = WebCallBackType.NoConnect;
}
