/*
 * Wraps one DateTime together with the GongNongLiZhuanHuan computed from it once in the
 * constructor. The era getters return its four pillar strings, and ToChineseString builds lunar
 * date text from its month, day and leap flag.
 */
using System;

/// <summary>
/// 中国日期：某一公历时刻（北京时间）的四柱干支、农历日期文字和中文星期。
/// 年柱以立春换年，月柱以节换月（同 GongNongLiZhuanHuan）。
/// </summary>
public class ChineseDateTime
{
    private readonly DateTime dateTime;
    private readonly GongNongLiZhuanHuan zh;

    public ChineseDateTime(DateTime dt)
    {
        dateTime = dt;
        zh = new GongNongLiZhuanHuan(dt);
    }

    /// <summary>公历年</summary>
    public int Year { get { return dateTime.Year; } }

    /// <summary>星期日 … 星期六</summary>
    public string ChineseWeek { get { return "星期" + "日一二三四五六"[(int)dateTime.DayOfWeek]; } }

    public DateTime GetDateTime() { return dateTime; }
    public string GetEraYear() { return zh.GanZhiYearString; }
    public string GetEraMonth() { return zh.GanZhiMonthString; }
    public string GetEraDay() { return zh.GanZhiDayString; }
    public string GetEraHour() { return zh.GanZhiHourString; }

    /// <summary>
    /// 农历日期文字：格式中 M 为月名（如“正月”“闰二月”），d 为日名（如“初一”），
    /// 其它字符原样保留。例："Md" → “正月初一”，"d" → “初一”。
    /// </summary>
    public string ToChineseString(string format)
    {
        string s = string.Empty;
        foreach (char c in format)
        {
            // The month name comes from YueMing at ChineseMonth - 1: 11 gives "冬月", 12 gives "腊月",
            // and leap month 4 gives "闰四月". The day name comes from RiMing at ChineseDay - 1, so
            // day 21 gives "廿一".
            if (c == 'M') s += (zh.IsChineseLeapMonth ? "闰" : "") + GongNongLiZhuanHuan.YueMing[zh.ChineseMonth - 1] + "月";
            else if (c == 'd') s += GongNongLiZhuanHuan.RiMing[zh.ChineseDay - 1];
            else s += c;
        }
        return s;
    }
}
