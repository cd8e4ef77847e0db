using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// BaZi charts, bone weight, marriage matching, boy or girl and number reading, from the 首页 tab.
/// </summary>
public class BaZiTests
{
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
        app.Tap(PP + "brithday");
        app.Tap("Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/Type/find");
        Assert.Equal("清", app.TextOf("ChooseChaoDai(Clone)/" + Item + "[1]/Label"));
        app.Tap("Bottom/BaZiPaiPan/ChooseChaoDai(Clone)/Operation/Sure");
        Assert.Equal("公元619年", app.TextOf(Item + "[1]/GongLiNian"));
        Assert.Equal("唐-高祖", app.TextOf(Item + "[1]/JieShao"));
        app.Tap("Bottom/BaZiPaiPan/ChaoDaiDialog(Clone)/" + Item + "[1]");
        app.Tap("Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/Operation/GainData");
        Assert.StartsWith("619年", app.TextOf("paipaninfo/brithday"));
        app.Tap(PP + "address");
        app.ChoosePlace("Bottom/BaZiPaiPan/", 1);
        Assert.Equal("中国上海市上海市黄浦区", app.TextOf("paipaninfo/address"));
        app.Tap(PP + "cesuan");
        Assert.Equal(Unpaid, app.TextOf("BaZiPaiPan/VipDialog(Clone)/BG/Content"));
        Assert.Equal("BaZiPaiPan", app.Screen);
        Assert.Contains(app.Requests, l => l == "POST bz/GetIsBuyPuTongPan Uid=1&year=619");
    }

    [Fact]
    public void EraLookupCode3OffersPurchaseThatIsRefused()
    {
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
        using var app = Open("BaZiPaiPan");
        const string F = "Bottom/BaZiPaiPan/Founction/fantuiinfo/";
        app.Tap("Bottom/BaZiPaiPan/FanTui");
        app.Type(F + "name", "李四");
        app.Tap(F + "fantui");
        app.Tap("Bottom/BaZiPaiPan/ChooseGanZhi(Clone)/Operation/GainData");
        Assert.Equal("甲子年丙寅月甲子日甲子时", app.TextOf("fantuiinfo/fantui"));
        app.Tap(F + "cesuan");
        Assert.Equal("BaZiFanTui", app.Screen);
        Assert.Contains(app.Requests, l => l == "POST bz/GetShengRiByBaZi NGZ=甲子&YGZ=丙寅&RGZ=甲子&SGZ=甲子");
        Assert.Equal("1924年02月15日00点00分", app.TextOf("item(Clone)/time"));
        app.Tap("Bottom/BaZiFanTui/ScrollView/Viewport/Content/item(Clone)");
        Assert.Equal(Unpaid, app.TextOf("BaZiFanTui/VipDialog(Clone)/BG/Content"));
        Assert.Contains(app.Requests, l => l == "POST bz/GetIsBuyPuTongPan Uid=1&year=1924");
    }

    [Fact]
    public void ChartShowsPillarsAndRecomputesAndLoadsLuckYears()
    {
        using var app = Open("BaZiPaiPan", a =>
        {
            a.Server.MarkPaid("bz/GetIsBuyPuTongPan");
            string day = "day=" + DateTime.Now.AddDays(1).Day;
            string json = File.ReadAllText(Path.Combine(a.Data, "api", "bz", "GetBaZiPaiPan.json")).Replace("\"XZ\":\"双鱼座\"", "\"XZ\":\"次日\"");
            Directory.CreateDirectory(Path.Combine(a.Data, "api", "bz", "GetBaZiPaiPan"));
            File.WriteAllText(Path.Combine(a.Data, "api", "bz", "GetBaZiPaiPan", day + ".json"), json);
        });
        app.Type(PP + "name", "张三");
        app.Tap(PP + "gender/man");
        app.Tap(PP + "brithday");
        app.Tap("Bottom/BaZiPaiPan/ChooseGongNongLi(Clone)/Operation/GainData");
        app.Tap(PP + "address");
        app.ChoosePlace("Bottom/BaZiPaiPan/", 1);
        app.Tap(PP + "cesuan");
        Assert.Equal("XianTianMingPan", app.Screen);
        Assert.Equal("乾造", app.TextOf("Top/QianKun"));
        Assert.Equal("丁巳[沙中土]", app.TextOf("TaiYuan/Text"));
        Assert.Equal("天乙贵人", app.TextOf("ZhiShen/Ri/1"));
        Assert.Equal("双鱼座", app.TextOf("xingzuo/Text"));
        const string X = "Bottom/XianTianMingPan/ScrollView/Viewport/Content/";
        app.Tap(X + "ChangeTime/RiJia");
        Assert.Equal("次日", app.TextOf("xingzuo/Text"));
        app.Tap(X + "PaiDaYun/Top/Info/item(Clone)[1]");
        Assert.Equal("1996", app.TextOf("PaiLiuNian/Top/Viewport/Content/item(Clone)[0]/nian"));
        Assert.Equal("13岁", app.TextOf("PaiLiuNian/Top/Viewport/Content/item(Clone)[0]/nianling"));
        Assert.Contains(app.Requests, l => l == "POST bz/GetLiuNianDaYun year=1996&month=7&day=29&hour=0&minute=0&second=0&jsn=2006&rg=癸&srn=1984");
    }

    [Fact]
    public void ListPagesPinsDeletesAndOpensChart()
    {
        using var app = Open("BaZiPaiPan");
        const string L = "Bottom/BaZiListPage/ScrollView/Viewport/Content/", S = "Bottom/BaZiListPage/SettingDialog/";
        app.Tap("Bottom/BaZiPaiPan/TitleBar/jilu");
        app.Tap(L + "loadmore");
        Assert.Equal("赵六", app.TextOf("item(Clone)[2]/name"));
        app.Tap(L + "item(Clone)[1]/setting");
        Assert.Equal("置顶记录", app.TextOf("totop/Label"));
        app.Tap(S + "Popup/totop");
        app.Tap(S + "option/sure");
        Assert.Equal("王芳", app.TextOf("item(Clone)[0]/name"));
        app.Tap(L + "item(Clone)[2]/setting");
        app.Tap(S + "Popup/delete");
        app.Tap(S + "option/sure");
        Assert.DoesNotContain("赵六", app.Show());
        Assert.Contains(app.Requests, l => l == "POST bz/StickieUserAddBaZi Uid=1&JLID=12");
        Assert.Contains(app.Requests, l => l == "POST bz/DeleteUserAddBaZi Uid=1&JLID=13");
        app.Tap(L + "item(Clone)[0]");
        Assert.Equal("XianTianMingPan", app.Screen);
        Assert.Equal("坤造", app.TextOf("Top/QianKun"));
        Assert.Contains(app.Requests, l => l.StartsWith("POST bz/GetBaZiPaiPan uid=1&year=1990&month=6&day=15&hour=8&minute=5") && l.Contains("xb=2&xm=王芳"));
    }

    [Fact]
    public void ChengGuOffersPurchaseThenShowsWeightAndVerse()
    {
        using var app = Open(Min + "chenggucesuan");
        app.Tap("Bottom/ChengGuFenXi/Info/brithday");
        app.Tap("Bottom/ChengGuFenXi/ChooseGongNongLi(Clone)/Operation/GainData");
        app.Tap("Bottom/ChengGuFenXi/CeSuan");
        Assert.Equal(Unpaid, app.TextOf("ChengGuFenXi/VipDialog(Clone)/BG/Content"));
        Assert.Equal("ChengGuFenXi", app.Screen);
        app.Server.MarkPaid("jc/GetIsBuyChengGu");
        app.Tap("Bottom/ChengGuFenXi/CeSuan");
        Assert.Equal("ChengGuDetail", app.Screen);
        // 甲子 1.2 + 寅 0.6 + 廿八 0.8 + 子 1.6
        Assert.Equal("骨重四两二钱", app.TextOf("Content/GuZhong"));
        Assert.StartsWith("四两二钱命", app.TextOf("Content/YuanWen"));
    }

    [Fact]
    public void HeHunOffersPurchaseThenShowsBothPeople()
    {
        using var app = Open(Min + "bazihehun");
        const string H = "Bottom/BaZiHeHun/";
        app.Tap(H + "NanFang/place");
        app.ChoosePlace(H, 0);
        app.Tap(H + "NanFang/brithday");
        app.Tap(H + "ChooseGongNongLi(Clone)/Operation/GainData");
        app.Tap(H + "NvFang/place");
        app.ChoosePlace(H, 2);
        app.Tap(H + "NvFang/brithday");
        app.Tap(H + "ChooseGongNongLi(Clone)/Type/nongli");
        app.Tap(H + "ChooseGongNongLi(Clone)/Operation/GainData");
        Assert.Equal("中国广东省广州市越秀区", app.TextOf("NvFang/place"));
        Assert.Equal(DateTime.Now.ToString("yyyy年MM月dd日"), app.TextOf("NvFang/brithday"));
        app.Tap(H + "CeSuan");
        Assert.Equal(Unpaid, app.TextOf("BaZiHeHun/VipDialog(Clone)/BG/Content"));
        app.Server.MarkPaid("bz/GetIsBuyBaZiHeHun");
        app.Tap(H + "CeSuan");
        Assert.Equal("HeHunResult", app.Screen);
        Assert.Contains(app.Requests, l => l.StartsWith("POST bz/GetBaZiHeHun nsrlx=1") && l.Contains("&vsrlx=2&") && l.Contains("Njd=-116.4"));
        Assert.Equal("乙丑 戊寅 己巳 庚午", app.TextOf("NvFang/bz/bazi"));
        Assert.Equal("丁巳", app.TextOf("NanFang/tt/toutai"));
        Assert.Equal("己巳", app.TextOf("NvFang/tt/toutai"));
        Assert.Equal("70", app.TextOf("Detail/ZongHeDeFen"));
    }

    [Fact]
    public void ShengNanNvRefusesAgeOutsideRangeAndShowsOneAnswer()
    {
        using var app = Open(Min + "shengnannv");
        const string S = "Bottom/ShengNanNv/", G = S + "ChooseGongNongLi(Clone)/";
        app.Tap(S + "Info/birthday");
        app.Tap(G + "Operation/GainData");
        app.Tap(S + "Info/mociyuejing");
        app.Tap(G + "Operation/GainData");
        app.Tap(S + "CeSuan");
        Assert.Equal("年龄不在18-45范围内", app.TextOf("toast/Text"));
        // born 2007-03-15 (lunar 正月廿六), last period 2024-03-15 (lunar 二月初六, 卯 month): age 18, the table's 卯 cell is 男
        foreach (var (field, year) in new[] { ("birthday", 2007), ("mociyuejing", 2024) })
        {
            app.Tap(S + "Info/" + field);
            app.PickDate(G, year, 3, 15);
            Assert.StartsWith(year + "年3月15日", app.TextOf("Info/" + field));
        }
        app.Tap(S + "CeSuan");
        Assert.Equal("NanNvTable", app.Screen);
        Assert.Equal(new[] { "ShengNan" }, app.Show().Split('\n').Where(l => l.EndsWith("/ShengNan") || l.EndsWith("/ShengNv")).Select(l => l.Split('/').Last()));
    }

    [Fact]
    public void HaoMaRefusesEmptyOffersPurchaseThenShowsEntry()
    {
        using var app = Open(Min + "haomacesuan");
        const string H = "Bottom/HaoMaCeSuan/";
        app.Tap(H + "CeSuan");
        Assert.Equal("请输入需要测算的号码", app.TextOf("toast/Text"));
        app.Tap(H + "Info/qq");
        Assert.Equal("请输入QQ号码", app.TextOf("num/Placeholder"));
        app.Type(H + "Info/num", "12345678");
        app.Tap(H + "CeSuan");
        Assert.Equal(Unpaid, app.TextOf("HaoMaCeSuan/VipDialog(Clone)/BG/Content"));
        Assert.Equal("HaoMaCeSuan", app.Screen);
        Assert.Contains(app.Requests, l => l == "POST jc/GetHaoMaCeSuanData Uid=1&Number=12345678");
        app.Server.MarkPaid("jc/GetHaoMaCeSuanData");
        app.Tap(H + "CeSuan");
        Assert.Equal("HaoMaDetail", app.Screen);
        Assert.Equal("12345678", app.TextOf("FindNum/Text"));
        Assert.Equal("23数：数理顺畅，主平稳发展、渐有所成<color=red>【吉】</color>", app.TextOf("Content/GuZhong"));
        Assert.Equal("数字23属吉数。保持勤勉，可得顺利。", app.TextOf("Content/JieShi"));
    }
}
