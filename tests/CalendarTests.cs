using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CalendarTests
{
    [Fact]
    public void LunarDatesLeapMonthsAndPillars()
    {
        var spring = new ChineseDateTime(new DateTime(2024, 2, 10, 12, 0, 0));
        Assert.Equal("正月初一", spring.ToChineseString("Md"));
        Assert.Equal(new[] { "甲辰", "丙寅", "甲辰", "庚午" }, new[] { spring.GetEraYear(), spring.GetEraMonth(), spring.GetEraDay(), spring.GetEraHour() });
        Assert.Equal("星期六", spring.ChineseWeek);
        Assert.Equal("龙", new GongNongLiZhuanHuan(spring.GetDateTime()).AnimalString);

        var leap = new GongNongLiZhuanHuan(new DateTime(2023, 3, 22));
        Assert.Equal((2023, 2, 1, true), (leap.ChineseYear, leap.ChineseMonth, leap.ChineseDay, leap.IsChineseLeapMonth));
        Assert.Equal("闰二月初一", new ChineseDateTime(leap.Date).ToChineseString("Md"));
        Assert.Equal(new DateTime(2023, 3, 22), GongNongLiZhuanHuan.LunarToSolar(2023, 2, 1, true));
        Assert.Equal(new DateTime(2023, 2, 20), new GongNongLiZhuanHuan(2023, 2, 1, false).Date);
        Assert.Equal(new DateTime(2024, 4, 9), GongNongLiZhuanHuan.LunarToSolar(2024, 3, 1, false));

        // 立春 2024-02-04 16:27 (Beijing): year and month pillars change there
        var before = new GongNongLiZhuanHuan(new DateTime(2024, 2, 4, 16, 0, 0));
        var after = new GongNongLiZhuanHuan(new DateTime(2024, 2, 4, 17, 0, 0));
        Assert.Equal("癸卯乙丑", before.GanZhiYearString + before.GanZhiMonthString);
        Assert.Equal("甲辰丙寅", after.GanZhiYearString + after.GanZhiMonthString);
        Assert.Equal(new DateTime(2024, 2, 4, 16, 27, 0), RoundToMinute(GongNongLiZhuanHuan.JieQiTime(2024, 315)));
        Assert.Equal("甲子", new GongNongLiZhuanHuan(new DateTime(2023, 12, 20)).GanZhiMonthString);

        var y2k = new ChineseDateTime(new DateTime(2000, 1, 1, 0, 30, 0));
        Assert.Equal(new[] { "己卯", "丙子", "戊午", "壬子" }, new[] { y2k.GetEraYear(), y2k.GetEraMonth(), y2k.GetEraDay(), y2k.GetEraHour() });
        Assert.Equal("甲子", new ChineseDateTime(new DateTime(2000, 1, 1, 23, 10, 0)).GetEraHour());
    }

    static DateTime RoundToMinute(DateTime t)
    {
        return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0).AddMinutes(t.Second >= 30 ? 1 : 0);
    }

    [Fact]
    public void DatabaseBuiltOnFreshAppDataAnswersTheLookups()
    {
        using var app = new TestApp();
        Assert.False(File.Exists(Path.Combine(app.AppData, "wnl.db")));
        Assert.Equal(new[] { 2, 29, 30, 29, 0 }, new[] { DbData.GetIsRunYue(2023), DbData.GetRunYueDays(2023), DbData.GetYueDays(2023, 2), DbData.GetYueDays(2024, 1), DbData.GetIsRunYue(2024) });
        Assert.Equal(new[] { 30, 30, 29 }, new[] { DbData.GetJieQiLiYueDays(2024, 1), DbData.GetJieQiLiYueDays(2024, 2), DbData.GetJieQiLiYueDays(2024, 12) });
        Assert.True(File.Exists(Path.Combine(app.AppData, "wnl.db")));
        Assert.Equal(DbData.GetRunNianCount(2022) + 1, DbData.GetRunNianCount(2023));

        // 称骨: the summed weight of a real chart is found (no exact double compare)
        double zl = DbData.GetChengGuNian("甲子") + DbData.GetChengGuYue("寅") + DbData.GetChengGuRi("初一") + DbData.GetChengGuShi("子");
        Assert.True(zl > 2);
        Assert.NotNull(DbData.GetChengGuDuanYu(zl, 1));
        Assert.NotNull(DbData.GetChengGuDuanYu(0.1 + 0.2 + 3.0, 0));
    }

    /// <summary>The rows a wheel shows, top down; its value sits in the second.</summary>
    static List<string> Rows(TestApp app, string wheel)
    {
        return app.Show().Split('\n').Where(l => l.StartsWith(wheel + "/Viewport/Content/") && l.Contains("/TextName text=")).Select(l => l.Split('"')[1]).ToList();
    }

    /// <summary>Scrolls a wheel from the number it shows (digits or 零..九) to value.</summary>
    static void Turn(TestApp app, string wheel, int value)
    {
        const string Digits = "零一二三四五六七八九";
        var shown = Rows(app, wheel)[1].TakeWhile(c => char.IsDigit(c) || Digits.Contains(c)).Select(c => char.IsDigit(c) ? c - '0' : Digits.IndexOf(c));
        app.Scroll(wheel, value - int.Parse(string.Concat(shown)));
    }

    /// <summary>The wheel's month length: the row above its first day, scrolled back into view.</summary>
    static string LastDay(TestApp app, string wheel, string first)
    {
        var rows = Rows(app, wheel);
        for (int k = 0; k < 10 && rows.IndexOf(first) < 1; k++, rows = Rows(app, wheel)) app.Scroll(wheel, -4);
        return rows[rows.IndexOf(first) - 1];
    }

    [Fact]
    public void PickersShowTheMonthLengthsOfTheDatabase()
    {
        using var app = new TestApp().LoggedIn().Start();
        app.Tap("Bottom/MainPage/WanNianLiBan/DataChoose/ChooseYear");
        string g = "Bottom/MainPage/ChooseGongNongLi(Clone)/GongLiData/", n = "Bottom/MainPage/ChooseGongNongLi(Clone)/NongLiData/";
        Turn(app, g + "ScrollViewYear", 2023);
        Turn(app, g + "ScrollViewMonth", 3);
        Turn(app, g + "ScrollViewDay", 22);
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/Type/nongli");
        Assert.Equal("闰二", Rows(app, n + "ScrollViewMonth(Clone)")[1]);
        Assert.Equal("廿九", LastDay(app, n + "ScrollViewDay(Clone)", "初一"));
        app.Scroll(n + "ScrollViewMonth(Clone)", -1);
        Assert.Equal("三十", LastDay(app, n + "ScrollViewDay(Clone)", "初一"));
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/BG");

        app.Tap("Bottom/MainPage/WanNianLiBan/TitleBar/Setting");
        app.Tap("Bottom/MainPage/WanNianLiBan/SettingDialog/function/jieqili");
        app.Tap("Bottom/MainPage/WanNianLiBan/DataChoose/ChooseYear");
        string j = "Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/JieQiLiData/", jn = "Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/NongLiData/";
        Turn(app, j + "ScrollViewYear", 2024);
        Turn(app, j + "ScrollViewMonth", 1);
        Assert.Equal("30", LastDay(app, j + "ScrollViewDay(Clone)", "1"));
        Turn(app, j + "ScrollViewMonth", 12);
        Assert.Equal("29", LastDay(app, j + "ScrollViewDay(Clone)", "1"));
        Turn(app, jn + "ScrollViewYear", 2023);
        var months = new List<string> { "正", "二", "闰二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };
        app.Scroll(jn + "ScrollViewMonth(Clone)", 2 - months.IndexOf(Rows(app, jn + "ScrollViewMonth(Clone)")[1]));
        Assert.Equal("闰二", Rows(app, jn + "ScrollViewMonth(Clone)")[1]);
        Assert.Equal("廿九", LastDay(app, jn + "ScrollViewDay(Clone)", "初一"));
        app.Scroll(jn + "ScrollViewMonth(Clone)", -1);
        Assert.Equal("三十", LastDay(app, jn + "ScrollViewDay(Clone)", "初一"));
    }

    // Main page, calendars and almanac screens (issue 7), from the program's start; replies for
    // screens that depend on today are built from DateTime.Now.

    const string Wnl = "Bottom/MainPage/WanNianLiBan/";

    [Fact]
    public void StartShowsAgreementAndUpdateThenGuestStaysOnCalendar()
    {
        using var app = new TestApp().Reply("CheckVersion", 0, new { IsCompel = false, Version = "1.0.1", Download = "", Explain = new[] { new { Sort = 1, Content = "修复已知问题" } } }).Start();
        Assert.Equal("MainPage", app.Screen);
        Assert.Contains("YongHuXieYi(Clone)/BG/Agree (tap)", app.Show());
        Assert.Equal("1、修复已知问题", app.TextOf("BigUpdateTip(Clone)/Popup/content/Text(Clone)"));
        app.TapShown("BigUpdateTip(Clone)/Popup/option/cancel", "YongHuXieYi(Clone)/BG/Agree");
        Assert.DoesNotMatch("YongHuXieYi|BigUpdateTip", app.Show());
        Assert.Equal(1, PlayerPrefs.GetInt("ISAgreeService"));
        Assert.Equal("公历日历", app.TextOf("WanNianLiBan/TitleBar/Title"));
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Equal("LoginRegisterPage", app.Screen);
        Assert.StartsWith("Bottom/LoginRegisterPage", app.Show());
        app.Tap("Bottom/LoginRegisterPage/titleBar/back");
        Assert.Equal("MainPage", app.Screen);
        Assert.StartsWith("Bottom/MainPage", app.Show());
    }

    [Fact]
    public void CalendarPagesSwitchesKindShowsDayAndOffersPurchaseUnpaid()
    {
        var now = DateTime.Now;
        var next = now.AddMonths(1);
        // Months and days come from the server's computed calendar; this one month, out of the scrolls' way, answers "buy".
        int m = now.Month > 6 ? 1 : 12;
        using var app = new TestApp().Prefs(new { ISAgreeService = 1 })
            .Reply("rl/GetGongRiLiData", 3, "", "该月份需购买后查看", $"year={now.Year},month={m}").Start();
        Assert.Equal(now.Month.ToString(), app.TextOf("DataChoose/ChooseMonth/num"));
        Assert.Equal(now.Day.ToString(), app.TextOf($"day(Clone)[{now.Day - 1 + (int)new DateTime(now.Year, now.Month, 1).DayOfWeek}]/zhu"));

        app.Tap(Wnl + "DataChoose/ChooseMonth");
        app.TapShown($"ChooseMonth(Clone)/Month/{m - 1}", "ChooseMonth(Clone)/Operation/GainData");
        Assert.Equal("该月份需购买后查看", app.TextOf("VipDialog(Clone)/BG/Content"));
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

        app.Tap(Wnl + "TitleBar/Setting");
        app.Tap(Wnl + "SettingDialog/function/nongli");
        var z = new GongNongLiZhuanHuan(now);
        Assert.Equal("农历日历", app.TextOf("WanNianLiBan/TitleBar/Title"));
        Assert.Equal((z.IsChineseLeapMonth ? "闰" : "") + GongNongLiZhuanHuan.YueMing[z.ChineseMonth - 1], app.TextOf("DataChoose/ChooseMonth/num"));
    }

    [Fact]
    public void HomeShowsTodaysAlmanacStarSignAndObeysPanelManager()
    {
        using var app = new TestApp().LoggedIn().Start();
        app.Tap("Bottom/MainPage/NavigationBar/shouye");
        var today = new ChineseDateTime(DateTime.Now);
        Assert.Equal(today.GetEraYear() + "年" + today.ToChineseString("Md"), app.TextOf("HuangLi/NianHaoYueRi"));
        Assert.Equal(DbData.GetDayYiJi(today.GetEraMonth()[1].ToString(), today.GetEraDay()).ys, app.TextOf("HuangLi/Yi/content"));

        app.TapShown("XingZuoYunShi/SetXingZuo", "XZItem(Clone)[4]", "XingZuoDialog(Clone)/Operation/Sure");
        Assert.Equal("狮子座", app.TextOf("XingZuoYunShi/XingZuoName"));
        app.TapShown("Content/XingZuoYunShi");
        Assert.Equal("WebviewPage", app.Screen);
        Assert.EndsWith("Leo.html", UserData.instance.WebViewUrl);
        app.Tap("Bottom/WebviewPage/TitleBar/back");

        app.TapShown("ShouYeMianBan/TitleBar/GuanLi", "changyong/type/huangli");
        app.Tap("Bottom/ShouYeGuanLi/TitleBar/back");
        Assert.Equal("MainPage", app.Screen);
        Assert.DoesNotContain("Content/HuangLi", app.Show());
        Assert.Contains("Content/LingQian", app.Show());
    }

    [Fact]
    public void MeShowsUserSignsInChangesSkinAndChecksUpdate()
    {
        using var app = new TestApp().LoggedIn().Reply("UserSign", 0, "5", "签到成功").Start();
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Equal("测试用户", app.TextOf("LoginRegist/name"));
        app.TapShown("WoDeMianBan/TitleBar/sign");
        Assert.Equal("本次签到奖励5元宝", app.TextOf("SignDialog(Clone)/num"));
        Assert.Equal("5", app.TextOf("LoginRegist/yuanbao/Text"));
        app.TapShown("SignDialog(Clone)", "WoDeMianBan/TitleBar/sign");
        Assert.Equal("今日已签到", app.TextOf("Top/toast/Text"));

        app.TapShown("Content/Skin", "Colors/color(Clone)[16]");
        Assert.Equal("0078d7", PlayerPrefs.GetString("SkinColor"));
        Assert.Equal(CommonUtil.HexToColor("0078d7"), Player.Resolve("Bottom/MainPage/WoDeMianBan/TitleBar").GetComponent<UnityEngine.UI.RawImage>().color);
        app.TapShown("SkinDialog(Clone)/close", "Content/GengXin");
        Assert.Equal("当前为最新版本", app.TextOf("Top/toast/Text"));
    }

    [Fact]
    public void AlmanacShowsTodayPagesToTomorrowAndOpensPopups()
    {
        var now = DateTime.Now;
        var tomorrow = now.AddDays(1);
        using var app = new TestApp().LoggedIn()
            .Reply("rl/GetHuangLiInfo", 3, "", "该日黄历需购买", $"year={now.AddDays(2).Year},month={now.AddDays(2).Month},day={now.AddDays(2).Day}").Start().OpenFromHomeTab("HuangLi");
        Assert.Equal("LaoHuangLiPage", app.Screen);
        Assert.Equal($"{now.Year}年{now.Month}月", app.TextOf("LaoHuangLiPage/TitleBar/title"));
        Assert.Equal(now.Day.ToString(), app.TextOf("Top/yangli"));
        Assert.Equal(new GongNongLiZhuanHuan(now.Date).GanZhiDayString, app.TextOf("bazi/title/rgz"));

        Assert.Equal("该日黄历需购买", app.TextOf("LaoHuangLiPage/VipDialog(Clone)/BG/Content"));

        app.TapShown("Bottom/yishi");
        Assert.Equal("今日宜", app.TextOf("CommonDialog/BG/title"));
        app.Tap("Bottom/LaoHuangLiPage/CommonDialog");

        app.Scroll(app.PathOf("Content/ScrollViewHuangLi"), 1);
        Assert.Equal(tomorrow.Day.ToString(), app.TextOf("Top/yangli"));
        app.Tap("Bottom/LaoHuangLiPage/TitleBar/today");
        Assert.Equal(now.Day.ToString(), app.TextOf("Top/yangli"));
    }

    [Fact]
    public void SolarTermsShowTheYearAndOfferPurchaseUnpaid()
    {
        int y = DateTime.Now.Year;
        using var app = new TestApp().LoggedIn().Reply("jc/GetErShiSiJieQi", 1, "", "该年份需购买后查看", $"Year={y - 100}").Start().OpenFromHomeTab("Function/CeSuan/24Jieqi");
        Assert.Equal($"二十四节气 {y}年", app.TextOf("ErSiJieQi/TitleBar/title"));
        var t0 = GongNongLiZhuanHuan.JieQiTime(y, 285); // 小寒
        Assert.Equal($"{t0.Year}年{t0.Month:00}月{t0.Day:00}日{t0.Hour:00}时{t0.Minute:00}分{t0.Second:00}秒", app.TextOf("gongli/Text"));
        Assert.Equal(24, app.Show().Split('\n').Count(l => l.EndsWith("/nian text=\"" + y + "年\"")));

        app.TapShown("ErSiJieQi/TitleBar/title");
        app.Type(app.PathOf("InputYear(Clone)/Type/input"), "0");
        app.TapShown("InputYear(Clone)/Operation/Sure");
        Assert.Equal("请输入1-9999年", app.TextOf("Top/toast/Text"));
        app.Type(app.PathOf("InputYear(Clone)/Type/input"), (y - 100).ToString());
        app.TapShown("InputYear(Clone)/Operation/Sure");
        Assert.Equal("该年份需购买后查看", app.TextOf("VipDialog(Clone)/BG/Content"));
        app.TapShown("VipDialog(Clone)/BG/Function/YuanBao");
        Assert.Equal("余额不足，购买未完成", app.TextOf("Top/toast/Text"));
        Assert.Equal($"二十四节气 {y}年", app.TextOf("ErSiJieQi/TitleBar/title"));

        app.TapShown("ErSiJieQi/TitleBar/title");
        app.Type(app.PathOf("InputYear(Clone)/Type/input"), (y + 1).ToString());
        app.TapShown("InputYear(Clone)/Operation/Sure");
        Assert.Equal($"二十四节气 {y + 1}年", app.TextOf("ErSiJieQi/TitleBar/title"));
    }

    [Fact]
    public void SmallPagesSundialWebPageAboutAndFeedback()
    {
        using var app = new TestApp().LoggedIn().Start().OpenFromHomeTab("MinSuCeSuan/Content/rigui");
        var now = DateTime.Now;
        // The pointer turns for up to 4.6 s (0.2 s per hour of the day); each command runs 1 s of frames.
        for (int i = 0; i < 5; i++) app.Do("tap Bottom/RiGuiPage/TitleBar");
        int angle = Mathf.RoundToInt(Player.Resolve("Bottom/RiGuiPage/ScrollView/Viewport/Content/ZhiZhen").localEulerAngles.z);
        int expected = -(int)((now.Hour * 60 + now.Minute) * 0.25);
        Assert.InRange(((angle - expected) % 360 + 360) % 360, 0, 1);
        app.TapShown("Content/rigui3");
        Assert.Equal("WebviewPage", app.Screen);
        Assert.Equal("日晷", app.TextOf("WebviewPage/TitleBar/title"));
        Assert.EndsWith("rigui03.html", UserData.instance.WebViewUrl);
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        Assert.Equal("RiGuiPage", app.Screen);
        app.Tap("Bottom/RiGuiPage/TitleBar/back");

        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.TapShown("Content/AboutUs");
        Assert.Equal("Copyright © " + now.Year, app.TextOf("AboutUs/Copyright"));
        Assert.Equal(Application.version, app.TextOf("AboutUs/Version"));
        app.Tap("Bottom/AboutUs/TitleBar/back");
        app.TapShown("Content/Promise1");
        Assert.Equal("用户协议", app.TextOf("WebviewPage/TitleBar/title"));
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        Assert.Equal("MainPage", app.Screen);

        app.TapShown("Content/FanKui");
        Assert.Equal("已在节气日历中显示，谢谢反馈。", app.TextOf("Item(Clone)/xiaobian/detail"));
        string content = "Bottom/FeedBackPage/ScrollView/Viewport/Content/";
        app.Tap(content + "commit");
        Assert.Equal("手机号或反馈内容不能为空", app.TextOf("Top/toast/Text"));
        app.Type(content + "phone", "13800000000");
        app.Type(content + "detail", "希望增加黄历提醒");
        app.Type(content + "detail", "希望增加黄历提醒");
        // The first toast has hidden itself by now (2 s); the next one must still show.
        app.Tap(content + "commit");
        Assert.Equal("反馈成功，感谢您的建议", app.TextOf("Top/toast/Text"));
    }
}
