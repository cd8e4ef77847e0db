// Stand-in for the company's calendar answers (month grids, day details, 24 solar terms, yearly .wnl files), computed for the date asked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;

/// <summary>
/// The calendar as the web API answers it, computed with GongNongLiZhuanHuan for 1901-2100; outside that
/// range null, as for a date the server does not hold. tools/DbScript links this file (JieDate, the 建除 宜忌).
/// </summary>
public static class WanNianLi
{
    const string DZ = GongNongLiZhuanHuan.DiZhi;
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    internal static readonly string[] JieQiMing = "小寒 大寒 立春 雨水 惊蛰 春分 清明 谷雨 立夏 小满 芒种 夏至 小暑 大暑 立秋 处暑 白露 秋分 寒露 霜降 立冬 小雪 大雪 冬至".Split(' ');
    /// <summary>七十二候，每个节气三候，自小寒起</summary>
    static readonly string[] HouMing = ("雁北乡 鹊始巢 雉始雊 鸡始乳 征鸟厉疾 水泽腹坚 东风解冻 蛰虫始振 鱼陟负冰 獭祭鱼 鸿雁来 草木萌动 桃始华 仓庚鸣 鹰化为鸠 玄鸟至 雷乃发声 始电 " +
        "桐始华 田鼠化为鴽 虹始见 萍始生 鸣鸠拂其羽 戴胜降于桑 蝼蝈鸣 蚯蚓出 王瓜生 苦菜秀 靡草死 麦秋至 螳螂生 鵙始鸣 反舌无声 鹿角解 蜩始鸣 半夏生 " +
        "温风至 蟋蟀居壁 鹰始挚 腐草为萤 土润溽暑 大雨时行 凉风至 白露降 寒蝉鸣 鹰乃祭鸟 天地始肃 禾乃登 鸿雁来 玄鸟归 群鸟养羞 雷始收声 蛰虫坯户 水始涸 " +
        "鸿雁来宾 雀入大水为蛤 菊有黄华 豺乃祭兽 草木黄落 蛰虫咸俯 水始冰 地始冻 雉入大水为蜃 虹藏不见 天气上升地气下降 闭塞而成冬 鹖鴠不鸣 虎始交 荔挺出 蚯蚓结 麋角解 水泉动").Split(' ');

    record BaZi(string NGZ, string YGZ, string RGZ);

    /// <summary>The reply for a calendar API name and its form's values, or null (another name, or a date it does not hold).</summary>
    public static string Answer(string name, IDictionary<string, string> q)
    {
        int N(string key) => int.Parse(q[key]);
        Func<object> reply = name switch
        {
            "rl/GetGongRiLiData" => () => GongLi(N("year"), N("month")),
            "rl/GetNongRiLiData" => () => NongLi(N("year"), N("month"), q["IsRun"] == "True"),
            "rl/GetJieQiLiData" => () => JieQiLi(N("year"), N("month")),
            "rl/GetSanLiHuZhuan" => () => SanLi(N("year"), N("month"), N("day"), q["zhtype"] == "6", q["isrun"] == "True"),
            "rl/GetRiLiInfoByRiQi" => () => RiLiInfo(new DateTime(N("year"), N("month"), N("day"))),
            "rl/GetHuangLiInfo" => () => HuangLi(new DateTime(N("year"), N("month"), N("day"))),
            "jc/GetErShiSiJieQi" => () => ErShiSiJieQi(N("year")),
            _ => null
        };
        if (reply == null || N("year") < 1901 || N("year") > 2100)
        {
            return null;
        }
        try
        {
            return Result(0, JsonSerializer.Serialize(reply(), Json), "成功");
        }
        catch (ArgumentOutOfRangeException)
        {
            // a lunar date outside ChineseLunisolarCalendar (before 1901-02-19, after 2101-01-28)
            return null;
        }
    }

    /// <summary>The reply envelope (ApiResult JSON) of every answer.</summary>
    internal static string Result(int code, string returnData, string message) =>
        JsonSerializer.Serialize(new { ReturnCode = code, ReturnData = returnData, ReturnMessage = message }, Json);

