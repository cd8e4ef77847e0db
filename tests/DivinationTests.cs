/*
 * Drives the divination screens end to end through TestApp: six-line casting, plum-blossom
 * casting, the topic hub and the lot draw. Each test opens its tile from a logged-in home tab,
 * walks scene paths with Tap, Scroll and Type, and reads back screen texts, the current screen
 * name and the request log. Paid readings are first tapped while unpaid, to check the purchase
 * dialog. Server.MarkPaid then flips the purchase check before the same tap is repeated, so that
 * order of steps matters.
 */
using Xunit;

public class DivinationTests
{
    /// <summary>
    /// Path prefix of the plum-blossom form; its children 1, 2 and 4 are the casting methods used
    /// below.
    /// </summary>
    const string MH = "Bottom/MeiHuaYiShu/ScrollView/Viewport/Content/";
    /// <summary>
    /// Path prefix of the result page's content, shared by the six-line and plum-blossom results
    /// and their save buttons.
    /// </summary>
    const string GX = "Bottom/GuaXiangJieGua/FunctionCentent/GuaXiang/Viewport/Content/";
    /// <summary>Logged in, on the 首页 tab, then the entry tile tapped.</summary>
    static TestApp Open(string tile)
    {
        return new TestApp().LoggedIn().Start().OpenFromHomeTab(tile);
    }

    [Fact]
    public void LiuYaoTossesSixLinesChecksPurchaseThenReadsAndSaves()
    {
        using var app = Open("LiuYaoPaiPan");
        // Topic item 3 is the one the reading later shows as 气运 and the save request carries as
        // SQSX.
        app.Tap("Bottom/QiuShiWenGua/ScrollView/Viewport/Content/item(Clone)[3]");
        app.Tap("Bottom/QiuShiWenGua/BaGuaPan");
        Assert.Equal("LiuYaoPage", app.Screen);
        // Even tosses tap GuiKe and odd ones shake, so each input is used three times; the player
        // runs idle between tosses.
        for (int i = 0; i < 6; i++)
        {
            app.Do(i % 2 == 0 ? "tap Bottom/LiuYaoPage/GuiKe" : "shake");
            Player.RunUntilIdle(2);
        }
        // Each cast line renders one Text2 under Gua/item(Clone), so exactly six such lines in the
        // dump means every toss landed once.
        Assert.Equal(6, app.Show().Split('\n').Count(l => l.Contains("/Gua/item(Clone)") && l.Contains("/Text2 text=")));
        // Unpaid, the reading is refused: the VIP dialog opens and the screen stays on LiuYaoPage.
        app.Tap("Bottom/LiuYaoPage/JieGua(Clone)");
        Assert.Equal("该功能需要购买后使用", app.TextOf("VipDialog(Clone)/BG/Content"));
        Assert.Equal("LiuYaoPage", app.Screen);

        app.Server.MarkPaid("qg/GetIsBuyDivination");
        // the casting time is now: the test's own pillars (a 辛酉 day) instead of today's
        app.Reply("qg/GetLiuYaoZhanBuData", 0, new { MLBZ = new { NGZ = "丙午", YGZ = "庚子", RGZ = "辛酉", SGZ = "丙申" } });
        app.Tap("Bottom/LiuYaoPage/JieGua(Clone)");
        Assert.Equal("GuaXiangJieGua", app.Screen);
        Assert.Equal("气运", app.TextOf("Top/zhanshi"));
        // A 辛酉 day lies in the 甲寅 decade, which lacks 子 and 丑, hence 日空：子丑; a 辛 day also starts
        // the spirits with 白虎 on the bottom line.
        Assert.Equal("日空：子丑", app.TextOf("Bottom/kongwang"));
        Assert.Equal("白虎", app.TextOf("Center/liushen0"));
        app.Tap(GX + "Buttons/saveGua");
        // Saving posts the topic URL-encoded as SQSX, then moves on to the records screen.
        Assert.Contains(app.Requests, s => s.StartsWith("POST qg/SaveLiuYaoZhanBuData") && s.Contains("SQSX=%E6%B0%94%E8%BF%90"));
        Assert.Equal("ZhanBuJiLu", app.Screen);
    }

