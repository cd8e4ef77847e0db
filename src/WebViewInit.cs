/*
 * Wraps a UniWebView placed on a new GameObject by the constructor. Callers then call LoadUrl,
 * call ORM to forward page messages to data.action and show the view, and call CloseWebView to
 * hide it and destroy the object.
 */
using System;
using UnityEngine;

/// <summary>
/// 网页窗口的参数：地址、四边留白、网页消息回调（参数为 UniWebViewMessage）
/// </summary>
public class WebViewData
{
    public string url;
    public int top;
    public int left;
    public int right;
    public int bottom;
    public Action<object> action;
}

/// <summary>
/// 网页窗口：建 UniWebView，加载、接收消息、关闭
/// </summary>
public class WebViewInit
{
    public UniWebView _webView;
    private readonly WebViewData data;

    public WebViewInit(WebViewData data)
    {
        this.data = data;
        _webView = new GameObject("UniWebView").AddComponent<UniWebView>();
    }

    public void LoadUrl()
    {
        _webView.Load(data.url);
    }

    /// <summary>
    /// 接收网页消息（OnReceivedMessage）交给 data.action，并显示网页
    /// </summary>
    public void ORM()
    {
        // Each call adds another handler, so calling ORM twice delivers every message twice.
        _webView.OnMessageReceived += (view, message) =>
        {
            if (data.action != null) data.action(message);
        };
        _webView.Show();
    }

    public void CloseWebView()
    {
        _webView.Hide();
        UnityEngine.Object.Destroy(_webView.gameObject);
    }
}
