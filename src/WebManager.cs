using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UI;
using UnityEngine;

/// <summary>
/// Sends the queued WebItems to Interface.url one at a time, as JSON (M, A, P and the player's
/// username and loginTime), and calls each back on the game loop. A reply with Code 10000 ends
/// AllSuccess, any other reply Success; no connection, or no reply within GameData.timeOut
/// seconds, ends NoConnect. A reply that the account is now logged in on another device (Code
/// 10020) also shows AccountLoginController's repeat-login dialog.
/// </summary>
public class WebManager : MonoBehaviour
{
    public const int RepeatLoginCode = 10020;

    private static WebManager ins;
    private static readonly HttpClient client = new HttpClient();

    private Queue<WebItem> items = new Queue<WebItem>();
    private WebItem current;
    private Task<string> reply;

    public static WebManager Ins
    {
        get
        {
            if (ins == null)
                ins = new GameObject("WebManager").AddComponent<WebManager>();
            return ins;
        }
    }

    void Awake()
    {
        ins = this;
        DontDestroyOnLoad(gameObject);
    }

    public WebItem AddItem(WebItem item)
    {
        items.Enqueue(item);
        return item;
    }

    void Update()
    {
        if (current == null)
        {
            if (items.Count == 0)
                return;
            current = items.Dequeue();
            Debug.Log("request " + current.M + "/" + current.A + " " + (current.P == null ? "[]" : current.P.ToString(Newtonsoft.Json.Formatting.None)));
            if (!Interface.isNetworkConnected())
            {
                Finish(null);
                return;
            }
            reply = Post(current);
        }
        if (reply.IsCompleted)
        {
            if (reply.Exception != null)
                Debug.Log("request failed: " + reply.Exception.InnerException.Message);
            Finish(reply.Status == TaskStatus.RanToCompletion ? reply.Result : null);
        }
    }

    private static async Task<string> Post(WebItem item)
    {
        JObject body = new JObject();
        body["M"] = item.M;
        body["A"] = item.A;
        body["P"] = item.P;
        body["username"] = UserAllInfo.allInfo.username;
        body["loginTime"] = UserAllInfo.allInfo.loginTime;
        StringContent content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
        using (var timeout = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(GameData.timeOut)))
        {
            HttpResponseMessage response = await client.PostAsync(Interface.url, content, timeout.Token);
            return await response.Content.ReadAsStringAsync(timeout.Token);
        }
    }

    private void Finish(string text)
    {
        WebItem item = current;
        current = null;
        reply = null;
        int code = -1;
        try
        {
            if (text != null)
                code = (int)JObject.Parse(text)["Code"];
        }
        catch (Exception)
        {
            text = null;
        }
        item.content = text ?? string.Empty;
        Debug.Log("reply " + item.M + "/" + item.A + " " + (text ?? "(none)"));
        item.Success = text != null && code != RepeatLoginCode;
        item.CallBackType = !item.Success ? WebCallBackType.NoConnect : code == 10000 ? WebCallBackType.AllSuccess : WebCallBackType.Success;
        // Logged in elsewhere: RepeatLogin shows the dialog that says so, in whichever scene is loaded.
        if (code == RepeatLoginCode && (object)AccountLoginController.instance != null)
            AccountLoginController.instance.RepeatLogin();
        if (item.Callback != null)
            item.Callback(item);
    }
}
