using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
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
    public void AssetBundleLoaderDownloadsTheChangedBundleAndConfig()
    {
        using var app = new TestApp();
        string art = Path.Combine(app.Data, "AssetBundles", "main", "android", "Art");
        Directory.CreateDirectory(art);
        File.WriteAllText(Path.Combine(art, "Config.json"), "{\"ui\":{\"Name\":\"ui.unity3d\",\"UIID\":\"v2\"}}");
        File.WriteAllBytes(Path.Combine(art, "ui.unity3d"), new byte[] { 1, 2, 3 });
        app.Start();
        bool done = false;
        DataListenerServer.Create("BDFrameLife").AddListenerMany("OnAssetBundleOever", o => done = true);
        AssestBundleLoader.instance.OnInit("main");
        RunUntil(() => done);
        string local = Path.Combine(app.AppData, "AssetBundles", "main", "android", "Art");
        Assert.True(done);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(local, "ui.unity3d")));
        Assert.Contains("v2", File.ReadAllText(Path.Combine(local, "Config.json")));
    }
}
