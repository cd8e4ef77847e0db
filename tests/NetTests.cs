using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NetTests
{
    [Fact]
    public void LoggedInTabsSwitchPanels()
    {
        using var app = new TestApp().LoggedIn().Start();
        var panels = new Dictionary<string, string> { { "shouye", "ShouYeMianBan" }, { "zixun", "ZiXunMianBan" }, { "qiming", "QiMingBan" }, { "wode", "WoDeMianBan" }, { "wannianli", "WanNianLiBan" } };
        foreach (var tab in panels)
        {
            app.Tap("Bottom/MainPage/NavigationBar/" + tab.Key);
            var lines = app.Show().Split('\n');
            Assert.Equal(new[] { tab.Value }, panels.Values.Where(p => lines.Contains("Bottom/MainPage/" + p)));
            if (tab.Key == "zixun") Assert.True(ConnecteManager.instance.connected);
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
    public void StartDownloadsTheAssetBundlesAndConfig()
    {
        using var app = new TestApp().Start();
        string art = Path.Combine("AssetBundles", "main", "android", "Art");
        foreach (var f in new[] { "Config.json", "ui.unity3d", "font.unity3d" })
            Assert.Equal(File.ReadAllBytes(Path.Combine(app.Data, art, f)), File.ReadAllBytes(Path.Combine(app.AppData, art, f)));
    }
}
