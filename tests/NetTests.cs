using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NetTests
{
    /// <summary>Frames, with short waits for the other side, until the condition holds (50 rounds at most).</summary>
    static void RunUntil(Func<bool> condition)
    {
        for (int i = 0; i < 50 && !condition(); i++)
        {
            System.Threading.Thread.Sleep(20);
            Player.RunUntilIdle();
        }
    }

    [Fact]
    public void StartShowsTheRepliedMonthAndTheUpdatePopup()
    {
        var now = DateTime.Now;
        var first = new DateTime(now.Year, now.Month, 1);
        var start = first.AddDays(-(int)first.DayOfWeek);
        int cells = ((int)first.DayOfWeek + DateTime.DaysInMonth(now.Year, now.Month) + 6) / 7 * 7;
        var days = Enumerable.Range(0, cells).Select(i => start.AddDays(i)).Select(d => new
        {
            SFBY = d.Month == now.Month, GLRQ = new { d.Year, d.Month, d.Day }, XQ = (int)d.DayOfWeek, JR = "",
            NLRQ = new { NLN = "", NLY = "", NLR = d.Month == now.Month ? "R" + d.Day : "x", RYZT = false }
        });
        var update = new { Code = 2, NewestCode = 2, IsCompel = false, Version = "1.1.0", Download = "http://127.0.0.1/a.apk", Explain = new[] { new { Sort = 1, Content = "修复日历" } } };
        using var app = new TestApp().Prefs(new { ISAgreeService = 1 }).Reply("CheckVersion", 0, update)
            .Reply("rl/GetGongRiLiData", 0, new { ThisY = now.Year, ThisM = now.Month, Data = days }, key: $"year={now.Year},month={now.Month}").Start();
        string show = app.Show();
        Assert.Contains("/year text=\"" + now.Year + "\"", show);
        Assert.Contains("/ci text=\"R1\"", show);
        Assert.Contains("/ci text=\"R" + DateTime.DaysInMonth(now.Year, now.Month) + "\"", show);
        Assert.Contains("BigUpdateTip(Clone)/Popup/content/Text(Clone) text=\"1、修复日历\"", show);
        app.TapShown("BigUpdateTip(Clone)/Popup/option/cancel");
        Assert.DoesNotContain("BigUpdateTip", app.Show());
    }

    [Fact]
    public void GuestGoesToLoginAndLoggedInTabsSwitchPanels()
    {
        using var app = new TestApp().Prefs(new { ISAgreeService = 1 }).Start();
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Equal("LoginRegisterPage", app.Screen);
        app.Tap("Bottom/LoginRegisterPage/titleBar/back");
        Assert.Equal("MainPage", app.Screen);

        PlayerPrefs.SetInt("IsLogin", 1);
        var panels = new Dictionary<string, string> { { "shouye", "ShouYeMianBan" }, { "zixun", "ZiXunMianBan" }, { "qiming", "QiMingBan" }, { "wode", "WoDeMianBan" }, { "wannianli", "WanNianLiBan" } };
        foreach (var tab in panels)
        {
            app.Tap("Bottom/MainPage/NavigationBar/" + tab.Key);
            var lines = app.Show().Split('\n');
            Assert.Equal(new[] { tab.Value }, panels.Values.Where(p => lines.Contains("Bottom/MainPage/" + p)));
            if (tab.Key == "zixun") Assert.True(ConnecteManager.instance.connected);
            if (tab.Key == "wode") Assert.Equal("测试用户", app.TextOf("LoginRegist/name"));
        }
        Assert.False(ConnecteManager.instance.connected);
    }

    [Fact]
    public void ReplyGoesToOneShotCallbackElseNamedEventWithOrWithoutTransform()
    {
        using var app = new TestApp().Reply("test/Echo", 0, "hi").Start();
        var got = new List<object>();
        DataListenerServer.Create("NetData").AddListenerMany("test/Echo", got.Add);
        object once = null;
        NetMessageProcessing.instance.ApiMsgCallBack = d => once = d;
        HttpHelper.instance.RequestPost("test/Echo", "a=1");
        Player.RunUntilIdle();
        Assert.Equal("hi", ((ApiResult)once).ReturnData);
        Assert.Empty(got);
        Assert.Null(NetMessageProcessing.instance.ApiMsgCallBack);

        HttpHelper.instance.RequestPost("test/Echo", "a=2");
        Player.RunUntilIdle();
        var cell = new GameObject("cell").transform;
        HttpHelper.instance.RequestPost("test/Echo", "a=3", cell);
        Player.RunUntilIdle();
        Assert.Equal("hi", ((ApiResult)got[0]).ReturnData);
        var pair = (KeyValuePair<Transform, ApiResult>)got[1];
        Assert.Same(cell, pair.Key);
        Assert.Equal(0, pair.Value.ReturnCode);

        HttpHelper.instance.RequestPost("test/NoSuchApi");
        Player.RunUntilIdle();
        Assert.Equal(2, got.Count);
        Assert.Equal("网络连接失败，请稍后重试", app.TextOf("Top/toast/Text"));
    }

    [Fact]
    public void PurchaseCheckAnsweredUnpaidKeepsThePageAndOnlyZeroOpensIt()
    {
        using var app = new TestApp().LoggedIn().Reply("jc/GetHaoMaCeSuanData", 0, "88").Start();
        app.Tap("Bottom/MainPage/NavigationBar/shouye");
        app.TapShown("MinSuCeSuan/Content/haomacesuan");
        Assert.Equal("HaoMaCeSuan", app.Screen);
        // the number box's text (the engine's InputField writes its Text child)
        Player.Resolve("Bottom/HaoMaCeSuan/Info/num").Find("Text").GetComponent<Text>().text = "13800000000";
        app.Tap("Bottom/HaoMaCeSuan/CeSuan");
        Assert.Equal("HaoMaCeSuan", app.Screen);
        Assert.Equal("该功能需要购买后使用", app.TextOf("VipDialog(Clone)/BG/Content"));

        app.Server.MarkPaid("jc/GetHaoMaCeSuanData");
        app.Tap("Bottom/HaoMaCeSuan/CeSuan");
        Assert.Equal("HaoMaDetail", app.Screen);
    }

    [Fact]
    public void ChatMessagesRelayedBetweenAnotherConnectionAndTheKeFuPage()
    {
        using var app = new TestApp().LoggedIn().Start();
        using var other = new TcpClient("127.0.0.1", app.Server.ChatPort);
        var reader = new StreamReader(other.GetStream(), Encoding.UTF8);
        var writer = new StreamWriter(other.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        writer.WriteLine("{\"OpCode\":1,\"SubCode\":2,\"Parameters\":{\"0\":9,\"1\":\"1_1\",\"3\":1,\"4\":\"KeFu\"}}");
        reader.ReadLine();

        app.Tap("Bottom/MainPage/NavigationBar/zixun");
        app.Tap("Bottom/MainPage/ZiXunMianBan/TitleBar/kefu");
        Assert.Equal("KeFuChatPage", app.Screen);
        writer.WriteLine("{\"OpCode\":1,\"SubCode\":1,\"Parameters\":{\"0\":9,\"1\":\"1_1\",\"2\":\"客服您好\",\"4\":\"KeFu\",\"5\":0}}");
        Assert.Contains("客服您好", reader.ReadLine());
        RunUntil(() => app.Show().Contains("客服您好"));
        Assert.Contains("ScrollViewKeFu/Viewport/Content/other(Clone)", app.Show().Split('\n').First(l => l.Contains("客服您好")));

        app.Type("Bottom/KeFuChatPage/FunContent/Auto/SendMsg/InputField", "在线吗");
        app.Tap("Bottom/KeFuChatPage/FunContent/Auto/SendMsg/Send");
        string line = reader.ReadLine();
        Assert.Contains("在线吗", line);
        Assert.Contains("Sender\\\":1,", line);
    }

    [Fact]
    public void StartDownloadsTheAssetBundlesAndConfig()
    {
        using var app = new TestApp().Start();
        string art = Path.Combine("AssetBundles", "main", "android", "Art");
        foreach (var f in new[] { "Config.json", "ui.unity3d", "font.unity3d" })
            Assert.Equal(File.ReadAllBytes(Path.Combine(app.Data, art, f)), File.ReadAllBytes(Path.Combine(app.AppData, art, f)));
    }
}
