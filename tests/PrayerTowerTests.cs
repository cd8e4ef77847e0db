using System;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The prayer tower (祈福台) from MainPage's 首页 card, on the sample qft/* replies (deity 7 = 武财神赵元帅).
/// </summary>
public class PrayerTowerTests
{
    const string Altar = "Bottom/QiFuTaiMainPage/";
    /// <summary>
    /// Items under Content are named by deity Id, so this prefix reaches deity 7's slots; deities
    /// added during a test appear as 8 and 9.
    /// </summary>
    const string God = Altar + "QifutaiItem(Clone)/Viewport/Content/7/";
    /// <summary>
    /// Logs in as userId, starts the app, enters the altar from the home tab and asserts it
    /// arrived. It returns the same app so callers can wrap it in using. For userId 0 a GetUserInfo
    /// reply with code 1 is stubbed before Start.
    /// </summary>
    static TestApp Open(TestApp app, int userId = 1)
    {
        if (userId == 0) app.Reply("GetUserInfo", 1, "", "用户不存在", "UId=0");
        app.LoggedIn(userId).Start().OpenFromHomeTab("QiFuTai/ToQiFu");
        Assert.Equal("QiFuTaiMainPage", app.Screen);
        return app;
    }

    /// <summary>
    /// Reads the sprite name of the Image at a full scene path; tests check that it contains a
    /// tribute or lamp code to see what sits in a slot.
    /// </summary>
    static string Sprite(string path)
    {
        return Player.Resolve(path).GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void AltarOffersFlowersKowtowsAndBidsFarewell()
    {
        using var app = Open(new TestApp());
        // The flower chooser opens with the first flower free. Choosing and offering it posts
        // UpTribute with IsExChange False, after which the slot's sprite carries code 101.
        app.Tap(God + "6");
        Assert.Contains("牡丹 免费", app.Show());
        app.TapShown("Hua(Clone)/0/0/1(Clone)[0]");
        Assert.Equal("供奉", app.TextOf("ShangGong(Clone)/0/2/0"));
        app.TapShown("ShangGong(Clone)/0/2");
        Assert.Contains("POST qft/UpTribute UId=1&PleaseGodId=7&TributeType=1&TributeCode=101&IsExChange=False", app.Requests);
        Assert.Contains("101", Sprite(God + "6"));
        // Tapping the filled flower slot again only raises the repeat-offering toast.
        app.Tap(God + "6");
        Assert.Equal("已供奉，请勿重复更换!", app.TextOf("toast/Text"));

        // Slot 15 kowtows: the request is logged and a BaiShen object appears under the altar.
        app.Tap(God + "15");
        Assert.Contains("POST qft/Kowtow UId=1&PleaseGodId=7", app.Requests);
        Assert.Contains(Altar + "BaiShen(Clone)", app.Show());

        // Slot 4 opens the farewell dialog naming the deity; confirming posts FarewellGod and
        // removes item 7 from the content.
        app.Tap(God + "4");
        Assert.Equal("武财神赵元帅", app.TextOf("SongShenDialog/BG/Name/Text"));
        app.Tap(Altar + "SongShenDialog/BG/SongShen");
        Assert.Contains("POST qft/FarewellGod PleaseGodId=7&UId=1", app.Requests);
        Assert.DoesNotContain("Content/7", app.Show());
    }

    [Fact]
    public void ExchangingWithoutEnoughYuanBaoOpensRecharge()
    {
        using var app = Open(new TestApp());
        app.Tap(God + "6");
        // The second flower, [1], costs yuanbao, so the button reads as an exchange. MarkPaid has
        // not been called yet, so the request with IsExChange True is followed by the recharge
        // screen.
        app.TapShown("Hua(Clone)/0/0/1(Clone)[1]");
        Assert.Equal("兑换10元宝", app.TextOf("ShangGong(Clone)/0/2/0"));
        app.TapShown("ShangGong(Clone)/0/2");
        Assert.Contains("POST qft/UpTribute UId=1&PleaseGodId=7&TributeType=1&TributeCode=102&IsExChange=True", app.Requests);
        Assert.Equal("YuanBaoChongZhi", app.Screen);

        // Paid: a screen stands on the altar, as the next read shows.
        app.Server.MarkPaid("qft/UpTribute");
        // After paying, the test goes back from recharge, offers a screen through slot 1 and the
        // PingFeng chooser, then leaves and reopens the altar; the reloaded slot's sprite must
        // carry 7001.
        app.TapShown("YuanBaoChongZhi/TitleBar/back");
        app.Tap(God + "1");
        app.TapShown("PingFeng(Clone)/0/0/1(Clone)", "ShangGong(Clone)/0/2", "QiFuTaiMainPage/TitleBar/back");
        app.OpenFromHomeTab("QiFuTai/ToQiFu");
        Assert.Contains("7001", Sprite(God + "1"));
    }

    [Fact]
    public void FruitBeforeFlowersAsksForFlowersFirst()
    {
        using var app = Open(new TestApp());
        // Fruit (slot 9) with no flower on the altar shows the order dialog instead of the fruit
        // chooser, and its button leads to the flower chooser.
        app.Tap(God + "9");
        Assert.Equal("供奉鲜花", app.TextOf("ShunXuDialog/BG/GongFeng/Text"));
        app.Tap(Altar + "ShunXuDialog/BG/GongFeng");
        Assert.Contains("牡丹 免费", app.Show());
    }

    [Fact]
    public void SettingsOpenArticlesAndFeedback()
    {
        using var app = Open(new TestApp());
        // The first settings entry opens an in-app web page titled with the article. After backing
        // out and reopening settings, the second entry leads to the feedback screen.
        app.Tap(Altar + "TitleBar/Setting");
        app.Tap(Altar + "SettingDialog/function/fojia");
        Assert.Equal("佛家礼仪", app.TextOf("WebviewPage/TitleBar/title"));
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        app.Tap(Altar + "TitleBar/Setting");
        app.Tap(Altar + "SettingDialog/function/fankui");
        Assert.Equal("FeedBackPage", app.Screen);
    }

    [Fact]
    public void CatalogueWorshipsADeityAndReturnsToTheAltar()
    {
        using var app = Open(new TestApp());
        // In the catalogue the third Daoist item is deity 7, and a line for its child 1 is in the
        // shown tree.
        app.Tap(Altar + "HengLiang/GongShen");
        const string Dao = "Bottom/ShenMingPage/FunctionContent/DaoJiao/Viewport/Content/Item(Clone)[2]/";
        Assert.Equal("武财神赵元帅", app.TextOf(Dao + "3"));
        Assert.Contains(Dao + "1\n", app.Show());
        const string Fo = "FoJiao/Viewport/Content/Item(Clone)[0]";
        Assert.Equal("大日如来", app.TextOf(Fo + "/3"));
        // Worshipping the first Buddhist deity posts PleaseGod with code 4030 and returns to the
        // altar, where a new item 8 carries that code in slot 4.
        app.TapShown(Fo);
        app.Tap("Bottom/ShenMingPage/JianJieDialog/BG/GongFeng");
        Assert.Contains("POST qft/PleaseGod UId=1&TributeCode=4030", app.Requests);
        Assert.Equal("QiFuTaiMainPage", app.Screen);
        Assert.Contains("4030", Sprite(Altar + "QifutaiItem(Clone)/Viewport/Content/8/4"));
    }

    [Fact]
    public void GuestWorshipsLocallyAndIsSentToLoginForLamps()
    {
        // User 0 is a guest. Worship from the catalogue (item 0, slot 16) and the flower offering
        // send no PleaseGod or UpTribute request. Both still show after the altar is left and
        // reopened, with item 1's slot 4 carrying 4004.
        using var app = Open(new TestApp(), 0);
        const string Items = Altar + "QifutaiItem(Clone)/Viewport/Content/";
        app.Tap(Items + "0/16");
        app.Tap("Bottom/ShenMingPage/FunctionContent/DaoJiao/Viewport/Content/Item(Clone)[3]");
        app.Tap("Bottom/ShenMingPage/JianJieDialog/BG/GongFeng");
        Assert.Equal("QiFuTaiMainPage", app.Screen);
        app.Tap(Items + "1/6");
        app.TapShown("Hua(Clone)/0/0/1(Clone)[0]", "ShangGong(Clone)/0/2");
        Assert.Contains("101", Sprite(Items + "1/6"));
        Assert.False(app.Requests.Exists(s => s.Contains("qft/PleaseGod") || s.Contains("qft/UpTribute")));
        app.Tap(Altar + "TitleBar/back");
        app.OpenFromHomeTab("QiFuTai/ToQiFu");
        Assert.Contains("4004", Sprite(Items + "1/4"));
        Assert.Contains("101", Sprite(Items + "1/6"));

        // Tapping the lamp slot sends a guest to the login screen.
        app.Tap(Items + "1/13");
        Assert.Equal("LoginRegisterPage", app.Screen);
    }

    [Fact]
    public void WishIsRefusedWithoutWishOrOwnerThenSent()
    {
        // The stub keyed by UId=1 gives an altar with deity 7 only, IsPray false, no tributes and
        // no lamps.
        using var app = new TestApp().Reply("qft/GetPleaseGods", 0, "{\"BlessTower_Pleases\":[{\"Id\":7,\"GodCode\":4003,\"PleaseGodTime\":\"2026-01-02 08:00:00\",\"IsPray\":false,\"TributeList\":{}}],\"blessTowerLampBuys\":[]}", key: "UId=1");
        Open(app);
        app.Tap(Altar + "HengLiang/QiFu");
        const string Row = "Bottom/QiFuXuYuanPage/ScrollView/Viewport/Content/Item(Clone)/";
        // Child 8 of the deity's row opens the wish form.
        app.Tap(Row + "8");
        const string Page = "Bottom/XuYuanTianXiePage/";
        // The owner is checked before the wish: with only a wish typed the toast asks for the
        // owner, and with only the owner it asks for the wish; neither case sends Pray.
        app.Type(Page + "Content", "家人平安");
        app.Tap(Page + "TitleBar/next");
        Assert.Equal("请输入缘主", app.TextOf("toast/Text"));
        app.Type(Page + "Name", "李四");
        app.Type(Page + "Content", "");
        app.Tap(Page + "TitleBar/next");
        Assert.Equal("请输入愿望", app.TextOf("toast/Text"));
        Assert.False(app.Requests.Exists(s => s.Contains("qft/Pray")));
        app.Type(Page + "Content", "家人平安");
        app.Tap(Page + "TitleBar/next");
        // Confirming posts Pray with the typed wish and owner form-encoded and IsFirst True, the
        // stub having IsPray false. Back on the list, the row's child 9 becomes tappable.
        app.Tap(Page + "XuYuanDialog/Sure");
        Assert.Contains("POST qft/Pray UId=1&PleaseGodId=7&Desire=%E5%AE%B6%E4%BA%BA%E5%B9%B3%E5%AE%89&EdgeMaster=%E6%9D%8E%E5%9B%9B&IsFirst=True", app.Requests);
        Assert.Equal("QiFuXuYuanPage", app.Screen);
        Assert.Contains(Row + "9 (tap)", app.Show());
    }

    [Fact]
    public void WishesListPendingAndFulfilledAndFulfilOne()
    {
        // The stub gives deity 7 one pending wish, Id 31, and one fulfilled, Id 30.
        using var app = Open(new TestApp().Reply("qft/GetPrayRecords", 0, "{\"PleaseGodId\":7,\"NowPray\":[{\"Id\":31,\"EdgeMaster\":\"王五\",\"Desire\":\"新居落成\",\"PrayDate\":\"2026-11-01\",\"PleaseGodId\":7}],"
            + "\"AchievePray\":[{\"Id\":30,\"EdgeMaster\":\"王五\",\"Desire\":\"旅途平安\",\"PrayDate\":\"2026-10-01\",\"PleaseGodId\":7}]}", key: "PleaseGodId=7"));
        // Slot 1/1 opens the wish records, fetched for this deity only.
        app.Tap(God + "1/1");
        Assert.Contains("POST qft/GetPrayRecords PleaseGodId=7", app.Requests);
        const string Pending = "XianQiu/Viewport/Content/Item(Clone)";
        Assert.Equal("新居落成", app.TextOf(Pending + "/1/0"));
        Assert.Equal("旅途平安", app.TextOf("ShiXian/Viewport/Content/Item(Clone)/1/0"));
        // Fulfilling the pending wish posts Votive with its Id. The wish leaves the pending list
        // and shows as the second fulfilled item, after the stubbed one.
        app.TapShown(Pending + "/2/0");
        Assert.Contains("POST qft/Votive PrayId=31", app.Requests);
        string show = app.Show();
        Assert.DoesNotContain(Pending, show);
        Assert.Contains("ShiXian/Viewport/Content/Item(Clone)[1]/1/0 text=\"新居落成\"", show);
    }

    [Fact]
    public void WorshipHistoryShowsTheDeitysDaysAndOfferings()
    {
        // Flowers are on the altar: fruit today adds a day to the stored 2026-12-12.
        using var app = Open(new TestApp().Reply("qft/GetPleaseGods", 0, "{\"BlessTower_Pleases\":[{\"Id\":7,\"GodCode\":4003,\"AllDay\":1,\"Sincerity\":30,\"PleaseGodTime\":\"2026-01-02 08:00:00\",\"TributeList\":{\"1\":{\"Key\":101}}}]}", key: "UId=1"));
        app.Tap(God + "9");
        app.TapShown("Guo(Clone)/0/0/1(Clone)", "ShangGong(Clone)/0/2");
        app.Tap(Altar + "HengLiang/QiFu");
        app.Tap("Bottom/QiFuXuYuanPage/ScrollView/Viewport/Content/Item(Clone)");
        // The history is reached from the wish-list row. Sincerity shows the stubbed 30, and the
        // day total is 2: the stubbed AllDay 1 plus today's fruit.
        Assert.Contains("POST qft/GetTributeRecord UId=1&PleaseGodId=7", app.Requests);
        Assert.Equal("30", app.TextOf("Info/chengxin/Text"));
        Assert.Equal("2", app.TextOf("Info/leiji/Text"));
        Assert.Equal("恭请了：牡丹，山核桃", app.TextOf("Content/Item(Clone)[0]/2"));
        Assert.Equal("恭请了：山核桃", app.TextOf("Content/Item(Clone)[1]/2"));
    }

    [Fact]
    public void LampsListPricesBuyUnpaidAndLight()
    {
        // The sample holds no lit lamp: lamp 9001 on deity 7's left, bought until 30 days from now; 9002 expired.
        var end = DateTime.Now.AddDays(30);
        string lit = "{\"LampCode\":9001,\"ExpireTime\":\"" + end.ToString("yyyy-MM-dd HH:mm:ss") + "\",\"PleaseGodId\":7,\"LampLeftOrRight\":1}";
        string lamps = lit + ",{\"LampCode\":9002,\"ExpireTime\":\"" + end.AddDays(-60).ToString("yyyy-MM-dd HH:mm:ss") + "\",\"PleaseGodId\":7,\"LampLeftOrRight\":2}";
        // The stub puts 9001 on deity 7's left and 9002 on its right, sets IsPray and the day and
        // sincerity totals, and lists both purchases.
        using var app = Open(new TestApp().Reply("qft/GetPleaseGods", 0, "{\"BlessTower_Pleases\":[{\"Id\":7,\"GodCode\":4003,\"AllDay\":5,\"SustainDay\":2,\"PleaseGodTime\":\"2026-01-02 08:00:00\",\"Sincerity\":30,\"Desk\":1001,\"Screen\":7000,\"UserId\":1,\"IsPray\":true,\"LeftLamp\":9001,\"RigthLamp\":9002,\"TributeList\":{}}],\"blessTowerLampBuys\":[" + lamps + "]}", key: "UId=1"));
        app.Tap(God + "13");
        const string Lamps = "Bottom/GongDengPage/ScrollView/Viewport/Content/Item(Clone)";
        Assert.Equal("长明灯", app.TextOf(Lamps + "[0]/5"));
        // Row [0] shows about one day left; row [1] is lamp 9001, as tapping it requests that
        // code's price.
        Assert.Equal("剩余约1天", app.TextOf(Lamps + "[0]/6/0"));
        // Shown days round up: end is 30 days ahead less the milliseconds since it was taken, so
        // TimeSpan.Days gives 29 and the text must read 30.
        int days = (end - DateTime.Now).Days + 1;
        Assert.Equal("剩余约" + days + "天", app.TextOf(Lamps + "[1]/6/0"));
        app.Tap(Lamps + "[1]");
        Assert.Contains("POST qft/GetLampPrice TributeCode=9001", app.Requests);
        Assert.Equal("莲花灯", app.TextOf("DianDengPage/TitleBar/title"));
        Assert.Equal("隐藏贡灯", app.TextOf("XianShiYinCang/0"));
        // Oil option type3 prices one year at 50. The first route, 0/2/0 then 0/3/0, ends in the
        // insufficient-balance toast. The second, 0/3/0 alone, posts BuyLamp with LampId 3 and
        // opens a payment web page.
        app.Tap("Bottom/DianDengPage/ChooseDengYou/type3");
        app.Tap("Bottom/DianDengPage/Function/DianDengTianYou");
        Assert.Equal("莲花灯 1年 50元", app.TextOf("PayDialog(Clone)/0/1"));
        app.TapShown("PayDialog(Clone)/0/2/0", "PayDialog(Clone)/0/3/0");
        Assert.Equal("余额不足，购买未完成", app.TextOf("toast/Text"));
        app.Tap("Bottom/DianDengPage/Function/DianDengTianYou");
        app.TapShown("PayDialog(Clone)/0/3/0");
        Assert.Contains("POST qft/BuyLamp LampId=3&Equipment=1&UId=1", app.Requests);
        Assert.Equal("支付", app.TextOf("WebviewPage/TitleBar/title"));
        // Leaving the payment page refetches lamps, and only after MarkPaid does the same purchase
        // report success.
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        Assert.Contains("POST qft/GetLamps UId=1", app.Requests);
        app.Server.MarkPaid("qft/BuyLamp");
        app.Tap("Bottom/DianDengPage/ChooseDengYou/type3");
        app.Tap("Bottom/DianDengPage/Function/DianDengTianYou");
        app.TapShown("PayDialog(Clone)/0/3/0");
        Assert.Equal("点灯成功", app.TextOf("toast/Text"));
        // Lighting posts TributeLamp for the left side, returns to the altar and adds YingHuoChong
        // under slot 13; the bought year then adds 365 to the lamp's remaining days.
        app.Tap("Bottom/DianDengPage/Function/XianShiYinCang");
        Assert.Contains("POST qft/TributeLamp UId=1&LeftOrRight=1&TributeCode=9001&PleaseGodId=7", app.Requests);
        Assert.Equal("QiFuTaiMainPage", app.Screen);
        Assert.Contains(God + "13/YingHuoChong(Clone)", app.Show());
        app.Tap(God + "13");
        Assert.Equal("剩余约" + (days + 365) + "天", app.TextOf(Lamps + "[1]/6/0"));

        // Deity 7 sent off, its lamp is lit on the next deity (8).
        app.TapShown("GongDengPage/Title/back", God + "4", "SongShenDialog/BG/SongShen", "HengLiang/GongShen", "FoJiao/Viewport/Content/Item(Clone)[0]", "JianJieDialog/BG/GongFeng", "Content/8/13", Lamps + "[1]", "Function/XianShiYinCang");
        Assert.Contains(Altar + "QifutaiItem(Clone)/Viewport/Content/8/13/YingHuoChong(Clone)", app.Show());
    }

    [Fact]
    public void SecondDeityKeepsItsOwnOfferingsDaysAndWishes()
    {
        using var app = Open(new TestApp());
        // A deity added from the catalogue becomes item 8 and wish-list row [1]. It gets flowers,
        // a kowtow and a wish before the altar is left and reopened.
        app.Tap(Altar + "HengLiang/GongShen");
        app.TapShown("FoJiao/Viewport/Content/Item(Clone)[0]");
        app.Tap("Bottom/ShenMingPage/JianJieDialog/BG/GongFeng");
        const string Second = Altar + "QifutaiItem(Clone)/Viewport/Content/8/";
        app.Tap(Second + "6");
        app.TapShown("Hua(Clone)/0/0/1(Clone)[0]", "ShangGong(Clone)/0/2");
        app.Tap(Second + "15");
        app.Tap(Altar + "HengLiang/QiFu");
        const string Rows = "Bottom/QiFuXuYuanPage/ScrollView/Viewport/Content/Item(Clone)";
        app.Tap(Rows + "[1]/8");
        app.Type("Bottom/XuYuanTianXiePage/Name", "李四");
        app.Type("Bottom/XuYuanTianXiePage/Content", "家人平安");
        app.TapShown("TitleBar/next", "XuYuanDialog/Sure", "QiFuXuYuanPage/TitleBar/back", "QiFuTaiMainPage/TitleBar/back");
        app.OpenFromHomeTab("QiFuTai/ToQiFu");
        Assert.Contains("101", Sprite(Second + "6"));
        // Wish records are kept per deity: deity 8 lists only the wish just made.
        app.Tap(Second + "1/1");
        Assert.Equal("家人平安", app.TextOf("XianQiu/Viewport/Content/Item(Clone)/1/0"));
        Assert.DoesNotContain("生意兴隆", app.Show());
        app.TapShown("XuYuanChaKanPage/TitleBar/back", "HengLiang/QiFu");
        // Deity 8's history shows sincerity 5, a one-day run and today's date after its offering
        // and kowtow; deity 7's row, [0], has an earlier date.
        app.Tap(Rows + "[1]");
        Assert.Equal("5", app.TextOf("Info/chengxin/Text"));
        Assert.Equal("1", app.TextOf("Info/lianxu/Text"));
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), app.TextOf("Content/Item(Clone)/1"));
        Assert.Equal("恭请了：牡丹", app.TextOf("Content/Item(Clone)/2"));
        app.TapShown("QiFuLiChengPage/TitleBar/back");
        app.Tap(Rows + "[0]");
        Assert.NotEqual(DateTime.Now.ToString("yyyy-MM-dd"), app.TextOf("Content/Item(Clone)/1"));