    /// <summary>The yearly file GET NongLiData/2026.wnl or JieQiLiData/2026.wnl, or null.</summary>
    public static byte[] Wnl(string path)
    {
        var m = Regex.Match(path, @"^(NongLiData|JieQiLiData)/(\d{4})\.wnl$");
        int year = m.Success ? int.Parse(m.Groups[2].Value) : 0;
        if (year < 1901 || year > 2100)
        {
            return null;
        }
        try
        {
            return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(m.Groups[1].Value == "NongLiData" ? NongLiNian(year) : JieQiLiNian(year), Json));
        }
        catch (ArgumentOutOfRangeException)
        {
            return null;
        }
    }


    /// <summary>节 m（1=寅月立春 … 12=丑月小寒）的日期，m=12 在次年年初</summary>
    public static DateTime JieDate(int y, int m)
    {
        if (m == 13) { y++; m = 1; }
        return GongNongLiZhuanHuan.JieQiTime(m == 12 ? y + 1 : y, (315 + 30 * (m - 1)) % 360).Date;
    }

    #region 建除十二神宜忌（DbScript 的 LC_T_RL_YiJiNeiRong 与日详情共用）

    // 十二神（黄黑道），序号 0,1,4,5,7,10 为黄道
    public static bool HuangDao(int i) { return i == 0 || i == 1 || i == 4 || i == 5 || i == 7 || i == 10; }
    /// <summary>以 b 支起青龙（月支管日，日支管时）：寅申起子，卯酉起寅，辰戌起辰，巳亥起午，子午起申，丑未起戌</summary>
    public static int HhdIndex(int b, int target) { return GongNongLiZhuanHuan.Mod(target - GongNongLiZhuanHuan.Mod(b - 2, 6) * 2, 12); }

    public static readonly string[] JianChuYi =
    {
        "出行,上官赴任,临政亲民,祈福,上表章", "祭祀,沐浴,扫舍,求医疗病,针刺,剃头,整手足甲,捕捉", "祭祀,祈福,开市,立券交易,纳财,裁衣,酝酿",
        "平治道涂,修饰垣墙,补垣,苫盖,祭祀", "嫁娶,结婚,纳采,立券交易,纳畜,牧养,会亲友,进人口", "捕捉,畋猎,取鱼,纳财,补垣塞穴,伐木",
        "求医疗病,破屋坏垣", "祭祀,祈福,安床,经络,安碓", "嫁娶,结婚,纳采,开市,入学,移徙,入宅,修造,动土,竖柱,上梁,鼓铸,上册受封,袭爵受封",
        "纳财,纳畜,进人口,捕捉,栽种,修仓库,求嗣", "开市,立券交易,出货财,开仓库,入学,嫁娶,结婚,出行,修置产室,开渠,穿井,上官赴任", "筑堤,补垣塞穴,安葬,启攒,破土"
    };
    public static readonly string[] JianChuJi =
    {
        "动土,破土,开仓库,安葬,启攒", "嫁娶,结婚,出行,移徙", "栽种,上官赴任,安葬,动土", "开渠,穿井,栽种,嫁娶", "出行,求医疗病,取鱼",
        "移徙,入宅,开市,出货财,开仓库", "嫁娶,结婚,开市,出行,移徙,入宅,动土,竖柱,上梁", "出行,取鱼,畋猎", "开渠,穿井",
        "出行,安葬,启攒,针刺", "安葬,破土,伐木", "开市,出行,求医疗病,开渠"
    };

    /// <summary>宜忌按建除十二神定，黑道日只留前三项所宜（m 月支、d 日支）</summary>
    public static (string ys, string js) DayYiJi(int m, int d)
    {
        int j = GongNongLiZhuanHuan.Mod(d - m, 12);
        string ys = JianChuYi[j];
        if (!HuangDao(HhdIndex(m, d))) ys = string.Join(",", ys.Split(',').Take(3));
        return (ys, JianChuJi[j]);
    }

    #endregion

    static object Day(DateTime d) => new { d.Year, d.Month, d.Day };

    internal static object Time(DateTime t) => new { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second };

    static IEnumerable<DateTime> Days(DateTime from, DateTime to) => Enumerable.Range(0, (to - from).Days + 1).Select(i => from.AddDays(i));

    /// <summary>Whole weeks, Sunday to Saturday, holding from..to.</summary>
    static IEnumerable<DateTime> Weeks(DateTime from, DateTime to) => Days(from.AddDays(-(int)from.DayOfWeek), to.AddDays(6 - (int)to.DayOfWeek));

    static object NongLiRiQi(GongNongLiZhuanHuan z) => new { NLN = z.ChineseYear.ToString(), NLY = GongNongLiZhuanHuan.YueMing[z.ChineseMonth - 1].ToString(), NLR = GongNongLiZhuanHuan.RiMing[z.ChineseDay - 1], RYZT = z.IsChineseLeapMonth };

    static object JieQiLiRiQi(int y, int m, int day) => new { JQN = y.ToString(), JQY = m.ToString(), JQR = day.ToString() };

    /// <summary>The 24 terms of year y, 小寒 to 冬至 (i indexes JieQiMing), with their Beijing times.</summary>
    internal static IEnumerable<(int i, DateTime t)> Terms(int y) => Enumerable.Range(0, 24).Select(i => (i, GongNongLiZhuanHuan.JieQiTime(y, (285 + 15 * i) % 360)));

    internal static List<(int i, DateTime t)> TermsAround(int y) => Enumerable.Range(y - 1, 3).SelectMany(Terms).ToList();

    /// <summary>节气历 date of day d: year, month (1 = 寅月 from 立春 … 12 = 丑月 from 小寒) and day; a 节 starts its month on its day.</summary>
    static (int y, int m, int day) JieQiRi(DateTime d, List<(int i, DateTime t)> terms)
    {
        var jie = terms.Last(p => p.t.Date <= d && p.i % 2 == 0);
        int m = jie.i / 2;
        return (m == 0 ? jie.t.Year - 1 : jie.t.Year, m == 0 ? 12 : m, (d - jie.t.Date).Days + 1);
    }

    /// <summary>Year and month pillars of the 节气历 month, day pillar of the day.</summary>
    static BaZi GanZhi(DateTime d, (int y, int m, int day) j) =>
        new BaZi(GongNongLiZhuanHuan.GanZhi(j.y - 4), GongNongLiZhuanHuan.GanZhi(j.y * 12 + j.m + 13), GongNongLiZhuanHuan.GanZhi(GongNongLiZhuanHuan.DayIndex(d)));

    /// <summary>The 候 of day d in the term that began on or before it (five days each, the third takes the rest).</summary>
    static string Hou(DateTime d, (int i, DateTime t) term) => HouMing[term.i * 3 + Math.Min((d - term.t.Date).Days / 5, 2)];

    /// <summary>数九（冬至起九个九天）与三伏（夏至后第三个庚日起初伏十天、第四个庚日起中伏，立秋后第一个庚日起末伏十天）</summary>
    static string SanJiuSanFu(DateTime d, List<(int i, DateTime t)> terms)
    {
        int k = (d - terms.Last(p => p.i == 23 && p.t.Date <= d).t.Date).Days;
        if (k < 81)
        {
            return "一二三四五六七八九"[k / 9] + "九第" + (k % 9 + 1) + "天";
        }
        DateTime Geng(int i) { var t = terms.Find(p => p.i == i && p.t.Year == d.Year).t.Date; return t.AddDays(GongNongLiZhuanHuan.Mod(6 - GongNongLiZhuanHuan.DayIndex(t), 10)); }
        DateTime chu = Geng(11).AddDays(20), mo = Geng(14);
        var fu = new[] { ("初伏", chu), ("中伏", chu.AddDays(10)), ("末伏", mo) }.LastOrDefault(f => f.Item2 <= d);
        return fu.Item1 != null && d < mo.AddDays(10) ? fu.Item1 + "第" + ((d - fu.Item2).Days + 1) + "天" : "";
    }

    /// <summary>星座：每月在该日起换下一个星座</summary>
    internal static string XingZuo(DateTime d)
    {
        int i = d.Month - (d.Day < new[] { 20, 19, 21, 20, 21, 22, 23, 23, 23, 24, 23, 22 }[d.Month - 1] ? 1 : 0);
        return "摩羯水瓶双鱼白羊金牛双子巨蟹狮子处女天秤天蝎射手".Substring(i % 12 * 2, 2) + "座";
    }

    /// <summary>The festival of a day, by the names the app knows (Window_LaoHuangLiPage's icons): Gregorian or lunar date; "" for none.</summary>
    static string JieRi(DateTime d)
    {
        var z = new GongNongLiZhuanHuan(d);
        int ld = z.IsChineseLeapMonth ? 0 : z.ChineseMonth * 100 + z.ChineseDay;
        if (ld / 100 == 12 && new GongNongLiZhuanHuan(d.AddDays(1)).ChineseMonth == 1) return "除夕";
        int i = Array.IndexOf(new[] { 101, 115, 202, 505, 707, 715, 815, 909, 1208, 1223 }, ld);
        if (i >= 0) return new[] { "春节", "元宵节", "二月二", "端午节", "七夕", "中元节", "中秋节", "重阳节", "腊八节", "小年" }[i];
        i = Array.IndexOf(new[] { 101, 501, 1001 }, d.Month * 100 + d.Day);
        return i >= 0 ? new[] { "元旦", "劳动节", "国庆节" }[i] : "";
    }

    /// <summary>A month grid cell of the Gregorian and lunar calendars.</summary>
    static object Cell(DateTime d, bool sfby) => new { SFBY = sfby, GLRQ = Day(d), NLRQ = NongLiRiQi(new GongNongLiZhuanHuan(d)), XQ = (int)d.DayOfWeek, JR = JieRi(d) };

    /// <summary>rl/GetGongRiLiData: the weeks of Gregorian month m.</summary>
    static object GongLi(int y, int m)
    {
        var first = new DateTime(y, m, 1);
        return new { ThisY = y, ThisM = m, Data = Weeks(first, first.AddMonths(1).AddDays(-1)).Select(d => Cell(d, d.Month == m)) };
    }

    /// <summary>rl/GetNongRiLiData: the weeks of lunar month m (its leap month when isRun and the year has one).</summary>
    static object NongLi(int y, int m, bool isRun)
    {
        var cal = GongNongLiZhuanHuan.Calendar;
        DateTime first = GongNongLiZhuanHuan.LunarToSolar(y, m, 1, isRun), last = first.AddDays(cal.GetDaysInMonth(cal.GetYear(first), cal.GetMonth(first)) - 1);
        return new { ThisY = y, ThisM = m, IsRun = new GongNongLiZhuanHuan(first).IsChineseLeapMonth, Data = Weeks(first, last).Select(d => Cell(d, d >= first && d <= last)) };
    }

    /// <summary>rl/GetJieQiLiData: the weeks of 节气历 month m, each day with its 节气历 date, pillars and term.</summary>
    static object JieQiLi(int y, int m)
    {
        DateTime s = JieDate(y, m), e = JieDate(y, m + 1).AddDays(-1);
        var terms = TermsAround(s.Year);
        return new
        {
            ThisY = y, ThisM = m, Data = Weeks(s, e).Select(d =>
            {
                var j = JieQiRi(d, terms);
                var term = terms.Find(p => p.t.Date == d);
                return new { SFBY = d >= s && d <= e, GLRQ = Day(d), JQLSJ = JieQiLiRiQi(j.y, j.m, j.day), GZJN = GanZhi(d, j), XQ = (int)d.DayOfWeek, JQMC = term.t == default ? "" : JieQiMing[term.i] };
            })
        };
    }

    /// <summary>rl/GetSanLiHuZhuan: a lunar date as its 节气历 date (zhtype 6), or a 节气历 date as its lunar date (5).</summary>
    static object SanLi(int y, int m, int d, bool toJieQi, bool isRun)
    {
        if (toJieQi)
        {
            var t = GongNongLiZhuanHuan.LunarToSolar(y, m, d, isRun);
            var j = JieQiRi(t, TermsAround(t.Year));
            return new { Year = j.y.ToString(), Month = j.m.ToString(), Day = j.day.ToString(), RYZT = false };
        }
        var z = new GongNongLiZhuanHuan(JieDate(y, m).AddDays(d - 1));
        return new { Year = z.ChineseYear.ToString(), Month = GongNongLiZhuanHuan.YueMing[z.ChineseMonth - 1].ToString(), Day = GongNongLiZhuanHuan.RiMing[z.ChineseDay - 1], RYZT = z.IsChineseLeapMonth };
    }

    /// <summary>rl/GetRiLiInfoByRiQi: the day's Gregorian (terms before, on and after), lunar and 节气历 details.</summary>
    static object RiLiInfo(DateTime d)
    {
        var terms = TermsAround(d.Year);
        int k = terms.FindLastIndex(p => p.t.Date <= d);
        var j = JieQiRi(d, terms);
        var gz = GanZhi(d, j);
        var z = new GongNongLiZhuanHuan(d);
        var cal = GongNongLiZhuanHuan.Calendar;
        int days = cal.GetDaysInMonth(cal.GetYear(d), cal.GetMonth(d));
        var yiJi = DayYiJi(DZ.IndexOf(gz.YGZ[1]), DZ.IndexOf(gz.RGZ[1]));
        string sx = GongNongLiZhuanHuan.ShengXiao[DZ.IndexOf(gz.NGZ[1])].ToString();
        object Term(int n) => new { JQMC = JieQiMing[terms[n].i], JJSJ = Time(terms[n].t), SLJJ = Day(terms[n].t), JJTS = (terms[n].t.Date - d).Days, SLTS = (d - terms[n].t.Date).Days + 1 };
        return new
        {
            CDXX = new[] { $"公元{d.Year}年", $"{GongNongLiZhuanHuan.GanZhi(z.ChineseYear - 4)}年（{z.AnimalString}年）" },
            GLSJ = new { GLRQ = Day(d), QSEWH = Hou(d, terms[k]), XZ = XingZuo(d), ZS = "", SGJQ = Term(k - 1), DQJQ = Term(k), XGJQ = Term(k + 1) },
            NLSJ = new { NLRQ = NongLiRiQi(z), DXY = days == 30 ? "大月" : "小月", YTS = days, GZJN = gz, JRY = yiJi.ys.Replace(',', ' '), JRJ = yiJi.js.Replace(',', ' '), SJSF = SanJiuSanFu(d, terms) },
            JQLSJ = new { JQLSJ = JieQiLiRiQi(j.y, j.m, j.day), SX = sx, YJ = DZ[(j.m + 1) % 12] + "月", GZJN = gz, SGZS = "无", JGTS = 0, SFZR = false, CSJQ = JieQiMing[terms[k].i], XGZS = "无", ZRF = "无", CBF = "无", MSF = "无" }
        };
    }

    /// <summary>rl/GetHuangLiInfo for a day.</summary>
    static object HuangLi(DateTime d)
    {
        var terms = TermsAround(d.Year);
        var term = terms.Last(p => p.t.Date <= d);
        var gz = GanZhi(d, JieQiRi(d, terms));
        var z = new GongNongLiZhuanHuan(d.Date);
        return new
        {
            SXN = GongNongLiZhuanHuan.ShengXiao[DZ.IndexOf(gz.NGZ[1])].ToString(), XQ = (int)d.DayOfWeek, SJSF = SanJiuSanFu(d, terms), JQJR = JieRi(d) != "" ? JieRi(d) : term.t.Date == d ? JieQiMing[term.i] : "",
            ZRF = "无", CBF = "无", MSF = "无", QSEWH = Hou(d, term), JQTS = JieQiMing[term.i] + "第" + ((d - term.t.Date).Days + 1) + "天",
            BZSJ = new { gz.NGZ, gz.YGZ, gz.RGZ, SGZ = z.GanZhiHourString },
            GLSJ = Day(d),
            NLSJ = NongLiRiQi(z),
            QTJS = Enumerable.Range(0, 12).ToDictionary(h => DZ[h].ToString(), h => GongNongLiZhuanHuan.HourGanZhi(GongNongLiZhuanHuan.DayIndex(d), 2 * h))
        };
    }

    /// <summary>jc/GetErShiSiJieQi: the 24 terms of year y with their times, pillars and lunar dates.</summary>
    static object ErShiSiJieQi(int y)
    {
        return Terms(y).Select(p =>
        {
            var z = new GongNongLiZhuanHuan(p.t.AddSeconds(1)); // a 节 starts its month: the pillars just after the moment
            return new
            {
                SSN = y, JQMC = JieQiMing[p.i], XQ = (int)p.t.DayOfWeek, JQSJ = Time(p.t),
                BZSJ = new { NGZ = z.GanZhiYearString, YGZ = z.GanZhiMonthString, RGZ = z.GanZhiDayString, SGZ = z.GanZhiHourString },
                NLSJ = NongLiRiQi(z)
            };
        });
    }

    /// <summary>NongLiData/year.wnl: List&lt;NongLiInitData&gt;, each a lunar month that covers part of that Gregorian year.</summary>
    static IEnumerable<object> NongLiNian(int year)
    {
        var cal = GongNongLiZhuanHuan.Calendar;
        DateTime t = GongNongLiZhuanHuan.LunarToSolar(cal.GetYear(new DateTime(year, 1, 1)), 1, 1, false);
        while (t.Year <= year)
        {
            DateTime start = t, end = t.AddDays(cal.GetDaysInMonth(cal.GetYear(t), cal.GetMonth(t)) - 1);
            if (end.Year >= year)
                yield return new { KSSJ = start, JSSJ = end, BYRLSJ = Days(start, end).Select(d => new { GLRQ = Day(d), NLRQ = NongLiRiQi(new GongNongLiZhuanHuan(d)) }) };
            t = end.AddDays(1);
        }
    }

    /// <summary>JieQiLiData/year.wnl: List&lt;JieQiLiInitData&gt;, each a 节气历 month (寅月 from 立春) that covers part of that year.</summary>
    static IEnumerable<object> JieQiLiNian(int year)
    {
        return Enumerable.Range(year - 1, 2).SelectMany(y => Enumerable.Range(1, 12).Select(m => (y, m, s: JieDate(y, m), e: JieDate(y, m + 1).AddDays(-1))))
            .Where(j => j.e.Year >= year && j.s.Year <= year)
            .Select(j => new { KSSJ = j.s, JSSJ = j.e, BYRLSJ = Days(j.s, j.e).Select(d => new { GLRQ = Day(d), JQLSJ = JieQiLiRiQi(j.y, j.m, (d - j.s).Days + 1) }) });
    }
}
