using System;
using System.IO;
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
}