    [Fact]
    public void MeiHuaCastsByPillarsTimeAndTrigramsBehindThePurchaseCheck()
    {
        using var app = Open("MeiHuaYiShu");
        app.Tap("Bottom/QiuShiWenGua/BaGuaPan");
        Assert.Equal("您现在占卜的是：求财", app.TextOf("MeiHuaYiShu/TitleBar/title"));
        // 2: hexagram names and a birth date found from four pillars
        app.Tap(MH + "2/xuangua");
        app.Tap("Bottom/MeiHuaYiShu/ChooseGuaMing(Clone)/Operation/GainData");
        app.Tap(MH + "2/type/sizhu");
        app.Tap(MH + "2/qiguatime");
        // The reply is keyed to CD=民国, and its 1924 year is listed as 民国十三年 in the reverse-lookup
        // dialog.
        app.Reply("jc/GetNianHaoByChaoDai", 0, new[] { new { CD = "民国", NH = "民国", NC = new[] { new { GLN = 1924, NC = "十三年" } } } }, key: "CD=民国");
        app.Tap("Bottom/MeiHuaYiShu/ChooseGanZhi(Clone)/Operation/GainData");
        Assert.Equal("民国十三年", app.TextOf("BaZiFanTuiDialog(Clone)/ScrollView/Viewport/Content/item(Clone)/chaodai"));
        // Picking that row fills the casting time with the birth moment found from the pillars,
        // 1924-02-15 00:15.
        app.Tap("Bottom/MeiHuaYiShu/BaZiFanTuiDialog(Clone)/ScrollView/Viewport/Content/item(Clone)");
        Assert.Equal("1924年02月15日00点15分", app.TextOf(MH + "2/qiguatime"));
        app.Tap(MH + "2/Sure");
        // Sure on the pillars form is refused while unpaid, and the purchase check goes out with
        // ZBLX=2.
        Assert.Equal("该功能需要购买后使用", app.TextOf("VipDialog(Clone)/BG/Content"));
        Assert.Contains(app.Requests, s => s == "POST qg/GetIsBuyDivination Uid=1&ZBLX=2");

        // 1: by time; 2023-04-05 8 o'clock is 癸 (10) year, 闰二 (2) month, 十五 day, 辰 (5) hour: 27 % 8 = 3 离 over 32 % 8 = 0 坤, line 32 % 6 = 2 moving
        app.Server.MarkPaid("qg/GetIsBuyDivination");
        app.Tap(MH + "1/qiguatime");
        // The hour wheel starts at the current hour, so scrolling by 8 minus now lands on 8. At
        // 14:00 that is -6 rows, which matches hour=8 in the request.
        app.Scroll("Bottom/MeiHuaYiShu/ChooseGongNongLi(Clone)/GongLiData/ScrollViewHour", 8 - System.DateTime.Now.Hour);
        app.PickDate("Bottom/MeiHuaYiShu/ChooseGongNongLi(Clone)/", 2023, 4, 5);
        app.Tap(MH + "1/Sure");
        Assert.Equal("GuaXiangJieGua", app.Screen);
        Assert.Contains(app.Requests, s => s.StartsWith("POST qg/GetMeiHuaYiShuData Uid=1&year=2023&month=4&day=5&hour=8&"));
        Assert.Equal("<color=#E01818>癸卯</color>年<color=#E01818>闰二</color>月<color=#E01818>十五</color>日<color=#E01818>辰</color>时", app.TextOf(GX + "Top/time2"));
        Assert.Equal("火地晋", app.TextOf(GX + "Center/guaming1"));
        Assert.Equal("火水未济", app.TextOf(GX + "Center/guaming2"));
        app.Tap(GX + "Buttons/saveGua");
        Assert.Contains(app.Requests, s => s.StartsWith("POST qg/SaveMeiHuaYiShuData") && s.Contains("QGMC=火地晋"));

        // 4: upper 震 (wheel turned three rows), lower 兑 (one row); the rule 自定义, line 1: the bottom line moves
        app.Tap("Bottom/ZhanBuJiLu/TitleBar/back");
        app.Tap("Bottom/GuaXiangJieGua/TitleBar/back");
        app.Tap(MH + "4/guashu");
        // The wheels start on 乾 1: three rows give 震 4, and one row gives 兑 2, as the
        // lower-trigram label checks.
        app.Scroll("Bottom/MeiHuaYiShu/ChooseGuaMing(Clone)/TimeData/ScrollViewZhu", 3);
        app.Scroll("Bottom/MeiHuaYiShu/ChooseGuaMing(Clone)/TimeData/ScrollViewBian", 1);
        app.Tap("Bottom/MeiHuaYiShu/ChooseGuaMing(Clone)/Operation/GainData");
        Assert.Equal("兑2", app.TextOf(MH + "4/guashu/xiagua"));
        app.Tap(MH + "4/qiguatime");
        app.Tap("Bottom/MeiHuaYiShu/ChooseGongNongLi(Clone)/Operation/GainData");
        app.Tap(MH + "4/type/zidingyi");
        app.Tap(MH + "4/type/num");
        // DongYao/0 is the bottom line. 兑 (yang, yang, yin) with its bottom line changed is 坎
        // (yin, yang, yin), so 雷泽归妹 becomes 雷水解.
        app.Tap("Bottom/MeiHuaYiShu/ChooseDongYao/DongYao/0");
        app.Tap(MH + "4/Sure");
        Assert.Equal("雷泽归妹", app.TextOf(GX + "Center/guaming1"));
        Assert.Equal("雷水解", app.TextOf(GX + "Center/guaming2"));
        // 归妹's lines are 兑's 丁巳 丁卯 丁丑 below 震's 庚午 庚申 庚戌, named from 兑宫's metal
        Assert.Equal("官鬼丁巳火", app.TextOf(GX + "Center/bengua0"));
        app.Tap("Bottom/GuaXiangJieGua/FunctionChoose/jiegua");
        // 归妹 is 兑宫's 归魂 hexagram, 解 震宫's second-generation one
        Assert.Equal("兑宫归魂卦 上卦震为雷 下卦兑为泽", app.TextOf("ZhuGua/info/guatype") + " " + app.TextOf("ZhuGua/info/yixiang1") + " " + app.TextOf("ZhuGua/info/yixiang2"));
        Assert.Equal("震宫二世卦 上卦震为雷 下卦坎为水", app.TextOf("BianGua/info/guatype") + " " + app.TextOf("BianGua/info/yixiang1") + " " + app.TextOf("BianGua/info/yixiang2"));
        Assert.Equal("世爻在第2爻，应爻在第5爻。以世应生克、动爻变化断吉凶。", app.TextOf("BianGua/tuiduan/Text"));
        app.Tap(GX + "Buttons/onceMore");
        Assert.Equal("QiuShiWenGua", app.Screen);
    }

