using System;
using System.IO;
using System.Linq;
using SuperScrollView;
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

    /// <summary>Turns a wheel so that item index is on top (the value sits in the second row).</summary>
    static void Roll(string wheel, int index)
    {
        Player.Resolve(wheel).GetComponent<LoopListView2>().MovePanelToItemIndex(index, 0);
        Player.RunUntilIdle();
    }

    /// <summary>The wheel's month length: the label shown before the first day when its end is in view.</summary>
    static string LastDay(TestApp app, string wheel, string first)
    {
        Roll(wheel, 27);
        var rows = app.Show().Split('\n').Where(l => l.StartsWith(wheel + "/Viewport/Content/") && l.Contains("/TextName text=")).Select(l => l.Split('"')[1]).ToList();
        return rows[rows.IndexOf(first) - 1];
    }

    [Fact]
    public void PickersShowTheMonthLengthsOfTheDatabase()
    {
        using var app = new TestApp().Prefs(new { ISAgreeService = 1, IsLogin = 1, UserId = 1 }).Start();
        app.Tap("Bottom/MainPage/WanNianLiBan/DataChoose/ChooseYear");
        string g = "Bottom/MainPage/ChooseGongNongLi(Clone)/GongLiData/", n = "Bottom/MainPage/ChooseGongNongLi(Clone)/NongLiData/";
        Roll(g + "ScrollViewYear", 2023 + 4712 - 1);
        Roll(g + "ScrollViewMonth", 3 - 2);
        Roll(g + "ScrollViewDay", 22 - 2);
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/Type/nongli");
        Assert.Equal("闰二", app.TextOf("ScrollViewMonth(Clone)/Viewport/Content/Item(Clone)[2]/TextName"));
        Assert.Equal("廿九", LastDay(app, n + "ScrollViewDay(Clone)", "初一"));
        Roll(n + "ScrollViewMonth(Clone)", 0);
        Assert.Equal("三十", LastDay(app, n + "ScrollViewDay(Clone)", "初一"));
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/BG");

        app.Tap("Bottom/MainPage/WanNianLiBan/TitleBar/Setting");
        app.Tap("Bottom/MainPage/WanNianLiBan/SettingDialog/function/jieqili");
        app.Tap("Bottom/MainPage/WanNianLiBan/DataChoose/ChooseYear");
        string j = "Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/JieQiLiData/", jn = "Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/NongLiData/";
        Roll(j + "ScrollViewYear", 2024 - 2);
        Roll(j + "ScrollViewMonth", 1 - 2);
        Assert.Equal("30", LastDay(app, j + "ScrollViewDay(Clone)", "1"));
        Roll(j + "ScrollViewMonth", 12 - 2);
        Assert.Equal("29", LastDay(app, j + "ScrollViewDay(Clone)", "1"));
        Roll(jn + "ScrollViewYear", 2023 - 2);
        Roll(jn + "ScrollViewMonth(Clone)", 2);
        Assert.Equal("闰二", app.TextOf("NongLiData/ScrollViewMonth(Clone)/Viewport/Content/Item(Clone)[2]/TextName"));
        Assert.Equal("廿九", LastDay(app, jn + "ScrollViewDay(Clone)", "初一"));
        Roll(jn + "ScrollViewMonth(Clone)", 1);
        Assert.Equal("三十", LastDay(app, jn + "ScrollViewDay(Clone)", "初一"));
        app.Tap("Bottom/MainPage/ChooseNongLiJieQiLi(Clone)/BG");

        // ChooseJieQiLi and ChooseNongLi: no screen opens them; opened over the calendar that sets their start date
        new ChooseJieQiLi().Init(Player.Resolve("Bottom/MainPage"));
        Player.RunUntilIdle();
        string cj = "Bottom/MainPage/ChooseJieQiLi(Clone)/TimeData/";
        Roll(cj + "ScrollViewYear", 2024 - 2);
        Roll(cj + "ScrollViewMonth", 12 - 2);
        Assert.Equal("29", LastDay(app, cj + "ScrollViewDay(Clone)", "1"));
        app.Tap("Bottom/MainPage/ChooseJieQiLi(Clone)/BG");
        app.Tap("Bottom/MainPage/WanNianLiBan/TitleBar/Setting");
        app.Tap("Bottom/MainPage/WanNianLiBan/SettingDialog/function/nongli");
        new ChooseNongLi().Init(Player.Resolve("Bottom/MainPage"));
        Player.RunUntilIdle();
        string cn = "Bottom/MainPage/ChooseNongLi(Clone)/TimeData/";
        Roll(cn + "ScrollViewYear", 2023 + 103);
        Roll(cn + "ScrollViewMonth(Clone)", 1);
        Assert.Equal("廿九", LastDay(app, cn + "ScrollViewDay(Clone)", "初一"));
        Roll(cn + "ScrollViewMonth(Clone)", 0);
        Assert.Equal("三十", LastDay(app, cn + "ScrollViewDay(Clone)", "初一"));
    }
}
