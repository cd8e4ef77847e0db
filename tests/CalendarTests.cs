/*
 * Drives the whole app through TestApp: each test builds an app, often logged in and with canned
 * server replies keyed by request name and parameters, starts it, then taps, scrolls and types by
 * scene path and checks texts, the current screen and the logged requests. The helpers Rows, Turn
 * and LastDay read and move picker wheels through the text dump that Show returns. They work from
 * whatever value a wheel shows at that moment, so no test depends on a wheel's start position.
 * Several tests derive their expectations from DateTime.Now, so the numbers checked change with
 * the day of the run; others pick fixed dates and compare them with known calendar and almanac
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CalendarTests
{
    /// <summary>The rows a wheel shows, top down; its value sits in the second.</summary>
    static List<string> Rows(TestApp app, string wheel)
    {
        // Keeps the dump lines under the wheel's Viewport/Content that carry a TextName text and
        // takes the text between the first pair of quotes. The rows come back in dump order, so
        // index 1 is the value the wheel shows.
        return app.Show().Split('\n').Where(l => l.StartsWith(wheel + "/Viewport/Content/") && l.Contains("/TextName text=")).Select(l => l.Split('"')[1]).ToList();
    }

    /// <summary>Scrolls a wheel from the number it shows (digits or 零..九) to value.</summary>
    static void Turn(TestApp app, string wheel, int value)
    {
        // Index in this string gives the numeral's value: 零 is 0 and 九 is 9.
        const string Digits = "零一二三四五六七八九";
        // Reads the leading numerals of the shown row and maps each one to a digit. For example,
        // "12月" gives 1 and 2, and "二" gives 2. A row starting with any other character, such as
        // 十, yields nothing, and int.Parse then throws.
        var shown = Rows(app, wheel)[1].TakeWhile(c => char.IsDigit(c) || Digits.Contains(c)).Select(c => char.IsDigit(c) ? c - '0' : Digits.IndexOf(c));
        // Scrolls by the difference from the shown value. For example, if the wheel shows 2021 and
        // the target is 2023, it scrolls 2.
        app.Scroll(wheel, value - int.Parse(string.Concat(shown)));
    }

    /// <summary>The wheel's month length: the row above its first day, scrolled back into view.</summary>
    static string LastDay(TestApp app, string wheel, string first)
    {
        // Needs the first day at index 1 or later so that a row sits above it.
        var rows = Rows(app, wheel);
        // IndexOf below 1 means the first day is either missing (-1) or at the very top (0). Each
        // pass scrolls back 4 rows and rereads the wheel, for at most 10 passes. If it is still
        // not found after that, the index below goes negative and the list access throws.
        for (int k = 0; k < 10 && rows.IndexOf(first) < 1; k++, rows = Rows(app, wheel)) app.Scroll(wheel, -4);
        // On a wheel that goes round, the row just above the first day is the month's last day.
        // For example, rows "廿九, 初一, …" give 廿九.
        return rows[rows.IndexOf(first) - 1];
    }

    [Fact]
    public void PickersShowTheMonthLengthsOfTheDatabase()
    {
        using var app = new TestApp().LoggedIn().Start();
        app.Tap("Bottom/MainPage/WanNianLiBan/DataChoose/ChooseYear");
        // g and n prefix the solar and lunar wheel groups of the picker that ChooseYear opens.
        // Only the lunar month and day wheels carry (Clone) in their names.
        string g = "Bottom/MainPage/ChooseGongNongLi(Clone)/GongLiData/", n = "Bottom/MainPage/ChooseGongNongLi(Clone)/NongLiData/";
        Turn(app, g + "ScrollViewYear", 2023);
        Turn(app, g + "ScrollViewMonth", 3);
        Turn(app, g + "ScrollViewDay", 22);
        // Switching the kind converts the picked 2023-03-22 into lunar wheels. The assertions
        // expect that day to fall in 闰二月, whose wheel ends on 廿九. One month back, the ordinary 二月
        // ends on 三十.
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/Type/nongli");
        Assert.Equal("闰二", Rows(app, n + "ScrollViewMonth(Clone)")[1]);
        Assert.Equal("廿九", LastDay(app, n + "ScrollViewDay(Clone)", "初一"));
        app.Scroll(n + "ScrollViewMonth(Clone)", -1);
        Assert.Equal("三十", LastDay(app, n + "ScrollViewDay(Clone)", "初一"));
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/BG");
        // 公历 tapped on the 公历 view; then 2月30日, which the day wheel offers, is the month's last day: 2023-02-28, 农历二月初九
        app.Tap("Bottom/MainPage/WanNianLiBan/DataChoose/ChooseYear");
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/Type/gongli");
        Turn(app, g + "ScrollViewYear", 2023);
        Turn(app, g + "ScrollViewMonth", 2);
        Turn(app, g + "ScrollViewDay", 30);
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/Type/nongli");
        // The lunar month and day rows are joined with a space before being compared.
        Assert.Equal("二 初九", Rows(app, n + "ScrollViewMonth(Clone)")[1] + " " + Rows(app, n + "ScrollViewDay(Clone)")[1]);
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/BG");

        // The setting switches the calendar to 节气历, so ChooseYear now opens the
        // ChooseNongLiJieQiLi picker whose paths j and jn name.
        app.Tap("Bottom/MainPage/WanNianLiBan/TitleBar/Setting");
        app.Tap("Bottom/MainPage/WanNianLiBan/SettingDialog/function/jieqili");
        app.Tap("Bottom/MainPage/WanNianLiBan/DataChoose/ChooseYear");
        string j = "Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/JieQiLiData/", jn = "Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/NongLiData/";
        Turn(app, j + "ScrollViewYear", 2024);
        Turn(app, j + "ScrollViewMonth", 1);
        // A 节气历 month runs from one term to the next, so its length varies. The assertions expect
        // 30 days for month 1 and 29 for month 12 of 2024.
        Assert.Equal("30", LastDay(app, j + "ScrollViewDay(Clone)", "1"));
        Turn(app, j + "ScrollViewMonth", 12);
        Assert.Equal("29", LastDay(app, j + "ScrollViewDay(Clone)", "1"));
        // 节气历 2024 month 12 day 1 is 小寒, 2025-01-05: 农历 2024 腊月初六
        Turn(app, j + "ScrollViewDay(Clone)", 1);
        app.Tap("Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/Type/nongli");
        Assert.Equal("腊 初六", Rows(app, jn + "ScrollViewMonth(Clone)")[1] + " " + Rows(app, jn + "ScrollViewDay(Clone)")[1]);
        // The lunar wheels keep the converted month when the year changes, so the next scroll is
        // computed from whatever month is shown.
        Turn(app, jn + "ScrollViewYear", 2023);
        // 2023 has 13 lunar months, with 闰二 at index 2.
        var months = new List<string> { "正", "二", "闰二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };
        // Scrolls by the target index minus the shown index. For example, a shown 腊 (index 12)
        // gives 2 - 12 = -10.
        app.Scroll(jn + "ScrollViewMonth(Clone)", 2 - months.IndexOf(Rows(app, jn + "ScrollViewMonth(Clone)")[1]));
        Assert.Equal("闰二", Rows(app, jn + "ScrollViewMonth(Clone)")[1]);
        Assert.Equal("廿九", LastDay(app, jn + "ScrollViewDay(Clone)", "初一"));
        app.Scroll(jn + "ScrollViewMonth(Clone)", -1);
        Assert.Equal("三十", LastDay(app, jn + "ScrollViewDay(Clone)", "初一"));
        // 1984's leap month is the tenth
        Turn(app, jn + "ScrollViewYear", 1984);
        // In 1984 the leap month 闰十 sits at index 10, after 十.
        months = new List<string> { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "闰十", "冬", "腊" };
        // For example, if 腊 (index 12) is shown, this scrolls 10 - 12 = -2.
        app.Scroll(jn + "ScrollViewMonth(Clone)", 10 - months.IndexOf(Rows(app, jn + "ScrollViewMonth(Clone)")[1]));
        Assert.Equal("闰十", Rows(app, jn + "ScrollViewMonth(Clone)")[1]);

        app.Tap("Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/BG");
        app.Tap(Wnl + "DataChoose/ChooseYear");
        Turn(app, j + "ScrollViewYear", 2024);
        Turn(app, j + "ScrollViewMonth", 1);
        Turn(app, j + "ScrollViewDay(Clone)", 1);
        // Confirming the picked 节气历 2024, month 1, day 1 rebuilds the calendar view on that month.
        app.Tap("Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/Operation/GainData");
        // 节气历 2024 month 1 opens on 立春, Sunday 2024-02-04, a 戊戌 day
        string Day(int i) => string.Join(" ", new[] { "zhu", "ci" }.Select(t => app.TextOf($"ScrollViewRiLi(Clone)/Viewport/Content/Item(Clone)[1]/Days/day(Clone)[{i}]/{t}")));
        Assert.Equal("戊戌 立春, 己亥 5", Day(0) + ", " + Day(1));

        // 2033 闰冬 picked on the lunar wheels (they open on today and go round)
        app.Tap(Wnl + "TitleBar/Setting");
        // Switching to the lunar calendar makes ChooseYear open the ChooseGongNongLi picker again,
        // this time set to its lunar wheels.
        app.Tap(Wnl + "SettingDialog/function/nongli");
        app.Tap(Wnl + "DataChoose/ChooseYear");
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/Type/nongli");
        // Reads the year that Item(Clone)[2] shows and scrolls by the difference. For example, a
        // shown 2025 gives 2033 - 2025 = 8.
        app.Scroll(n + "ScrollViewYear", 2033 - int.Parse(app.TextOf(n + "ScrollViewYear/Viewport/Content/Item(Clone)[2]/TextName")));
        // 2033's month list puts 闰冬 at index 11, after 冬. Scrolling by 11 minus the shown index
        // lands on it; for example, a shown 正 (index 0) gives 11.
        app.Scroll(n + "ScrollViewMonth(Clone)", 11 - Array.IndexOf("正 二 三 四 五 六 七 八 九 十 冬 闰冬 腊".Split(' '), app.TextOf(n + "ScrollViewMonth(Clone)/Viewport/Content/Item(Clone)[2]/TextName")));
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/Operation/GainData");
        Assert.Equal("农历闰冬月初一", app.TextOf("NongLiDetail/date"));
        Assert.Equal("2033年", app.TextOf("NongLiDetail/year"));
        // its month view: 初一 on Thursday 2033-12-22, 29 days, 腊月初一 on 2034-01-20
        Assert.Equal("初一 22, 初一 20", Day(4) + ", " + Day(33));
    }

    // Main page, calendars and almanac screens, from the program's start; replies for
    // screens that depend on today are built from DateTime.Now.

    const string Wnl = "Bottom/MainPage/WanNianLiBan/";

    [Fact]
    public void StartShowsAgreementAndUpdateThenGuestStaysOnCalendar()
    {
        // The only reply set up here is the version check. It offers 1.0.1 without forcing the
        // update, with a single explanation entry.
        using var app = new TestApp().Reply("CheckVersion", 0, new { IsCompel = false, Version = "1.0.1", Download = "", Explain = new[] { new { Sort = 1, Content = "修复已知问题" } } }).Start();
        Assert.Equal("MainPage", app.Screen);
        // Starting the app leaves the calendar database file under the app's data folder.
        Assert.True(File.Exists(Path.Combine(app.AppData, "wnl.db")));
        Assert.Contains("YongHuXieYi(Clone)/BG/Agree (tap)", app.Show());
        // The update text is numbered from the entry's Sort value: Sort 1 with its Content gives
        // "1、修复已知问题".
        Assert.Equal("1、修复已知问题", app.TextOf("BigUpdateTip(Clone)/Popup/content/Text(Clone)"));
        // Cancels the update tip, then skips the user agreement with Jump.
        app.TapShown("BigUpdateTip(Clone)/Popup/option/cancel", "YongHuXieYi(Clone)/BG/Jump");
        Assert.DoesNotMatch("YongHuXieYi|BigUpdateTip", app.Show());
        Assert.Equal("公历日历", app.TextOf("WanNianLiBan/TitleBar/Title"));
        // As a guest, the 我的 tab opens the login page instead of the personal panel.
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Equal("LoginRegisterPage", app.Screen);
        Assert.StartsWith("Bottom/LoginRegisterPage", app.Show());
        app.Tap("Bottom/LoginRegisterPage/titleBar/back");
        Assert.Equal("MainPage", app.Screen);
        Assert.StartsWith("Bottom/MainPage", app.Show());
        // Skipped (Jump), the agreement asks again; agreed, a second start no longer asks.
        app.TapShown("YongHuXieYi(Clone)/BG/Agree");
        // A second Start on the same app reuses its stored state, so the agreement accepted above
        // does not show again.
        app.Start();
        Assert.DoesNotContain("YongHuXieYi", app.Show());
    }

    [Fact]
    public void CalendarPagesSwitchesKindShowsDayAndOffersPurchaseUnpaid()
    {
        var now = DateTime.Now;
        var next = now.AddMonths(1);
        // Months and days come from the server's computed calendar; this one month, out of the scrolls' way, answers "buy".
        int m = now.Month > 6 ? 1 : 12;
        // The purchase reply is keyed to that one year and month. Every other month gets its
        // normal data.
        using var app = new TestApp().LoggedIn()
            .Reply("rl/GetGongRiLiData", 3, "", "该月份需购买后查看", $"year={now.Year},month={m}").Start();
        Assert.Equal(now.Month.ToString(), app.TextOf("DataChoose/ChooseMonth/num"));
        // The day cell index is the day minus 1 plus the weekday of the 1st, with Sunday as 0. For
        // example, if the 1st is a Wednesday (3), day 10 sits in cell 12.
        Assert.Equal(now.Day.ToString(), app.TextOf($"day(Clone)[{now.Day - 1 + (int)new DateTime(now.Year, now.Month, 1).DayOfWeek}]/zhu"));

        app.Tap(Wnl + "DataChoose/ChooseMonth");
        // Month buttons are numbered from 0, so month m is button m - 1.
        app.TapShown($"ChooseMonth(Clone)/Month/{m - 1}", "ChooseMonth(Clone)/Operation/GainData");
        Assert.Equal("该月份需购买后查看", app.TextOf("VipDialog(Clone)/BG/Content"));
        // A refused month leaves the header on the current month.
        Assert.Equal(now.Month.ToString(), app.TextOf("DataChoose/ChooseMonth/num"));
        app.TapShown("VipDialog(Clone)/BG/Function/YuanBao");
        Assert.Equal("余额不足，购买未完成", app.TextOf("Top/toast/Text"));

        // Dragged back one month, on two, then into January of the year after: header and detail show the month in view.
        foreach (var (n, shown) in new[] { (-1, now.AddMonths(-1)), (2, next), (13 - next.Month, new DateTime(next.Year + 1, 1, 1)) })
        {
            app.Scroll(app.PathOf("Content/ScrollViewRiLi(Clone)"), n);
            Assert.Equal($"{shown.Year}/{shown.Month}", app.TextOf("DataChoose/ChooseYear/num") + "/" + app.TextOf("DataChoose/ChooseMonth/num"));
            Assert.Equal($"公历{shown.Month}月1日", app.TextOf("GongLiDetail/date"));
        }

        // 2027-1-11 (the 1st a Friday) tapped, then 2027-11 picked: the detail asks for 11-1 too
        app.Tap(Wnl + "DataChoose/ChooseYear");
        app.PickDate("Bottom/MainPage/ChooseGongNongLi(Clone)/", 2027, 1, 11);
        // 2027-01-01 is a Friday (5), so day 11 is cell 11 - 1 + 5 = 15.
        app.TapShown("day(Clone)[15]");
        Assert.Equal("公历1月11日", app.TextOf("GongLiDetail/date"));
        app.Tap(Wnl + "DataChoose/ChooseYear");
        app.PickDate("Bottom/MainPage/ChooseGongNongLi(Clone)/", 2027, 11, 1);
        Assert.Equal("公历11月1日", app.TextOf("GongLiDetail/date"));

        // 2026-02-17 (a Tuesday; the 1st a Sunday) is 春节: 正月初一, 丙午年 庚寅月 壬戌日, a 成日 in 寅月
        app.Tap(Wnl + "DataChoose/ChooseYear");
        app.PickDate("Bottom/MainPage/ChooseGongNongLi(Clone)/", 2026, 2, 17);
        // 2026-02-01 is a Sunday (0), so day 17 is cell 16.
        app.TapShown("day(Clone)[16]");
        Assert.Equal("农历正月初一", app.TextOf("NongLiDetail/date"));
        Assert.Equal("丙午年 庚寅月  壬戌日", app.TextOf("NongLiDetail/bazi"));
        // A long list of 宜 items is cut short and ends in "...".
        Assert.Equal("嫁娶 结婚 纳采 开市 入学 移徙 入宅 修造 动...", app.TextOf("NongLiDetail/yi"));
        Assert.Equal("开渠 穿井", app.TextOf("NongLiDetail/ji"));

        app.Tap(Wnl + "TitleBar/Setting");
        // Switching the setting to the lunar calendar changes the page title.
        app.Tap(Wnl + "SettingDialog/function/nongli");
        Assert.Equal("农历日历", app.TextOf("WanNianLiBan/TitleBar/Title"));
    }

    [Fact]
    public void HomeShowsTodaysAlmanacStarSignAndObeysPanelManager()
    {
        // The star-sign reply answers only requests with Astroid=5. The default sign 2 gets its
        // scores from elsewhere.
        using var app = new TestApp().LoggedIn().Reply("jc/GetShiErXingZuoData", 0, new { CFYS = "2.6", SYYS = "5", AQYS = "0", JKYS = "1.2", ZHYS = "3" }, key: "Astroid=5").Start();
        app.Tap("Bottom/MainPage/NavigationBar/shouye");

        // 金牛座 (sign 2) by default, then 狮子座 (sign 5): the lit stars of 财富, 事业, 爱情, 健康, 综合 are its scores rounded.
        string Stars() => string.Concat(new[] { "CaiFu", "ShiYe", "AiQing", "JianKang", "ZongHe" }.Select(row => Player.Resolve(app.PathOf("XingZuoYunShi/" + row)))
            .Select(t => Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite.name.EndsWith("xingxing_liang"))));
        Assert.Contains("POST jc/GetShiErXingZuoData Astroid=2", app.Requests);
        // its 健康 4.5 and 综合 3.5 both round half up
        Assert.Equal("34254", Stars());
        // Item 4 in the sign list, counted from 0, is sign 5, 狮子座.
        app.TapShown("XingZuoYunShi/SetXingZuo", "XZItem(Clone)[4]", "XingZuoDialog(Clone)/Operation/Sure");
        Assert.Equal("狮子座", app.TextOf("XingZuoYunShi/XingZuoName"));
        // Rounding the reply's 2.6, 5, 0, 1.2 and 3 gives 3, 5, 0, 1 and 3.
        Assert.Equal("35013", Stars());
        // Tapping the sign panel opens a web page chosen by the sign, here Leo.html.
        app.TapShown("Content/XingZuoYunShi");
        Assert.Equal("WebviewPage", app.Screen);
        Assert.Contains("GET files/BaiBaoXiang/ShengXiaoXingZuo/Leo.html", app.Requests);
        app.Tap("Bottom/WebviewPage/TitleBar/back");

        // Turning 黄历 off on the home management page removes its panel from the home tab, while
        // the 灵签 panel stays.
        app.TapShown("ShouYeMianBan/TitleBar/GuanLi", "changyong/type/huangli");
        app.Tap("Bottom/ShouYeGuanLi/TitleBar/back");
        Assert.Equal("MainPage", app.Screen);
        Assert.DoesNotContain("Content/HuangLi", app.Show());
        Assert.Contains("Content/LingQian", app.Show());
    }

    [Fact]
    public void MeShowsUserSignsInChangesSkinAndChecksUpdate()
    {
        // The sign-in reply carries a reward of 5.
        using var app = new TestApp().LoggedIn().Reply("UserSign", 0, "5", "签到成功").Start();
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.TapShown("WoDeMianBan/TitleBar/sign");
        Assert.Equal("本次签到奖励5元宝", app.TextOf("SignDialog(Clone)/num"));
        Assert.Equal("5", app.TextOf("LoginRegist/yuanbao/Text"));
        // Closes the dialog, leaves the tab and comes back, then signs in a second time on the
        // same day.
        app.TapShown("SignDialog(Clone)", "NavigationBar/shouye", "NavigationBar/wode", "WoDeMianBan/TitleBar/sign");
        Assert.Equal("今日已签到", app.TextOf("Top/toast/Text"));
        // The refused second sign-in leaves the balance at 5.
        Assert.Equal("5", app.TextOf("LoginRegist/yuanbao/Text"));

        // Skin color 16 tints the 我的 title bar with (0, 120, 215).
        app.TapShown("Content/Skin", "Colors/color(Clone)[16]");
        Assert.Equal(new Color32(0, 120, 215, 255), (Color32)Player.Resolve("Bottom/MainPage/WoDeMianBan/TitleBar").GetComponent<UnityEngine.UI.RawImage>().color);
        app.TapShown("SkinDialog(Clone)/close", "Content/GengXin");
        Assert.Equal("当前为最新版本", app.TextOf("Top/toast/Text"));
    }

    [Fact]
    public void AlmanacShowsTodayPagesToTomorrowAndOpensPopups()
    {
        var now = DateTime.Now;
        var tomorrow = now.AddDays(1);
        // The purchase demand is keyed to the day after tomorrow. Today and tomorrow get normal
        // data.
        using var app = new TestApp().LoggedIn()
            .Reply("rl/GetHuangLiInfo", 3, "", "该日黄历需购买", $"year={now.AddDays(2).Year},month={now.AddDays(2).Month},day={now.AddDays(2).Day}").Start().OpenFromHomeTab("HuangLi");
        Assert.Equal("LaoHuangLiPage", app.Screen);
        Assert.Equal($"{now.Year}年{now.Month}月", app.TextOf("LaoHuangLiPage/TitleBar/title"));
        Assert.Equal(now.Day.ToString(), app.TextOf("Top/yangli"));

        Assert.Equal("该日黄历需购买", app.TextOf("LaoHuangLiPage/VipDialog(Clone)/BG/Content"));

        app.TapShown("Bottom/yishi");
        Assert.Equal("今日宜", app.TextOf("CommonDialog/BG/title"));
        app.Tap("Bottom/LaoHuangLiPage/CommonDialog");

        // Scrolling one page moves forward one day. The today button then jumps back.
        app.Scroll(app.PathOf("Content/ScrollViewHuangLi"), 1);
        Assert.Equal(tomorrow.Day.ToString(), app.TextOf("Top/yangli"));
        app.Tap("Bottom/LaoHuangLiPage/TitleBar/today");
        Assert.Equal(now.Day.ToString(), app.TextOf("Top/yangli"));

        // 立春 2024-02-04: the year and month pillars change that day (the lunar year only at 春节, 02-10)
        app.Tap("Bottom/LaoHuangLiPage/TitleBar/title");
        app.PickDate("Bottom/LaoHuangLiPage/ChooseGongNongLi(Clone)/", 2024, 2, 3);
        string Of(string day)
        {
            // Finds the first dump line whose yangli text equals the day number, takes its path
            // and strips Top/yangli to get that day item's prefix. If two items in view show the
            // same number, the first one wins.
            string item = app.Show().Split('\n').First(l => l.EndsWith("/Top/yangli text=\"" + day + "\"")).Split(' ')[0].Replace("Top/yangli", "");
            // Reads seven fields of that one day item: the solar day, lunar date, 干支 year, month
            // and day pillars, and the 宜 and 忌 texts.
            return string.Join(" ", new[] { "Top/yangli", "Top/nongli", "Top/ganzhi", "Bottom/bazi/title/ygz", "Bottom/bazi/title/rgz", "Bottom/yishi/Text", "Bottom/jishi/Text" }.Select(t => app.TextOf(item + t)));
        }
        Assert.Equal("3 腊月廿四 癸卯兔年 乙丑 丁酉 嫁娶,结婚,纳采 开渠,穿井", Of("3"));
        Assert.Equal("4 腊月廿五 甲辰龙年 丙寅 戊戌 嫁娶,结婚,纳采,开市,入学,移徙,入宅,修造,动土,竖柱,上梁,鼓铸,上册受封,袭爵受封 开渠,穿井", Of("4"));
        // 2023-04-05 falls in the leap month: 闰二月十五
        app.Tap("Bottom/LaoHuangLiPage/TitleBar/title");
        app.PickDate("Bottom/LaoHuangLiPage/ChooseGongNongLi(Clone)/", 2023, 4, 5);
        Assert.StartsWith("5 闰二月十五 ", Of("5"));
        // the title follows the day snapped to, not the next one built ahead of it
        app.Tap("Bottom/LaoHuangLiPage/TitleBar/title");
        app.PickDate("Bottom/LaoHuangLiPage/ChooseGongNongLi(Clone)/", 2023, 4, 29);
        // One day on from 04-29 is 04-30, so the title stays on April.
        app.Scroll(app.PathOf("Content/ScrollViewHuangLi"), 1);
        Assert.Equal("2023年4月", app.TextOf("LaoHuangLiPage/TitleBar/title"));
        app.Tap("Bottom/LaoHuangLiPage/TitleBar/title");
        app.PickDate("Bottom/LaoHuangLiPage/ChooseGongNongLi(Clone)/", 2027, 2, 6);
        // The day's 二十八宿 is 氐土貉.
        Assert.Equal("氐土貉", app.TextOf("erbaxiu/Text"));
        // 彭祖百忌's third entry is the day's 十二神 (寅月 辰日: 满)
        app.Tap(app.PathOf("Bottom/pengzu"));
        // The third item, at index 2, is expected to read 满日凶 with its detail.
        Assert.Equal("满日凶 宜祭祀，忌栽种。", app.TextOf("item(Clone)[2]/title") + " " + app.TextOf("item(Clone)[2]/detail"));
        app.Tap("Bottom/LaoHuangLiPage/CommonDialog");
        // Seven days on from 2027-02-06 is 02-13, expected to be a 癸亥 day.
        app.Scroll(app.PathOf("Content/ScrollViewHuangLi"), 7);
        Assert.Equal("癸亥", app.TextOf("bazi/title/rgz"));
        Assert.Equal("占房床", app.TextOf("taishen/Text"));
        // 时辰吉凶: the 五行 of the hour tapped is its own pillar's (癸亥日 午时 戊午: 天上火)
        app.TapShown("Bottom/shichen", "ShiChen/item(Clone)[6]");
        Assert.Equal("天上火", app.TextOf("wuxing/text"));
    }

    [Fact]
    public void SolarTermsShowTheYearAndOfferPurchaseUnpaid()
    {
        int y = DateTime.Now.Year;
        // Only the year 100 years back gets the purchase demand, with reply code 1.
        using var app = new TestApp().LoggedIn().Reply("jc/GetErShiSiJieQi", 1, "", "该年份需购买后查看", $"Year={y - 100}").Start().OpenFromHomeTab("Function/CeSuan/24Jieqi");
        Assert.Equal($"二十四节气 {y}年", app.TextOf("ErSiJieQi/TitleBar/title"));
        // The current year's page lists 24 terms, and each one is labelled with that year.
        Assert.Equal(24, app.Show().Split('\n').Count(l => l.EndsWith("/nian text=\"" + y + "年\"")));

        app.TapShown("ErSiJieQi/TitleBar/title");
        // Year 0 is outside 1-9999 and is refused with a toast, before any request.
        app.Type(app.PathOf("InputYear(Clone)/Type/input"), "0");
        app.TapShown("InputYear(Clone)/Operation/Sure");
        Assert.Equal("请输入1-9999年", app.TextOf("Top/toast/Text"));
        app.Type(app.PathOf("InputYear(Clone)/Type/input"), (y - 100).ToString());
        app.TapShown("InputYear(Clone)/Operation/Sure");
        Assert.Equal("该年份需购买后查看", app.TextOf("VipDialog(Clone)/BG/Content"));
        app.TapShown("VipDialog(Clone)/BG/Function/YuanBao");
        Assert.Equal("余额不足，购买未完成", app.TextOf("Top/toast/Text"));
        // A refused purchase keeps the year already shown.
        Assert.Equal($"二十四节气 {y}年", app.TextOf("ErSiJieQi/TitleBar/title"));

        app.TapShown("ErSiJieQi/TitleBar/title");
        app.Type(app.PathOf("InputYear(Clone)/Type/input"), "2023");
        app.TapShown("InputYear(Clone)/Operation/Sure");
        Assert.Equal("二十四节气 2023年", app.TextOf("ErSiJieQi/TitleBar/title"));
        // 小寒 2023-01-05 23:04 (Beijing); 清明 2023-04-05 09:13 falls in the leap month: 闰二月十五
        Assert.StartsWith("2023年01月05日23时04分", app.TextOf("Item(Clone)[1]/gongli/Text"));
        // The term name is wrapped in a color tag.
        Assert.Equal("<color=#c58b54>清明</color>", app.TextOf("Item(Clone)[7]/jieqi"));
        Assert.Equal("闰二月十五日9时", app.TextOf("Item(Clone)[7]/nongli/Text"));
    }

    [Fact]
    public void SmallPagesSundialWebPageAboutAndFeedback()
    {
        using var app = new TestApp().LoggedIn().Start().OpenFromHomeTab("MinSuCeSuan/Content/rigui");
        var now = DateTime.Now;
        // The pointer turns for up to 4.6 s (0.2 s per hour of the day); each command runs 1 s of frames.
        for (int i = 0; i < 5; i++) app.Do("tap Bottom/RiGuiPage/TitleBar");
        int angle = Mathf.RoundToInt(Player.Resolve("Bottom/RiGuiPage/ScrollView/Viewport/Content/ZhiZhen").localEulerAngles.z);
        // 0.25° per minute turns the pointer a full 360° per day. For example, 14:30 is 870
        // minutes, so 217.5 is truncated to 217, giving -217.
        int expected = -(int)((now.Hour * 60 + now.Minute) * 0.25);
        // Brings the difference into 0..359 and allows 1° for rounding. For example, an angle of
        // 143 against -217 gives (143 + 217) % 360 = 0.
        Assert.InRange(((angle - expected) % 360 + 360) % 360, 0, 1);
        app.TapShown("Content/rigui3");
        Assert.Equal("WebviewPage", app.Screen);
        Assert.Equal("日晷", app.TextOf("WebviewPage/TitleBar/title"));
        Assert.Contains("GET files/pages/rigui03.html", app.Requests);
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        Assert.Equal("RiGuiPage", app.Screen);
        app.Tap("Bottom/RiGuiPage/TitleBar/back");

        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.TapShown("Content/AboutUs");
        Assert.Equal("Copyright © " + now.Year, app.TextOf("AboutUs/Copyright"));
        Assert.Equal("1.0.0", app.TextOf("AboutUs/Version"));
        app.Tap("Bottom/AboutUs/TitleBar/back");
        app.TapShown("Content/Promise1");
        Assert.Equal("用户协议", app.TextOf("WebviewPage/TitleBar/title"));
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        Assert.Equal("MainPage", app.Screen);

        app.TapShown("Content/FanKui");
        string content = "Bottom/FeedBackPage/ScrollView/Viewport/Content/";
        app.Tap(content + "commit");
        // Committing with both fields empty is refused with a toast.
        Assert.Equal("手机号或反馈内容不能为空", app.TextOf("Top/toast/Text"));
        app.Type(content + "phone", "13800000000");
        app.Type(content + "detail", "希望增加黄历&节气提醒");
        // The first toast has hidden itself by now (2 s); the next one must still show.
        app.Tap(content + "commit");
        Assert.Equal("反馈成功，感谢您的建议", app.TextOf("Top/toast/Text"));
        // Substring(19) skips "POST AddUserFanKui ", which is 19 characters. Parsing the rest as a
        // query string shows that the & in the content was sent encoded and arrives whole.
        Assert.Equal("希望增加黄历&节气提醒", System.Web.HttpUtility.ParseQueryString(app.Requests.Find(r => r.StartsWith("POST AddUserFanKui ")).Substring(19))["Content"]);
        // The sent feedback appears as the first item of the list.
        Assert.Equal("希望增加黄历&节气提醒", app.TextOf("Item(Clone)[1]/detail"));
    }
}
