/*
 * Exercises the 择日 query and the 周公 dream lookup through TestApp, reading results out of the text
 * dump that Show() returns. ZeRiTests opens the page from a 测算 tile and fills the date dialog
 * through a shared picker. It checks the purchase gate, the start-before-end rule and the days
 * listed for a 宜 query and a 忌 query. ZhouGongTests checks the hot list, a category list, keyword
 * search with paging, and the requests made when an entry is opened. Both classes turn the dump's
 * lines into ordered lists of shown text.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ZeRiTests
{
    /// <summary>
    /// Z is the query page root and D the date dialog beneath it; every date-field path is built as
    /// D + field + "/date".
    /// </summary>
    const string Z = "Bottom/ZeRiChaXun/";
    const string D = Z + "DateDialog/BG/";
    /// <summary>Logged in, on the 首页 tab, then the 测算 tile tapped.</summary>
    internal static TestApp Open(string tile)
    {
        return new TestApp().LoggedIn().Start().OpenFromHomeTab("Function/CeSuan/" + tile);
    }

    /// <summary>
    /// Taps the named field's date control first, because the ChooseGongNongLi picker under Z only
    /// exists once a field has opened it.
    /// </summary>
    static void PickDate(TestApp app, string field, int y, int m, int d)
    {
        app.Tap(D + field + "/date");
        app.PickDate(Z + "ChooseGongNongLi(Clone)/", y, m, d);
    }

    static List<string> Days(TestApp app)
    {
        // Each line of Show() is one node. Only NianYueRi text lines inside DateInfo rows are
        // kept, and the value between the first pair of quotes is taken, so the list keeps the
        // on-screen order of the days.
        return app.Show().Split('\n').Where(l => l.Contains("/DateInfo(Clone)") && l.Contains("/NianYueRi text=")).Select(l => l.Split('"')[1]).ToList();
    }

    [Fact]
    public void ZeRiChecksPurchaseAndDateOrderThenListsMarriageDaysAndAvoidDays()
    {
        using var app = Open("jirichaxun");
        app.Tap(Z + "ScrollView/Viewport/Content/Item(Clone)[0]/Types/type(Clone)[0]");
        Assert.Equal("男婚女嫁、迎亲成礼", app.TextOf(D + "JainJie"));
        app.Tap(D + "UseBaZi");
        PickDate(app, "Start", 2026, 12, 28);
        PickDate(app, "End", 2026, 12, 1);
        PickDate(app, "ManDate", 1990, 5, 15);
        app.Tap(D + "WomanDate/date");
        app.Scroll(Z + "ChooseGongNongLi(Clone)/GongLiData/ScrollViewHour", 10 - System.DateTime.Now.Hour);
        app.PickDate(Z + "ChooseGongNongLi(Clone)/", 1990, 8, 20);
        // With nothing bought, Sure must stop at the purchase dialog and must not start the
        // calculation.
        app.Tap(D + "Sure");
        Assert.Equal("该功能需要购买后使用", app.TextOf("VipDialog(Clone)/BG/Content"));
        Assert.DoesNotContain("正在计算相关数据", app.Show());

        app.Server.MarkPaid("jc/GetIsBuyZeRiChaXun");
        app.Tap(D + "Sure");
        Assert.Equal("开始时间大于结束时间", app.TextOf("Top/toast/Text"));
        Assert.Equal("ZeRiChaXun", app.Screen);
        // The range is corrected to run forward, and the same Sure tap now leads to ZeRiListPage.
        PickDate(app, "Start", 2026, 12, 1);
        PickDate(app, "End", 2026, 12, 28);
        app.Tap(D + "Sure");
        Assert.Equal("ZeRiListPage", app.Screen);
        const string L = "Bottom/ZeRiListPage/ScrollView/Viewport/Content/";
        Assert.EndsWith("东四命", app.TextOf(L + "PersionInfo(Clone)[0]/mg"));
        Assert.EndsWith("西四命", app.TextOf(L + "PersionInfo(Clone)[1]/mg"));
        Assert.EndsWith("庚午  甲申  丁巳  乙巳", app.TextOf(L + "PersionInfo(Clone)[1]/bz"));
        // 12-07 (十月廿九) begins 大雪: 子月's 平日, 忌嫁娶 as its 黄历 shows; 12-08 (翼火蛇) on.
        var yi = Days(app);
        Assert.Equal("丙午年十月三十,丙午年冬月初四,丙午年冬月十二,丙午年冬月十六", string.Join(",", yi));
        Assert.Equal("宜：结婚大典", app.TextOf(L + "DateInfo(Clone)[2]/YiJi"));
        Assert.EndsWith("翼火蛇", app.TextOf(L + "DateInfo(Clone)[2]/ErBaXiu"));
        Assert.Equal("<color=#E20C0C>十恶大败日</color> ", app.TextOf(L + "DateInfo(Clone)[5]/FanYiJi"));

        app.Tap("Bottom/ZeRiListPage/TitleBar/back");
        // ChaJi switches the page to the 忌 query, so the same type and range now list days whose
        // YiJi text starts with 忌.
        app.Tap(Z + "ChaJi");
        app.Tap(Z + "ScrollView/Viewport/Content/Item(Clone)[0]/Types/type(Clone)[0]");
        PickDate(app, "Start", 2026, 12, 1);
        PickDate(app, "End", 2026, 12, 28);
        app.Tap(D + "Sure");
        Assert.Equal("ZeRiListPage", app.Screen);
        Assert.Equal("丙午年十月廿六,丙午年十月廿八,丙午年十月廿九,丙午年冬月初二,丙午年冬月初九,丙午年冬月十一,丙午年冬月十四", string.Join(",", Days(app)));
        Assert.Equal("忌：结婚大典", app.TextOf("DateInfo(Clone)[0]/YiJi"));
        app.Tap("Bottom/ZeRiListPage/TitleBar/back");
        // A different category and type with the same range must list a 宜：竖柱上梁 day first.
        app.Tap(Z + "ScrollView/Viewport/Content/Item(Clone)[2]/Types/type(Clone)[7]");
        PickDate(app, "Start", 2026, 12, 1);
        PickDate(app, "End", 2026, 12, 28);
        app.Tap(D + "Sure");
        Assert.Equal("宜：竖柱上梁", app.TextOf("DateInfo(Clone)[0]/YiJi"));
    }
}

public class ZhouGongTests
{
    /// <summary>
    /// Prefix of every list row; Entries and the LoadMore checks match against it.
    /// </summary>
    const string C = "Bottom/ZhouGongList/ScrollView/Viewport/Content/";

    /// <summary>The entry names the list shows, comma-separated.</summary>
    static string Entries(TestApp app)
    {
        // Keeps only item lines that carry a text attribute and takes the quoted value, giving the
        // names in list order.
        return string.Join(",", app.Show().Split('\n').Where(l => l.StartsWith(C + "Item(Clone)") && l.Contains(" text=")).Select(l => l.Split('"')[1]));
    }

    [Fact]
    public void DreamsHotListCategoryKeywordSearchPagesAndEntryBrowse()
    {
        // The planted reply gives a one-entry hot list, checked on the next screen before any
        // other action.
        using var app = new TestApp().Reply("jc/GetHotJieMeng", 0, "[{\"ID\":30,\"JMMC\":\"梦见飞\",\"WYLJ\":\"https://files.example/jiemeng/30.html\"}]").LoggedIn().Start().OpenFromHomeTab("Function/CeSuan/jiemeng");
        var sent = app.Requests;
        Assert.Equal("梦见飞", app.TextOf("ReMen/item(Clone)/0"));
        // Opening category 1 must request page 1 of that class; eight entries with no LoadMore row
        // mean a single page.
        app.Tap("Bottom/ZhouGongJieMeng/Type/1");
        Assert.Contains("POST jc/GetSonClassify Class=动物类&Page=1", sent);
        Assert.Equal("梦见蛇,梦见蛇咬人,梦见白蛇,梦见水蛇,梦见猫,梦见狗,梦见水牛,梦见鱼", Entries(app));
        Assert.DoesNotContain("LoadMore(Clone)", app.Show());
        app.Tap("Bottom/ZhouGongList/TitleBar/back");
        // An empty keyword gives a toast and no page change.
        app.Tap("Bottom/ZhouGongJieMeng/MengJing/JieMeng");
        Assert.Equal("请输入解梦关键词", app.TextOf("Top/toast/Text"));
        Assert.Equal("ZhouGongJieMeng", app.Screen);
        // A keyword with no hits opens ZhouGongList with no rows and no LoadMore.
        app.Type("Bottom/ZhouGongJieMeng/MengJing", "龙");
        app.Tap("Bottom/ZhouGongJieMeng/MengJing/JieMeng");
        Assert.Equal("ZhouGongList", app.Screen);
        Assert.DoesNotContain(C + "Item(Clone)", app.Show());
        Assert.DoesNotContain("LoadMore(Clone)", app.Show());
        app.Tap("Bottom/ZhouGongList/TitleBar/back");
        app.Type("Bottom/ZhouGongJieMeng/MengJing", "水");
        app.Tap("Bottom/ZhouGongJieMeng/MengJing/JieMeng");
        Assert.Equal("梦见水手,梦见水蛇,梦见水牛,梦见水仙花,梦见水草,梦见水杯,梦见落水,梦见喝水,梦见洪水,梦见流水", Entries(app));
        // LoadMore must request page 2 with the keyword URL-encoded and append it to the list; the
        // list ends on the four new names, and no LoadMore remains afterwards.
        app.Tap(C + "LoadMore(Clone)");
        Assert.Contains("POST jc/SearchJieMeng Keyword=%E6%B0%B4&Page=2", sent);
        Assert.EndsWith("梦见流水,梦见海水,梦见水鬼,梦见水井", Entries(app));
        Assert.DoesNotContain("LoadMore(Clone)", app.Show());
        app.Tap("Bottom/ZhouGongList/TitleBar/back");
        app.Type("Bottom/ZhouGongJieMeng/MengJing", "蛇");
        app.Tap("Bottom/ZhouGongJieMeng/MengJing/JieMeng");
        Assert.Equal("梦见蛇,梦见蛇咬人,梦见白蛇,梦见水蛇", Entries(app));
        Assert.DoesNotContain("LoadMore(Clone)", app.Show());
        // Opening the third entry must post a Browse for its ID and then fetch that entry's page
        // in WebviewPage.
        app.Tap(C + "Item(Clone)[2]");
        Assert.Contains("POST jc/Browse ID=6", sent);
        Assert.Equal("WebviewPage", app.Screen);
        Assert.Contains("GET jiemeng/6.html", sent);
    }
}
