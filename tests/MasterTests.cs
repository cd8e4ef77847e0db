using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using Xunit;

/// <summary>
/// Masters, consultations, questions and bounties, on the sample data (stubs/Server/data: api/ds, api/xs, chat/rooms.json).
/// </summary>
public class MasterTests
{
    const string Tiles = "Bottom/FindDaShi/ScrollView/Viewport/Content/item(Clone)/1/";
    readonly List<string> log = new List<string>();

    TestApp App(int user = 1)
    {
        var app = new TestApp();
        app.Server.Log = s => { lock (log) log.Add(s); };
        // what a fresh process starts without (pages of an earlier test's start)
        Window_ZiXunChatPage._thisPage = null;
        Window_KeFuChatPage._thisPage = null;
        MasterHelper.Master_QuestionTypes = null;
        return app.Prefs(new { Int = new { ISAgreeService = 1, IsLogin = 1, UserId = user } }).Start();
    }

    int Sent(string prefix)
    {
        lock (log) return log.Count(l => l.StartsWith(prefix));
    }

    /// <summary>Another chat client (the master, customer service) says something in a room.</summary>
    static void Say(TestApp app, int user, string key, string plate, string text)
    {
        using var tcp = new TcpClient("127.0.0.1", app.Server.ChatPort);
        var line = JsonSerializer.Serialize(new { OpCode = 1, SubCode = 1, Parameters = new Dictionary<string, object> { ["0"] = user, ["1"] = key, ["2"] = text, ["4"] = plate, ["5"] = 0 } }) + "\n";
        tcp.GetStream().Write(Encoding.UTF8.GetBytes(line));
        new StreamReader(tcp.GetStream()).ReadLine();
    }

    /// <summary>Frames until the screen shows the text (a pushed chat message).</summary>
    static void WaitFor(TestApp app, string text)
    {
        for (int i = 0; i < 300 && !app.Show().Contains(text); i++)
        {
            UnityEngine.EngineLoop.Frame();
            System.Threading.Thread.Sleep(10);
        }
        Assert.Contains(text, app.Show());
    }

    static void Tap(TestApp app, params string[] tails)
    {
        foreach (var t in tails) app.Tap(app.PathOf(t));
    }

    /// <summary>Birth date (today's) and place (the first of each list) in a form on screen S.</summary>
    static void BirthData(TestApp app, string s, string date, string place)
    {
        Tap(app, date, "ChooseGongNongLi(Clone)/Operation/GainData", place);
        foreach (var item in new[] { "Country/ScrollView/Viewport/Content/Item(Clone)", "Province/ScrollView/Viewport/Content/Item(Clone)[0]", "City/ScrollView/Viewport/Content/Item(Clone)", "Counties/ScrollView/Viewport/Content/Item(Clone)[0]" })
            app.Tap(s + "/" + item);
    }

    [Fact]
    public void ImmediateConsultationFromCategoryToChat()
    {
        using var app = App();
        Tap(app, "NavigationBar/zixun", "Content/JiShiZiXun");
        app.Tap(Tiles + "2(Clone)[1]");
        app.Tap(Tiles + "2(Clone)[0]");
        app.Tap("Bottom/FindDaShi/TypeDialog/bg/Find");
        // the category tapped first no longer adds its own request to the button
        Assert.Equal(1, Sent("POST ds/GetMasters"));
        Assert.Equal("事业", app.TextOf("DaShiList/TitleBar/title"));
        Assert.Equal("李老师", app.TextOf("Content/item(Clone)[1]/0/1"));
        Tap(app, "DaShiList/ScrollView/Viewport/Content/item(Clone)[0]");
        Assert.Equal("张大师", app.TextOf("Top/Name"));
        Tap(app, "DaShiDetail/XiaDan");
        Assert.Equal("ZX20261213001", app.TextOf("OrderNum/num"));
        Tap(app, "ZiXunOrderConfirm/PaySure");
        Assert.Equal("WebviewPage", app.Screen);
        Assert.True(CommonUtil.BackPage());
        app.Server.MarkPaid("ds/BuyImmediatePay");
        Tap(app, "ZiXunOrderConfirm/PaySure");
        Assert.Equal("ZiXunTianXiePage", app.Screen);
        app.Type(app.PathOf("name/InputField"), "王明");
        Tap(app, "gender/Man");
        BirthData(app, "Bottom/ZiXunTianXiePage", "PersonInfo/birthdate", "PersonInfo/birthplace");
        app.Type("Bottom/ZiXunTianXiePage/InputField", "今年换工作好吗");
        Tap(app, "ZiXunTianXiePage/ZiXun");
        Assert.Equal("ZiXunChatPage", app.Screen);
        Assert.Equal("姓名：王明", app.TextOf("BG/BaoShu"));
        Assert.Equal("出生地址：中国 北京市 北京市 东城区", app.TextOf("BG/BrithPlace"));
    }

    [Fact]
    public void ChatPageTextPictureOtherSideOlderPagesAndEnding()
    {
        using var app = App();
        Tap(app, "NavigationBar/zixun", "Order/ZiXun", "Content/ZX20261201002");
        Assert.Equal("ZiXunChatPage", app.Screen);
        Assert.Equal("第21条", app.TextOf("mine(Clone)[20]/0/0"));
        Assert.DoesNotContain("第1条\"", app.Show());
        Tap(app, "ZiXunChatPage/ScrollView/Viewport/Content/LoadMore(Clone)");
        Assert.Equal("第1条", app.TextOf("mine(Clone)[0]/0/0"));

        app.Type(app.PathOf("SendMsg/InputField"), "老师您好");
        Tap(app, "SendMsg/Send");
        Assert.Equal("老师您好", app.TextOf("mine(Clone)[21]/0/0"));
        Say(app, 70, "ZX20261201002", "Master", "请稍等");
        WaitFor(app, "text=\"请稍等\"");

        string photo = Path.Combine(app.AppData, "photo.png");
        File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAGCAIAAABrW6giAAAAEElEQVR4nGP4z8AARwyUcgC8uxfpKCcwxAAAAABJRU5ErkJggg=="));
        Environment.SetEnvironmentVariable("PHOTO_FILE", photo);
        Tap(app, "SendMsg/Picture", "PhotoDialog(Clone)/Camera");
        Assert.Equal(1, Sent("CHAT 1/1 {\"0\":1,\"1\":\"ZX20261201002\",\"2\":\"iVBOR"));
        Assert.Contains("ZiXunChatPage/ScrollView/Viewport/Content/mine(Clone)[23]/1\n", app.Show());

        Tap(app, "TitleBar/finish", "PopupWindow(Clone)/0/2/0");
        Assert.Equal("订单已结束", app.TextOf("toast/Text"));
        Assert.DoesNotContain("SendMsg/Send", app.Show());
        Tap(app, "ZiXunChatPage/PingJiaFanKui");
        Assert.Equal("PingJiaFanKui", app.Screen);
    }
}