        // Sent off, deity 8's Id is not handed out again: the next deity (9) lists only its own wish.
        app.TapShown("QiFuLiChengPage/TitleBar/back", "QiFuXuYuanPage/TitleBar/back", Second + "4", "SongShenDialog/BG/SongShen", "HengLiang/GongShen", "FoJiao/Viewport/Content/Item(Clone)[0]", "JianJieDialog/BG/GongFeng", "Content/9/1/1");
        app.Type("Bottom/XuYuanTianXiePage/Name", "李四");
        app.Type("Bottom/XuYuanTianXiePage/Content", "出入平安");
        app.TapShown("TitleBar/next", "XuYuanDialog/Sure");
        // Deity 9's records request PleaseGodId 9 and hold only its own wish, none of deity 8's.
        app.Tap(Altar + "QifutaiItem(Clone)/Viewport/Content/9/1/1");
        Assert.Contains("POST qft/GetPrayRecords PleaseGodId=9", app.Requests);
        Assert.Equal("出入平安", app.TextOf("XianQiu/Viewport/Content/Item(Clone)/1/0"));
        Assert.DoesNotContain("家人平安", app.Show());
    }

    [Fact]
    public void ExpiredLampIsTakenOffItsSlot()
    {
        // The right lamp, 9002, expired yesterday, yet it still shows at slot 14 when the altar
        // opens.
        string lamp = "{\"LampCode\":9002,\"ExpireTime\":\"" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss") + "\",\"PleaseGodId\":7,\"LampLeftOrRight\":2}";
        using var app = Open(new TestApp().Reply("qft/GetPleaseGods", 0, "{\"BlessTower_Pleases\":[{\"Id\":7,\"GodCode\":4003,\"RigthLamp\":9002,\"TributeList\":{}}],\"blessTowerLampBuys\":[" + lamp + "]}", key: "UId=1"));
        Assert.Contains(God + "14/YingHuoChong(Clone)", app.Show());
        // Relighting it from the lamp list posts TributeLamp with LeftOrRight 1, and the effect
        // under slot 14 disappears.
        app.Tap(God + "13");
        app.Tap("Bottom/GongDengPage/ScrollView/Viewport/Content/Item(Clone)[0]");
        app.Tap("Bottom/DianDengPage/Function/XianShiYinCang");
        Assert.Contains("POST qft/TributeLamp UId=1&LeftOrRight=1&TributeCode=9002&PleaseGodId=7", app.Requests);
        Assert.Equal("QiFuTaiMainPage", app.Screen);
        Assert.DoesNotContain(God + "14/YingHuoChong(Clone)", app.Show());
    }

    [Fact]
    public void LampMovedToAnotherDeityLeavesTheOldOnesOtherLamp()
    {
        // Builds a lamp purchase for deity 7 on the given side, expiring 30 days ahead.
        string Lamp(int code, int side) => "{\"LampCode\":" + code + ",\"ExpireTime\":\"" + DateTime.Now.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss") + "\",\"PleaseGodId\":7,\"LampLeftOrRight\":" + side + "}";
        using var app = Open(new TestApp().Reply("qft/GetPleaseGods", 0, "{\"BlessTower_Pleases\":[{\"Id\":7,\"GodCode\":4003,\"LeftLamp\":9001,\"RigthLamp\":9002,\"TributeList\":{}},{\"Id\":8,\"GodCode\":4010,\"TributeList\":{}}],\"blessTowerLampBuys\":[" + Lamp(9001, 1) + "," + Lamp(9002, 2) + "]}", key: "UId=1"));
        const string Second = Altar + "QifutaiItem(Clone)/Viewport/Content/8/";
        // Lighting list row [0], lamp 9002, from deity 8's lamp slot moves it. Deity 7 keeps its
        // left lamp at 13 and loses the right one at 14, while deity 8 gains one at 13.
        app.Tap(Second + "13");
        app.Tap("Bottom/GongDengPage/ScrollView/Viewport/Content/Item(Clone)[0]");
        app.Tap("Bottom/DianDengPage/Function/XianShiYinCang");
        Assert.Contains("POST qft/TributeLamp UId=1&LeftOrRight=1&TributeCode=9002&PleaseGodId=8", app.Requests);
        Assert.Contains(God + "13/YingHuoChong(Clone)", app.Show());
        Assert.DoesNotContain(God + "14/YingHuoChong(Clone)", app.Show());
        Assert.Contains(Second + "13/YingHuoChong(Clone)", app.Show());
    }

    [Fact]
    public void ShopListsOfferingsAndExchangesOne()
    {
        using var app = Open(new TestApp());
        // The shop loads ShopType 0 first; item 102 shows the owned count in brackets and its
        // price per piece.
        app.Tap(Altar + "HengLiang/Shop");
        Assert.Contains("POST qft/GetShoppingMall UId=1&ShopType=0", app.Requests);
        const string Lotus = "Bottom/QiFuShopPage/FunctionContent/Hua(Clone)/0/0/102";
        Assert.Equal("莲花(0)", app.TextOf(Lotus + "/3"));
        Assert.Equal("10/1个", app.TextOf(Lotus + "/4"));
        app.Tap(Lotus);
        Assert.Equal("兑换10元宝", app.TextOf("ShangGong(Clone)/0/2/0"));
        // MarkPaid before the exchange lets the yuanbao exchange succeed, raising the count from 0
        // to 1.
        app.Server.MarkPaid("qft/ExchangeShop");
        app.TapShown("ShangGong(Clone)/0/2");
        Assert.Contains("POST qft/ExchangeShop UId=1&TributeCode=102", app.Requests);
        Assert.Equal("莲花(1)", app.TextOf(Lotus + "/3"));
        // In the incense tab an exchange made without a new MarkPaid takes item 3002 from 0 to 3.
        app.Tap("Bottom/QiFuShopPage/FunctionChoose/Xiang");
        Assert.Equal("德香(0)", app.TextOf("Xiang(Clone)/0/0/3002/3"));
        app.Tap("Bottom/QiFuShopPage/FunctionContent/Xiang(Clone)/0/0/3002");
        app.TapShown("ShangGong(Clone)/0/2");
        Assert.Equal("德香(3)", app.TextOf("Xiang(Clone)/0/0/3002/3"));
    }
}
