/*
 * Each test drives the app through TestApp: it logs in, opens a 首页 entry, taps, types and scrolls
 * nodes addressed by slash paths, and then checks node texts, the current screen and the POST
 * lines in Requests. Paid features are walked twice. First the VipDialog shows its message; then,
 * after Server.MarkPaid, the result screen opens. Canned answers set with Reply, some keyed by
 * request fields, are installed through the before callback so they are in place before Start.
 * Date and time wheels are scrolled by offsets from DateTime.Now, so the picked values come out
 * the same on any run day.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// BaZi charts, bone weight, marriage matching, boy or girl and number reading, from the 首页 tab.
/// </summary>
public class BaZiTests
{
    /// <summary>
    /// Path prefixes that node names are joined onto. Unpaid is the text the VipDialog shows when a
    /// purchase check finds the feature not bought.
    /// </summary>
    const string Min = "MinSuCeSuan/Content/";
    const string PP = "Bottom/BaZiPaiPan/Founction/paipaninfo/";
    const string Item = "ScrollView/Viewport/Content/Item(Clone)";
    const string Unpaid = "该功能需要购买后使用";

    /// <summary>Logged in, 首页 tab, then the entry; before runs ahead of the start.</summary>
    static TestApp Open(string entry, Action<TestApp> before = null)
    {
        var app = new TestApp().LoggedIn();
        before?.Invoke(app);
        return app.Start().OpenFromHomeTab(entry);
    }

    [Fact]
    public void PaiPanEraLookupSetsYearAndSaveOffersPurchase()
    {
        using var app = Open("BaZiPaiPan");
        app.Type(PP + "name", "张三");
        // a 农历 pick first: the picker reopens on 公历 and the era year below is taken as 公历
        app.Tap(PP + "brithday");
        app.TapShown("ChooseGongNongLi(Clone)/Type/nongli", "ChooseGongNongLi(Clone)/Operation/GainData", PP + "brithday");
        app.Tap("Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/Type/find");
        Assert.Equal("民国", app.TextOf("ChooseChaoDai(Clone)/" + Item + "[1]/Label"));
        app.Tap("Bottom/BaZiPaiPan/ChooseChaoDai(Clone)/" + Item + "[1]");
        app.Tap("Bottom/BaZiPaiPan/ChooseChaoDai(Clone)/Operation/Sure");
        // The era rows run one per year from 元年, so row 37 is the 38th year of 民国: 1912 + 37 =
        // 1949.
        Assert.Equal("三十八年 公元1949年", app.TextOf(Item + "[37]/NianShu") + " " + app.TextOf(Item + "[37]/GongLiNian"));
        // Tapping the dialog's BG closes the year list and returns to the dynasty chooser, whose
        // row 0 the next assert shows to be the 清 reigns.
        app.Tap("Bottom/BaZiPaiPan/ChaoDaiDialog(Clone)/BG");
        app.Tap("Bottom/BaZiPaiPan/ChooseChaoDai(Clone)/" + Item + "[0]");
        app.Tap("Bottom/BaZiPaiPan/ChooseChaoDai(Clone)/Operation/Sure");
        Assert.Equal("康熙元年 公元1662年 清-圣祖", app.TextOf(Item + "[47]/NianHao") + app.TextOf(Item + "[47]/NianShu") + " " + app.TextOf(Item + "[47]/GongLiNian") + " " + app.TextOf(Item + "[47]/JieShao"));
        // 宣统元年, July (after 立春): a 己酉 year
        app.Tap("Bottom/BaZiPaiPan/ChaoDaiDialog(Clone)/" + Item + "[294]");
        // Row 294 lies 247 rows after 康熙元年's row 47, so it is 1662 + 247 = 1909, 宣统元年. The month
        // wheel opens on the current month, so scrolling by 7 minus it lands on July: 4 steps in
        // March, -3 in October.
        app.Scroll("Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/GongLiData/ScrollViewMonth", 7 - DateTime.Now.Month);
        app.Tap("Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/Operation/GainData");
        Assert.StartsWith("1909年7月", app.TextOf("paipaninfo/brithday"));
        app.Tap(PP + "address");
        // Place index 1 is read back below as Shanghai's 黄浦区. The chart tests below pick it again
        // for that longitude.
        app.ChoosePlace("Bottom/BaZiPaiPan/", 1);
        Assert.Equal("中国上海市上海市黄浦区", app.TextOf("paipaninfo/address"));
        app.Tap(PP + "cesuan");
        // Casting unpaid leaves the form on screen behind the VipDialog, and the purchase check
        // carries the chosen year, 1909.
        Assert.Equal(Unpaid, app.TextOf("BaZiPaiPan/VipDialog(Clone)/BG/Content"));
        Assert.Equal("BaZiPaiPan", app.Screen);
        Assert.Contains(app.Requests, l => l == "POST bz/GetIsBuyPuTongPan Uid=1&year=1909");
        // bought with 元宝: the server takes the buy, then counts the chart bought and it opens
        app.Server.MarkPaid("bz/UserGouMaiPuTongPan");
        app.Tap("Bottom/BaZiPaiPan/VipDialog(Clone)/BG/Function/YuanBao");
        Assert.Equal("购买成功", app.TextOf("toast/Text"));
        Assert.Contains("POST bz/UserGouMaiPuTongPan Uid=1&zfType=0&sbType=1", app.Requests);
        // The buy and the check are marked paid separately; only after the check is marked does
        // the second cast open XianTianMingPan.
        app.Server.MarkPaid("bz/GetIsBuyPuTongPan");
        app.Tap(PP + "cesuan");
        Assert.Equal("XianTianMingPan", app.Screen);
        // The year pillar's stem and branch each come wrapped in their own color tag.
        Assert.Equal("<color=#c58b54>己</color><color=#f5c234>酉</color>", app.TextOf("QianKun/Nian"));
    }

    [Fact]
    public void EraLookupCode3OffersPurchaseThatIsRefused()
    {
        // A canned code 3 with a message makes the era lookup offer a purchase showing that
        // message. Nothing is marked paid, so the YuanBao buy is refused.
        using var app = Open("BaZiPaiPan", a => a.Reply("jc/GetNianHaoByChaoDai", 3, "", "查年号需要购买"));
        app.Tap(PP + "brithday");
        app.Tap("Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/Type/find");
        app.Tap("Bottom/BaZiPaiPan/ChooseChaoDai(Clone)/Operation/Sure");
        Assert.Equal("查年号需要购买", app.TextOf("VipDialog(Clone)/BG/Content"));
        app.Tap("Bottom/BaZiPaiPan/VipDialog(Clone)/BG/Function/YuanBao");
        Assert.Equal("余额不足，购买未完成", app.TextOf("toast/Text"));
    }

    [Fact]
    public void FanTuiListsDatesAndChosenDateOffersPurchase()
    {
        // The 民国 era lookup is canned to a single year, 1940 as 二十九年, which the first listed
        // date's chaodai shows below.
        using var app = Open("BaZiPaiPan", a => a.Reply("jc/GetNianHaoByChaoDai", 0, new[] { new { CD = "民国", NH = "民国", NC = new[] { new { GLN = 1940, NC = "二十九年" } } } }, key: "CD=民国"));
        const string F = "Bottom/BaZiPaiPan/Founction/fantuiinfo/", G = "Bottom/BaZiPaiPan/ChooseGanZhi(Clone)/TimeData/ScrollView";
        app.Tap("Bottom/BaZiPaiPan/FanTui");
        app.Type(F + "name", "李四");
        app.Tap(F + "fantui");
        // from 甲子 (the wheels list each stem's pillars in turn) to 庚辰 year, 戊寅 month, 甲午 day, 壬申 hour
        foreach (var (wheel, n) in new[] { ("Year", 37), ("Day", 3), ("Hour(Clone)", 8) })
            app.Scroll(G + wheel, n);
        // The month wheel, left unscrolled here, starts at the 寅 month, whose stem follows the
        // year stem: 戊寅 for a 庚 year, 丙寅 for 甲, and three steps on, 丁巳 for a 戊 year. Hour step 8
        // is 申, the ninth branch from 子, and its stem follows the day: 壬申 on a 甲 day, 庚申 on a 戊
        // day.
        app.Tap("Bottom/BaZiPaiPan/ChooseGanZhi(Clone)/Operation/GainData");
        Assert.Equal("庚辰年戊寅月甲午日壬申时", app.TextOf("fantuiinfo/fantui"));
        app.Tap(F + "cesuan");
        Assert.Equal("BaZiFanTui", app.Screen);
        // The four pillars are sent as NGZ, YGZ, RGZ and SGZ, and this first search lists exactly
        // two dates, 1940 and 2000.
        Assert.Contains(app.Requests, l => l == "POST bz/GetShengRiByBaZi NGZ=庚辰&YGZ=戊寅&RGZ=甲午&SGZ=壬申");
        // the chart is cast at 120°E in true solar time, 14 minutes behind the clock in February: 申 from the first minute past 15:00 there
        Assert.Equal("1940年02月21日15点14分", app.TextOf("item(Clone)[0]/time"));
        Assert.Equal("民国二十九年", app.TextOf("item(Clone)[0]/chaodai"));
        Assert.Equal("2000年02月06日15点15分", app.TextOf("item(Clone)[1]/time"));
        Assert.DoesNotContain("item(Clone)[2]", app.Show());
        app.Tap("Bottom/BaZiFanTui/ScrollView/Viewport/Content/item(Clone)[0]");
        Assert.Equal(Unpaid, app.TextOf("BaZiFanTui/VipDialog(Clone)/BG/Content"));
        // Tapping an unpaid date runs the purchase check with that date's year. Once the check is
        // marked paid, the 2000 row opens its chart at the 壬申 hour.
        Assert.Contains(app.Requests, l => l == "POST bz/GetIsBuyPuTongPan Uid=1&year=1940");
        app.Server.MarkPaid("bz/GetIsBuyPuTongPan");
        app.Tap("Bottom/BaZiFanTui/ScrollView/Viewport/Content/item(Clone)[1]");
        Assert.Equal("<color=#40bbc9>壬</color><color=#f5c234>申</color>", app.TextOf("QianKun/Shi"));
        // 甲辰 丙寅 戊戌 庚申: 2024-02-04's 申 holds 立春 (16:27), so the pillars from the first minute after it there
        app.TapShown("XianTianMingPan/TitleBar/back", "BaZiFanTui/TitleBar/back", "fantuiinfo/fantui");
        foreach (var (wheel, n) in new[] { ("Year", 4), ("Month(Clone)", 0), ("Day", 26), ("Hour(Clone)", 8) })
            app.Scroll(G + wheel, n);
        app.Tap("Bottom/BaZiPaiPan/ChooseGanZhi(Clone)/Operation/GainData");
        app.Type(F + "name", "李四");
        app.Tap(F + "cesuan");
        Assert.Equal("2024年02月04日16点41分", app.TextOf("item(Clone)[2]/time"));
        app.Tap("Bottom/BaZiFanTui/ScrollView/Viewport/Content/item(Clone)[2]");
        Assert.Equal("<color=#2cbf0e>甲</color><color=#c58b54>辰</color>", app.TextOf("QianKun/Nian"));
        // 戊申 丁巳 甲午 壬申 (the wheels turned on from where they stand): in May true solar time is ahead of the clock, so 申 from 15:00
        // (梅花 casts a listed time on the clock)
        app.TapShown("XianTianMingPan/TitleBar/back", "BaZiFanTui/TitleBar/back", "fantuiinfo/fantui");
        foreach (var (wheel, n) in new[] { ("Year", 27), ("Month(Clone)", 3), ("Day", -57), ("Hour(Clone)", 8) })
            app.Scroll(G + wheel, n);
        app.Tap("Bottom/BaZiPaiPan/ChooseGanZhi(Clone)/Operation/GainData");
        Assert.Equal("戊申年丁巳月甲午日壬申时", app.TextOf("fantuiinfo/fantui"));
        app.Type(F + "name", "李四");
        app.Tap(F + "cesuan");
        Assert.Equal("1968年05月24日15点00分", app.TextOf("item(Clone)[0]/time"));
    }

    [Fact]
    public void ChartShowsPillarsAndRecomputesAndLoadsLuckYears()
    {
        using var app = Open("BaZiPaiPan", a => a.Server.MarkPaid("bz/GetIsBuyPuTongPan"));
        const string G = "Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/";
        // The & and + in the name must reach the chart screen unchanged, as asserted below.
        app.Type(PP + "name", "张&三+1");
        app.Tap(PP + "gender/man");
        app.Tap(PP + "brithday");
        // 1990-06-15 07:50 in Shanghai (121.49°E): true solar time 6 minutes later less the equation of time's 17 s, still 辰
        app.Scroll(G + "GongLiData/ScrollViewHour", 7 - DateTime.Now.Hour);
        app.Scroll(G + "GongLiData/ScrollViewMinute", 50 - DateTime.Now.Minute);
        app.PickDate(G, 1990, 6, 15);
        app.Tap(PP + "address");
        app.ChoosePlace("Bottom/BaZiPaiPan/", 1);
        app.Tap(PP + "cesuan");
        Assert.Equal("XianTianMingPan", app.Screen);
        Assert.Equal("张&三+1", app.TextOf("name/Text"));
        Assert.Equal("乾造", app.TextOf("Top/QianKun"));
        const string X = "Bottom/XianTianMingPan/ScrollView/Viewport/Content/";
        // The pillar details stay hidden until PaiBaZi's Title is tapped to expand them.
        Assert.DoesNotContain("PaiBaZi/Bottom", app.Show());
        app.Tap(X + "PaiBaZi/Title");
        Assert.Equal("<color=red>庚午</color>年<color=red>五</color>月<color=red>廿三</color>日<color=red>辰</color>时", app.TextOf("nongli/Text"));
        // Ri shows the day pillar's nayin: 1990-06-15 is a 辛亥 day, and 庚戌 and 辛亥 share 钗钏金.
        Assert.Equal("钗钏金", app.TextOf("Bottom/ShiShen/Ri"));
        // 胎元 moves the month pillar 壬午 one stem on and three branches on, giving 癸酉, whose nayin
        // is 剑锋金.
        Assert.Equal("癸酉[剑锋金]", app.TextOf("TaiYuan/Text"));
        Assert.Equal("癸未[杨柳木]", app.TextOf("MingGong/Text"));
        Assert.Equal("天乙贵人", app.TextOf("ZhiShen/Nian/1"));
        Assert.Equal("公历小暑：", app.TextOf("PersonInfo/jieqi2"));
        // (121.49 - 120) × 4 min = 5 min 57.6 s ahead of the clock, less the 17 s equation of
        // time, gives 5 min 40.6 s. So 07:50:00 becomes 07:55:40.6, shown as 41 s.
        Assert.Equal("<color=red>1990</color>年<color=red>06</color>月<color=red>15</color>日 <color=red>07</color>时<color=red>55</color>分<color=red>41</color>秒", app.TextOf("taiyangshi/Text"));
        // 22 days 9 hours to 小暑: 7 years 5 months (a day four months) and 15 days (a 时辰 ten days)
        Assert.Equal("出生后7年5月起运 1997年11月30日", app.TextOf("qiyun/Text") + " " + app.TextOf("jiaoyun/Text"));
        app.Tap(X + "ChangeTime/RiJia");
        // RiJia moves the birth one day on, from 辛亥 to 壬子, whose nayin is 桑柘木.
        Assert.Equal("桑柘木", app.TextOf("Bottom/ShiShen/Ri"));
        // a yang year and a man: forward from 壬午, the second 大运 甲申 from 1990 + 7 (22.4 days to 小暑) + 10
        Assert.Equal("大运顺排：", app.TextOf("PersonInfo/nipai"));
        app.Tap(X + "PaiDaYun/Top/Info/item(Clone)[1]");
        // Age counts the birth year as 1, so 2007 - 1990 + 1 = 18, and 2007 is a 丁亥 year.
        Assert.Equal("2007", app.TextOf("PaiLiuNian/Top/Viewport/Content/item(Clone)[0]/nian"));
        Assert.Equal("18岁", app.TextOf("PaiLiuNian/Top/Viewport/Content/item(Clone)[0]/nianling"));
        Assert.Equal("<color=#ef0808>丁</color><color=#40bbc9>亥</color>", app.TextOf("PaiLiuNian/Top/Viewport/Content/item(Clone)[0]/ganzhi"));
        // The years request ends at jsn=2017, ten years after 2007. It carries rg=壬, the day stem
        // after RiJia moved the day to 壬子.
        Assert.Contains(app.Requests, l => l.StartsWith("POST bz/GetLiuNianDaYun year=2007&") && l.EndsWith("&jsn=2017&rg=壬&srn=1990"));
        // the chart drawn again (a day on) shows its own yearly rows, and the same 大运 asks for its years again
        app.Tap(X + "ChangeTime/RiJia");
        app.Tap(X + "PaiDaYun/Top/Info/item(Clone)[1]");
        // The second RiJia redraws the chart, and tapping the same 大运 then sends the years request
        // again instead of reusing the earlier rows.
        Assert.Equal(2, app.Requests.Count(l => l.StartsWith("POST bz/GetLiuNianDaYun year=2007&")));
        Assert.Equal("2007", app.TextOf("PaiLiuNian/Top/Viewport/Content/item(Clone)[0]/nian"));
    }

    [Fact]
    public void DayPlusOnALunarPickedChartMovesOneSolarDay()
    {
        using var app = Open("BaZiPaiPan", a => a.Server.MarkPaid("bz/GetIsBuyPuTongPan"));
        const string G = "Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/";
        app.Type(PP + "name", "李四");
        app.Tap(PP + "brithday");
        // 1991-02-14 on the 公历 wheels, then 农历 (1990 腊月三十) at 8 o'clock (true solar time 8 minutes earlier in Shanghai, still 辰)
        app.PickLunar(G, 1991, 2, 14, 8);
        app.Tap(PP + "address");
        app.ChoosePlace("Bottom/BaZiPaiPan/", 1);
        app.Tap(PP + "cesuan");
        Assert.Equal("<color=red>庚午</color>年<color=red>腊</color>月<color=red>三十</color>日<color=red>辰</color>时", app.TextOf("nongli/Text"));
        app.Tap("Bottom/XianTianMingPan/ScrollView/Viewport/Content/ChangeTime/RiJia");
        // The moved chart is requested by 公历 date, day 15 with srlx=1. The day therefore crosses
        // the lunar year end to 正月初一 instead of landing after 腊月三十.
        Assert.Contains(app.Requests, l => l.StartsWith("POST bz/GetBaZiPaiPan uid=1&year=1991&month=2&day=15&hour=8&") && l.Contains("&srlx=1&isrun=False&"));
        // 1991-02-15, 正月初一: 辛未 庚寅 丙辰
        Assert.Equal("<color=red>辛未</color>年<color=red>正</color>月<color=red>初一</color>日<color=red>辰</color>时", app.TextOf("nongli/Text"));
        Assert.Equal("<color=#ef0808>丙</color><color=#c58b54>辰</color>", app.TextOf("QianKun/Ri"));
    }

    [Fact]
    public void CastChartIsSavedAndListed()
    {
        using var app = Open("BaZiPaiPan", a => a.Server.MarkPaid("bz/GetIsBuyPuTongPan"));
        app.Type(PP + "name", "李四");
        app.TapShown(PP + "brithday", "ChooseGongNongLi(Clone)/Operation/GainData", PP + "address");
        app.ChoosePlace("Bottom/BaZiPaiPan/", 0);
        app.Tap(PP + "cesuan");
        // The day pillar is read off the chart so the saved list entry can be compared against it.
        string day = app.TextOf("QianKun/Ri");
        app.TapShown("XianTianMingPan/TitleBar/back", "BaZiPaiPan/TitleBar/jilu");
        Assert.Equal("李四", app.TextOf("item(Clone)/name"));
        Assert.StartsWith(DateTime.Now.ToString("yyyy年MM月dd日"), app.TextOf("item(Clone)/date"));
        Assert.Equal(day, app.TextOf("item(Clone)/rgz"));
    }

    [Fact]
    public void ListPagesPinsDeletesAndOpensChart()
    {
        // saved charts (the sample holds none): 张三 pinned and 王芳 on page 1, 赵六 on page 2
        object Saved(int id, string name, int gender, string bz, DateTime t, bool top = false) => new { JLID = id, XM = name, XB = gender, NGZ = bz[..2], YGZ = bz[2..4], RGZ = bz[4..6], SGZ = bz[6..],
            CSRQ = new { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second }, JD = -116.4, WD = 39.9, SFZD = top };
        // Saved builds a record as the list request returns it. The eight-character pillar string
        // is cut into four pairs, the birth time is split into fields, and SFZD marks a pinned
        // record. Pages 1 and 2 are canned separately by their Page and Uid fields.
        using var app = Open("BaZiPaiPan", a => a
            .Reply("bz/GetUserAddBaZi", 0, new { ZYS = 2, BZSJ = new[] { Saved(11, "张三", 1, "甲子丙寅癸巳壬子", new DateTime(1984, 2, 29, 0, 30, 0), true), Saved(12, "王芳", 2, "庚午壬午辛亥壬辰", new DateTime(1990, 6, 15, 8, 5, 0)) } }, key: "Page=1,Uid=1")
            .Reply("bz/GetUserAddBaZi", 0, new { ZYS = 2, BZSJ = new[] { Saved(13, "赵六", 1, "庚辰戊子甲子庚午", new DateTime(2001, 1, 1, 12, 0, 0)) } }, key: "Page=2,Uid=1"));
        const string L = "Bottom/BaZiListPage/ScrollView/Viewport/Content/", S = "Bottom/BaZiListPage/SettingDialog/";
        app.Tap("Bottom/BaZiPaiPan/TitleBar/jilu");
        // loadmore fetches page 2, whose record is appended after page 1's two, at row 2.
        app.Tap(L + "loadmore");
        Assert.Equal("赵六", app.TextOf("item(Clone)[2]/name"));
        // Row 1 is unpinned, so its menu offers 置顶记录. Pinning it moves it to row 0.
        app.Tap(L + "item(Clone)[1]/setting");
        Assert.Equal("置顶记录", app.TextOf("totop/Label"));
        app.Tap(S + "Popup/totop");
        app.Tap(S + "option/sure");
        Assert.Equal("王芳", app.TextOf("item(Clone)[0]/name"));
        app.Tap(L + "item(Clone)[0]/setting");
        // Now pinned, the record's menu offers 取消置顶. Unpinning it puts it back at row 1, after the
        // record the server marks pinned.
        Assert.Equal("取消置顶", app.TextOf("totop/Label"));
        app.Tap(S + "Popup/totop");
        app.Tap(S + "option/sure");
        Assert.Contains(app.Requests, l => l == "POST bz/CancelStickieUserAddBaZi Uid=1&JLID=12");
        Assert.Equal("王芳", app.TextOf("item(Clone)[1]/name"));
        app.Tap(L + "item(Clone)[2]/setting");
        app.Tap(S + "Popup/delete");
        app.Tap(S + "option/sure");
        Assert.DoesNotContain("赵六", app.Show());
        // Pin, unpin and delete each go to the server with the record's JLID: 12 for the one
        // pinned and then unpinned, 13 for the deleted one.
        Assert.Contains(app.Requests, l => l == "POST bz/StickieUserAddBaZi Uid=1&JLID=12");
        Assert.Contains(app.Requests, l => l == "POST bz/DeleteUserAddBaZi Uid=1&JLID=13");
        app.Tap("Bottom/BaZiListPage/TitleBar/back");
        app.Tap("Bottom/BaZiPaiPan/TitleBar/jilu");
        // kept: 王芳 unpinned after the pinned 张三, 赵六 gone with page 2
        Assert.DoesNotContain("loadmore", app.Show());
        Assert.Equal("张三 王芳", app.TextOf("item(Clone)[0]/name") + " " + app.TextOf("item(Clone)[1]/name"));
        Assert.DoesNotContain("赵六", app.Show());
        app.Tap(L + "item(Clone)[1]");
        Assert.Equal("XianTianMingPan", app.Screen);
        // XB=2 in the saved record opens the chart as 坤造.
        Assert.Equal("坤造", app.TextOf("Top/QianKun"));
        // The chart is requested at the saved birth time, 08:05, with the name percent-encoded.
        Assert.Contains(app.Requests, l => l.StartsWith("POST bz/GetBaZiPaiPan uid=1&year=1990&month=6&day=15&hour=8&minute=5") && l.Contains("xb=2&xm=%E7%8E%8B%E8%8A%B3"));
        // 1990-06-15 08:05 in Beijing (116.4°E): true solar time 07:50:19 (the equation of time -17 s), 庚午 壬午 辛亥 壬辰
        Assert.Equal("王芳", app.TextOf("name/Text"));
        // (116.4 - 120) × 4 min = -14 min 24 s, then another -17 s. So 08:05:00 - 14:41 =
        // 07:50:19.
        Assert.Equal("<color=red>1990</color>年<color=red>06</color>月<color=red>15</color>日 <color=red>07</color>时<color=red>50</color>分<color=red>19</color>秒", app.TextOf("taiyangshi/Text"));
        Assert.Equal("<color=#f5c234>辛</color><color=#40bbc9>亥</color>", app.TextOf("QianKun/Ri"));
        Assert.Equal("<color=#40bbc9>壬</color><color=#c58b54>辰</color>", app.TextOf("QianKun/Shi"));
    }

    [Fact]
    public void ChengGuOffersPurchaseThenShowsWeightAndVerse()
    {
        using var app = Open(Min + "chenggucesuan");
        const string G = "Bottom/ChengGuFenXi/ChooseGongNongLi(Clone)/";
        app.Tap("Bottom/ChengGuFenXi/Info/brithday");
        // 1990-06-15 on the 公历 wheels, then 农历 (五月廿三) at 8 o'clock
        app.PickLunar(G, 1990, 6, 15, 8);
        app.Tap("Bottom/ChengGuFenXi/CeSuan");
        // Without a purchase the screen stays on ChengGuFenXi, behind the VipDialog.
        Assert.Equal(Unpaid, app.TextOf("ChengGuFenXi/VipDialog(Clone)/BG/Content"));
        Assert.Equal("ChengGuFenXi", app.Screen);
        app.Server.MarkPaid("jc/GetIsBuyChengGu");
        app.Tap("Bottom/ChengGuFenXi/CeSuan");
        Assert.Equal("ChengGuDetail", app.Screen);
        // The check sends the lunar fields the wheels gave, month 5 and day 23, with srlx=2, while
        // the 公历 requests in this class send srlx=1.
        Assert.Contains(app.Requests, l => l.StartsWith("POST jc/GetIsBuyChengGu Uid=1&year=1990&month=5&day=23&hour=8&minute=") && l.EndsWith("&second=0&srlx=2&isrun=False"));
        // 庚午 0.9 + 午 0.5 + 廿三 0.8 + 辰 0.9
        Assert.Equal("骨重三两一钱", app.TextOf("Content/GuZhong"));
        // 0.9 + 0.5 + 0.8 + 0.9 = 3.1, that is 三两一钱, and the verse text opens with the same
        // weight.
        Assert.StartsWith("三两一钱命", app.TextOf("Content/YuanWen"));
    }

    [Fact]
    public void HeHunOffersPurchaseThenShowsBothPeople()
    {
        using var app = Open(Min + "bazihehun");
        const string H = "Bottom/BaZiHeHun/";
        app.Tap(H + "NanFang/place");
        app.ChoosePlace(H, 0);
        const string G = H + "ChooseGongNongLi(Clone)/";
        // he 1990-06-15 8 o'clock in Beijing; she 1992-04-03 (农历三月初一) 10 o'clock in Guangzhou
        app.Tap(H + "NanFang/brithday");
        // The hour wheel opens on the current hour, so scrolling by 8 minus it lands on 8 o'clock.
        app.Scroll(G + "GongLiData/ScrollViewHour", 8 - DateTime.Now.Hour);
        app.PickDate(G, 1990, 6, 15);
        app.Tap(H + "NvFang/place");
        app.ChoosePlace(H, 2);
        app.Tap(H + "NvFang/brithday");
        app.PickLunar(G, 1992, 4, 3, 10);
        Assert.Equal("中国广东省广州市越秀区", app.TextOf("NvFang/place"));
        app.Tap(H + "CeSuan");
        Assert.Equal(Unpaid, app.TextOf("BaZiHeHun/VipDialog(Clone)/BG/Content"));
        app.Server.MarkPaid("bz/GetIsBuyBaZiHeHun");
        app.Tap(H + "CeSuan");
        Assert.Equal("HeHunResult", app.Screen);
        // Her birth is sent as 公历 1992-04-03 with vsrlx=1, even though it was picked on the lunar
        // wheels.
        Assert.Contains(app.Requests, l => l.StartsWith("POST bz/GetBaZiHeHun nsrlx=1") && l.Contains("&vsrlx=1&visrun=False&Vn=1992&Vy=4&Vr=3&Vs=10&") && l.Contains("Njd=-116.4"));
        Assert.Equal("壬申 癸卯 己酉 己巳", app.TextOf("NvFang/bz/bazi"));
        // 胎元 moves each month pillar one stem and three branches on: his 壬午 gives 癸酉, and her 癸卯
        // gives 甲午.
        Assert.Equal("癸酉", app.TextOf("NanFang/tt/toutai"));
        Assert.Equal("甲午", app.TextOf("NvFang/tt/toutai"));
        // 1990 for a man: (100 - 90) % 9 = 1, 坎; 1992 for a woman: (92 - 4) % 9 = 7, 兑
        Assert.EndsWith("男方命宫为坎宫属于东四命，最佳坐向为坐北。女方命宫为兑宫属于西四命，最佳坐向为坐西。", app.TextOf("Detail/detail1"));
        Assert.Equal("庚午 壬午 辛亥 壬辰", app.TextOf("NanFang/bz/bazi"));
    }

    [Fact]
    public void ShengNanNvRefusesAgeOutsideRangeAndShowsOneAnswer()
    {
        using var app = Open(Min + "shengnannv");
        const string S = "Bottom/ShengNanNv/", G = S + "ChooseGongNongLi(Clone)/";
        app.Tap(S + "Info/birthday");
        // Confirming both pickers as they open gives an age outside 18 to 45, so casting stops
        // with a toast.
        app.Tap(G + "Operation/GainData");
        app.Tap(S + "Info/mociyuejing");
        app.Tap(G + "Operation/GainData");
        app.Tap(S + "CeSuan");
        Assert.Equal("年龄不在18-45范围内", app.TextOf("toast/Text"));
        // born 2006-03-28 (lunar 二月廿九, a day no Gregorian 2006 February has), last period 2024-03-15
        // (lunar 二月初六, 卯 month): age 18, the table's 卯 cell is 男
        foreach (var (field, year, month, day) in new[] { ("birthday", 2006, 3, 28), ("mociyuejing", 2024, 3, 15) })
        {
            app.Tap(S + "Info/" + field);
            app.PickDate(G, year, month, day);
            Assert.StartsWith($"{year}年{month}月{day}日", app.TextOf("Info/" + field));
        }
        app.Tap(S + "CeSuan");
        Assert.Equal("NanNvTable", app.Screen);
        // The lines of Show are filtered to paths ending in ShengNan or ShengNv and cut to their
        // last name. Exactly one answer, ShengNan, must remain.
        Assert.Equal(new[] { "ShengNan" }, app.Show().Split('\n').Where(l => l.EndsWith("/ShengNan") || l.EndsWith("/ShengNv")).Select(l => l.Split('/').Last()));
    }

    [Fact]
    public void HaoMaRefusesEmptyOffersPurchaseThenShowsEntry()
    {
        using var app = Open(Min + "haomacesuan");
        const string H = "Bottom/HaoMaCeSuan/";
        // An empty number stops at a toast.
        app.Tap(H + "CeSuan");
        Assert.Equal("请输入需要测算的号码", app.TextOf("toast/Text"));
        app.Tap(H + "Info/qq");
        // Choosing the QQ kind changes the input's placeholder. The vehicle kind is then chosen
        // for a plate containing a space, + and &.
        Assert.Equal("请输入QQ号码", app.TextOf("num/Placeholder"));
        app.Tap(H + "Info/vehicle");
        app.Type(H + "Info/num", "京A 5+678&8");
        app.Tap(H + "CeSuan");
        Assert.Equal(Unpaid, app.TextOf("HaoMaCeSuan/VipDialog(Clone)/BG/Content"));
        Assert.Equal("HaoMaCeSuan", app.Screen);
        // The number is sent percent-encoded, so its space, + and & stay inside the Number field.
        Assert.Contains(app.Requests, l => l == "POST jc/GetHaoMaCeSuanData Uid=1&Number=%E4%BA%ACA%205%2B678%268");
        app.Server.MarkPaid("jc/GetHaoMaCeSuanData");
        app.Tap(H + "CeSuan");
        Assert.Equal("HaoMaDetail", app.Screen);
        Assert.Equal("京A 5+678&8", app.TextOf("FindNum/Text"));
        // 6788 % 80
        Assert.StartsWith("68数：数理顺畅，主平稳发展、渐有所成", app.TextOf("Content/GuZhong"));
        Assert.Equal("数字68属吉数。保持勤勉，可得顺利。", app.TextOf("Content/JieShi"));
    }
}
