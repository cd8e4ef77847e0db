// Stand-in for the app's smaller plug-ins (UniWebView, social sign-in, native pay bridges, vp_Timer, AndroidStatusBar), written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>A message a page sends as "uniwebview://path?content=...".</summary>
public class UniWebViewMessage
{
    public string path, content;

    public UniWebViewMessage(string rawMessage)
    {
        string rest = rawMessage.Substring(rawMessage.IndexOf("://", StringComparison.Ordinal) + 3);
        int q = rest.IndexOf('?');
        path = Uri.UnescapeDataString(q < 0 ? rest : rest.Substring(0, q)).TrimEnd('/');
        if (q >= 0) content = HttpUtility.ParseQueryString(rest.Substring(q + 1))["content"];
    }
}

/// <summary>Web view stand-in: loads the page at its url (through the SERVER_URL redirect) and shows nothing;
/// the page "sends" through SimulateMessage only the uniwebview:// links it holds.</summary>
public class UniWebView : MonoBehaviour
{
    internal static readonly List<UniWebView> s_Views = new List<UniWebView>();
    string page = "";
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public event MessageReceivedDelegate OnMessageReceived;

    public string url { get; private set; }

    void Awake() { s_Views.Add(this); }
    void OnDestroy() { s_Views.Remove(this); }

    public void Load(string url)
    {
        this.url = url;
        Debug.Log("UniWebView.Load " + EngineLoop.RewriteUrl(url));
        var r = Http.Send(url, null, null).Result;
        if (r.Error != null) Debug.Log("UniWebView: page not loaded: " + r.Error);
        else page = Encoding.UTF8.GetString(r.Data);
    }
    public void Show() { }
    public void Hide() { }

    /// <summary>Non-Unity: the most recently created live web view's page sends a message (e.g. "uniwebview://Cancel"),
    /// when it holds that link; returns the line saying what happened.</summary>
    public static string SimulateMessage(string url)
    {
        s_Views.RemoveAll(v => !v);
        if (s_Views.Count == 0) return "no web view";
        var view = s_Views[s_Views.Count - 1];
        if (!Regex.Matches(view.page, "uniwebview://[^\"'<>\\s]*").Any(m => m.Value == url)) return "refused: the page at " + view.url + " holds no link " + url;
        view.OnMessageReceived?.Invoke(view, new UniWebViewMessage(url));
        return "sent " + url;
    }
}

public enum Platform { Wechat }

/// <summary>
/// Social sign-in stand-in: authorisation grants the account that WECHAT_USER ("uid,name,gender,iconurl") names (callback
/// code 200 with those four keys, next frame); unset, it is refused (a failure code).
/// </summary>
public static class Social
{
    public delegate void AuthDelegate(Platform platform, int stCode, Dictionary<string, string> message);

    public static void Authorize(Platform platform, AuthDelegate callback)
    {
        string[] v = Environment.GetEnvironmentVariable("WECHAT_USER")?.Split(',', 4);
        Debug.Log("Social.Authorize(" + platform + "): " + (v == null ? "refused by the stand-in" : "granted " + v[0]));
        var message = v == null ? new Dictionary<string, string> { { "message", "authorization refused" } }
            : new Dictionary<string, string> { { "uid", v[0] }, { "name", v[1] }, { "gender", v[2] }, { "iconurl", v[3] } };
        EngineLoop.Post(Time.time, () => callback?.Invoke(platform, v == null ? 0 : 200, message));
    }

    public static void DeleteAuthorization(Platform platform, AuthDelegate callback)
    {
        EngineLoop.Post(Time.time, () => callback?.Invoke(platform, 200, new Dictionary<string, string>()));
    }
}

/// <summary>iOS WeChat pay bridge stand-in: never pays.</summary>
public static class IOSPay
{
    public static void _WXPay(string appid, string partnerid, string prepayid, string noncestr, string timeStamp, string sign)
    {
        Debug.Log("IOSPay._WXPay: payment is not available in the stand-in; nothing was paid");
    }
}

/// <summary>iOS Alipay bridge stand-in: never pays.</summary>
public static class AliPay
{
    public static void _Alipay(string payInfo)
    {
        Debug.Log("AliPay._Alipay: payment is not available in the stand-in; nothing was paid");
    }
}

/// <summary>Timer stand-in counting frame time.</summary>
public class vp_Timer
{
    public delegate void Callback();
    public class Handle { }

    public static void In(float delay, Callback callback, Handle timerHandle = null) { EngineLoop.Post(Time.time + delay, () => callback()); }
}

/// <summary>Android status bar stand-in: keeps the values set.</summary>
public static class AndroidStatusBar
{
    public enum States { Visible }
    public static bool dimmed { get; set; }
    public static States statusBarState { get; set; } = States.Visible;
}