    [Fact]
    public void HubRefusesEmptyTopicAndQiMenIsNotOpenYet()
    {
        using var app = Open("QiMenDunJia");
        // A custom topic with an empty box is refused by a toast before the method is looked at.
        app.Tap("Bottom/QiuShiWenGua/Custom");
        app.Tap("Bottom/QiuShiWenGua/BaGuaPan");
        Assert.Equal("测算内容不能为空", app.TextOf("Top/toast/Text"));
        app.Type("Bottom/QiuShiWenGua/InputField", "问事");
        app.Tap("Bottom/QiuShiWenGua/BaGuaPan");
        // With a topic set, the 奇门 entry only toasts 近期开放 and stays on the hub. Switching to
        // Type/1 opens the plum-blossom form with the custom topic.
        Assert.Equal("近期开放", app.TextOf("Top/toast/Text"));
        Assert.Equal("QiuShiWenGua", app.Screen);
        app.Tap("Bottom/QiuShiWenGua/Type/1");
        app.Tap("Bottom/QiuShiWenGua/BaGuaPan");
        Assert.Equal("您现在占卜的是：问事", app.TextOf("MeiHuaYiShu/TitleBar/title"));
    }

    [Fact]
    public void QiuQianChoosesASetDrawsByShakeAndShowsVerseAndReading()
    {
        using var app = Open("LingQian/QiuQian");
        Assert.Equal("QiuQianPage", app.Screen);
        app.Tap("Bottom/QiuQianPage/TitleBar/title");
        // Set item 3 is 关帝灵签, and its reading is shown under panel 3 of JieQianDialog.
        app.Tap("Bottom/QiuQianPage/QianTypeDialog/ScrollView/Viewport/Content/Item(Clone)[3]");
        Assert.Equal("关帝灵签", app.TextOf("TitleBar/title/name"));
        app.Do("shake");
        Player.RunUntilIdle(3);
        // The drawn number varies, so it is read from qianxu and built into the title pattern
        // alongside one of the five grades.
        string xu = app.TextOf("QianResultDialog/qianxu");
        Assert.Matches("^关帝" + xu + @"\((上上|上吉|中吉|中平|下下)\)$", app.TextOf("QianResultDialog/title"));
        app.Tap("Bottom/QiuQianPage/QianResultDialog/jieqian");
        const string J = "JieQianDialog/ScrollView/Viewport/Content/3/";
        Assert.Equal("关帝灵签" + xu, app.TextOf(J + "title"));
        Assert.StartsWith("东坡解：", app.TextOf(J + "dongpojie"));

        // A second reading, of another set, shows only its own panel.
        app.Tap("Bottom/QiuQianPage/JieQianDialog");
        app.Tap("Bottom/QiuQianPage/TitleBar/title");
        // Set item 1 is 财运灵签, read from panel 1; panel 3 from the earlier reading must be gone.
        app.Tap("Bottom/QiuQianPage/QianTypeDialog/ScrollView/Viewport/Content/Item(Clone)[1]");
        app.Do("shake");
        Player.RunUntilIdle(3);
        app.Tap("Bottom/QiuQianPage/QianResultDialog/jieqian");
        Assert.StartsWith("财运灵签", app.TextOf("JieQianDialog/ScrollView/Viewport/Content/1/title"));
        Assert.DoesNotContain("JieQianDialog/ScrollView/Viewport/Content/3", app.Show());
    }
}
