/*
 * Shows a page in an embedded web view and handles its payment messages. Init colours the bars and
 * sets the title from UserData.WebViewTitle. It builds a WebViewData with UserData.WebViewUrl, a
 * top margin based on screen height, zero side margins and a message callback, then loads the view
 * and parents it under Webview. The callback branches by platform. On Android, payment content
 * goes to Java through ToPay. On iOS it goes to the native pay calls, with the WeChat payload
 * first cleaned by Result. On both, "close" runs PayCallBack once and "Cancel" drops it, and then
 * both go back one page.
 */
using System;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using BDFramework.Mgr;
using BDFramework.Net;
using BDFramework.ScreenView;

[UI((int)WinEnum.WebviewPage, "Windows/WebviewPage")]
public class Window_WebviewPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/title")]
    public Text text_title;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;


    [TransformPath("Webview")]
    public Transform Webview;

    #region 类规范函数 Init Destroy Close Update
    public Window_WebviewPage(string path) : base(path) { }

    public override void Init()
    {
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() => {
            CommonUtil.BackPage();
        });

        text_title.text = UserData.instance.WebViewTitle;
        // Declared before the callback so the lambda can capture it. The lambda sees the value
        // assigned after the data is built.
        WebViewInit webView = null;
        WebViewData webViewData = new WebViewData();

        webViewData.url = UserData.instance.WebViewUrl;
        //设备物理高度
        float height = CommonUtil.ScreenHeight();
        // For example, a height of 1440 gives top 300. Heights below 1280 or at 2000 and above
        // leave top at WebViewData's own default.
        if (height >= 1280 && height < 1380) webViewData.top = 220;
        if (height >= 1380 && height < 1560) webViewData.top = 300;
        if (height >= 1560 && height < 2000) webViewData.top = 360;

        //把webview层的偏移量改成0
        webViewData.left = 0;
        webViewData.bottom = 0;
        webViewData.right = 0;

        //返回webview的通信
        webViewData.action = (obj) =>
        {
            UniWebViewMessage msg = (UniWebViewMessage)obj;

            //============================安卓交互============================
            if (Application.platform == RuntimePlatform.Android)
            {
                //微信支付
                if (msg.path == "WeChat")
                {
                    Debug.Log("微信支付返回的信息：     " + msg.content);
                    // "WeiXinPay" and "AliPay" are the static method names that ToPay calls on the
                    // Java PayUtil class.
                    ToPay("WeiXinPay", msg.content);
                }
                //支付宝支付
                else if (msg.path == "Alipay")
                {
                    Debug.Log("支付宝支付返回的信息：     " + msg.content);
                    ToPay("AliPay", msg.content);
                }
                else if (msg.path == "close")
                {
                    Debug.Log("进入close");
                    webView.CloseWebView();

                    // The callback runs at most once, because it is cleared right after. Then
                    // BeginToBack(1) returns to the previous screen.
                    if (NetMessageProcessing.instance.PayCallBack != null)
                    {
                        NetMessageProcessing.instance.PayCallBack();
                    }
                    NetMessageProcessing.instance.PayCallBack = null;

                    ScreenViewManager.instance.MainLayer.BeginToBack(1);
                }
                else if (msg.path == "Cancel")
                {
                    //取消支付，关闭webView
                    Debug.Log("取消支付 关闭webView：");
                    // Cancel clears PayCallBack without invoking it, so the pending success action
                    // is dropped.
                    webView.CloseWebView();
                    NetMessageProcessing.instance.PayCallBack = null;

                    ScreenViewManager.instance.MainLayer.BeginToBack(1);
                }
            }
            //============================苹果交互============================
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (msg.path == "WeChat")
                {
                    Debug.Log("微信支付返回的信息：     " + msg.content);

                    //解析数据
                    PayInfo_wx mm = JsonMapper.ToObject<PayInfo_wx>(Result(msg.content));
                    //调用微信支付方法
                    IOSPay._WXPay(mm.appid, mm.partnerid, mm.prepayid, mm.noncestr, mm.timeStamp, mm.sign);
                }
                //支付宝支付
                else if (msg.path == "Alipay")
                {
                    Debug.Log("支付宝支付返回的信息：     " + msg.content);
                    // Unlike the WeChat path, this content is passed on unchanged.
                    AliPay._Alipay(msg.content);
                }
                else if (msg.path == "close")
                {
                    //走到这里说明支付成功了
                    Debug.Log("进入close 关闭webview");
                    webView.CloseWebView();

                    if (NetMessageProcessing.instance.PayCallBack != null)
                    {
                        NetMessageProcessing.instance.PayCallBack();
                    }
                    NetMessageProcessing.instance.PayCallBack = null;

                    //返回上一个页面
                    ScreenViewManager.instance.MainLayer.BeginToBack(1);
                }
                else if (msg.path == "Cancel")
                {
                    //取消支付，关闭webView
                    Debug.Log("取消支付 关闭webView：");
                    webView.CloseWebView();
                    NetMessageProcessing.instance.PayCallBack = null;

                    //返回上一个页面
                    ScreenViewManager.instance.MainLayer.BeginToBack(1);
                }
            }
        };
        // The order matters: the view is created from the data, then loaded, then ORM is called.
        // Only then is its transform reparented under Webview with worldPositionStays false, so it
        // takes the local layout.
        webView = new WebViewInit(webViewData);
        webView.LoadUrl();
        webView.ORM();
        webView._webView.transform.SetParent(Webview, false);
    }

    /// <summary>
    /// 安卓支付调用
    /// </summary>
    /// <param name="method"></param>
    /// <param name="payinfo"></param>
    public void ToPay(string method, string payinfo)
    {
        //实例化Java类
        AndroidJavaObject PayUtil = new AndroidJavaObject("com.licai.bzwnl.PayUtil");
        //unity环境
        AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // Calls a static Java method named by method, passing the current Unity activity and the
        // pay string. AndroidJavaObject works only on Android, which is the only branch that calls
        // this.
        PayUtil.CallStatic(method, jo, payinfo);
    }

    /// <summary>
    /// 解析方法
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public string Result(string json)
    {
        string res = string.Empty;
        string res2 = string.Empty;
        string res3 = string.Empty;
        string res4 = string.Empty;
        // Runs only when an encoded brace or quote appears. Example: "%7B%22a%22:1%7D" becomes
        // "{%22a%22:1%7D", then "{%22a%22:1D" once "%7" is removed. It then becomes "{\"a\":1D",
        // and dropping the last character and appending "}" gives {"a":1}. Input with none of
        // these codes is returned as is.
        if (json.Contains("%7B") || json.Contains("%22") || json.Contains("%7D"))
        {
            res2 = json.Replace("%7B", "{");
            res2 = res2.Replace("%7", string.Empty);
            res3 = res2.Replace("%22", "\"");
            res4 = res3.Substring(0, res3.Length - 1) + "}";
            res = res4;

        }
        else
        {
            res = json;
        }

        Debug.Log("微信支付返回的信息转换后：     " + res);
        return res;
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Update()
    {
        base.Update();
    }
    #endregion
}
