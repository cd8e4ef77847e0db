// Stand-in for the company's BaZi charts and readings (chart, 大运, 流年, 反推, casting time, 合婚's pillars and palaces, 称骨's pillars, a number's 数理), worked out from what is sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

/// <summary>
/// The pillars are GongNongLiZhuanHuan's (year from 立春, month from each 节, Beijing time) and the 节 WanNianLi's, for
/// births 1901-2100; outside that range null, as for the calendar. Longitudes come as the client sends them, east
/// negative (Window_BaZiPaiPan.PaiPanPlace; 反推 sends -120 for 120°E).
/// </summary>
public static class PaiPan
{
    const string TG = GongNongLiZhuanHuan.TianGan, DZ = GongNongLiZhuanHuan.DiZhi;
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
    static readonly string[] NaYinMing = ("海中金 炉中火 大林木 路旁土 剑锋金 山头火 涧下水 城头土 白蜡金 杨柳木 泉中水 屋上土 霹雳火 松柏木 长流水 " +
        "沙中金 山下火 平地木 壁上土 金箔金 覆灯火 天河水 大驿土 钗钏金 桑柘木 大溪水 沙中土 天上火 石榴木 大海水").Split(' ');
    /// <summary>藏干，子至亥</summary>
    static readonly string[] CangGanMing = "癸 己癸辛 甲丙戊 乙 戊乙癸 丙庚戊 丁己 己丁乙 庚壬戊 辛 戊辛丁 壬甲".Split(' ');
    static readonly string[] ShiShenMing = "比肩 劫财 食神 伤官 偏财 正财 七杀 正官 偏印 正印".Split(' ');
    static readonly string[] ChangShengMing = "长生 沐浴 冠带 临官 帝旺 衰 病 死 墓 绝 胎 养".Split(' ');
    static readonly string[] Sent = "year month day hour minute second srlx isrun".Split(' ');

    /// <summary>
    /// The reply for a chart or reading name, or null (another name, a date outside 1901-2100, or a stored reply whose
    /// ReturnData is no object). A stored reply (file, or null) keeps its fields; the computed ones fill what it lacks.
    /// </summary>
    public static string Answer(string name, IDictionary<string, string> q, string data, string stored)
    {
        int N(string key) => int.Parse(q[key]);
        double Jd(string key) => double.Parse(q[key], CultureInfo.InvariantCulture);
        // year..second of the solar date, or of the lunar one (srlx=2, isrun for its leap month)
        DateTime Birth(IEnumerable<string> keys)
        {
            var k = keys.ToArray();
            var d = k.Length > 6 && N(k[6]) == 2 ? GongNongLiZhuanHuan.LunarToSolar(N(k[0]), N(k[1]), N(k[2]), bool.Parse(q[k[7]])) : new DateTime(N(k[0]), N(k[1]), N(k[2]));
            return d.Year < 1901 || d.Year > 2100 ? throw new ArgumentOutOfRangeException(k[0]) : d.Add(new TimeSpan(N(k[3]), N(k[4]), N(k[5])));
        }
        // 合婚 sends a lunar pick already turned into its solar date (Window_BaZiHeHun.cs:164, srlx 1)
        IEnumerable<string> HeHunSent(string p) => "n y r s f m".Split(' ').Select(k => p + k);
        object reply;
        try
        {
            reply = name switch
            {
                "bz/GetBaZiPaiPan" => Chart(Birth(Sent), Jd("jd"), q["xb"] == "1", q["xm"]),
                "bz/GetLiuNianDaYun" => new { KSLN = N("year"), JSLN = N("jsn"), SNDY = LiuNian(N("year"), N("jsn"), q["rg"][0], N("srn")) },
                "bz/GetShengRiByBaZi" => FanTui(new[] { q["NGZ"], q["YGZ"], q["RGZ"], q["SGZ"] }, data),
                "jc/GetIsBuyChengGu" => ChengGu(Birth(Sent)),
                "qg/GetLiuYaoZhanBuData" or "qg/GetMeiHuaYiShuData" => QiGua(Birth(Sent.Take(6))),
                "bz/GetBaZiHeHun" => HeHun(Birth(HeHunSent("n")), Jd("Njd"), Birth(HeHunSent("v")), Jd("Vjd")),
                "jc/GetHaoMaCeSuanData" => ShuLi(q["Number"]),
                _ => null
            };
        }
        catch (ArgumentOutOfRangeException)
        {
            return null;
        }
        if (reply == null)
        {
            return null;
        }
        var node = JsonSerializer.SerializeToNode(reply, Json);
        if (stored == null)
        {
            return WanNianLi.Result(0, node.ToJsonString(Json), "成功");
        }
        var saved = JsonNode.Parse(File.ReadAllText(stored)).AsObject();
        if (node is not JsonObject computed || Data(saved) is not JsonObject kept)
        {
            return null;
        }
        Merge(computed, kept);
        saved["ReturnData"] = computed.ToJsonString(Json);
        return saved.ToJsonString(Json);
    }

    /// <summary>A reply's ReturnData as JSON (stored as an object or as a string holding one), else null.</summary>
    static JsonNode Data(JsonNode reply)
    {
        var d = reply["ReturnData"];
        return d is JsonValue v && v.TryGetValue(out string s) ? (s.StartsWith('{') || s.StartsWith('[') ? JsonNode.Parse(s) : null) : d;
    }

    static void Merge(JsonObject into, JsonObject kept)
    {
        foreach (var (key, value) in kept.ToList())
        {
            if (value is JsonObject o && into[key] is JsonObject i)
                Merge(i, o);
            else
                into[key] = value?.DeepClone();
        }
    }

    static string[] BaZi(GongNongLiZhuanHuan z) => new[] { z.GanZhiYearString, z.GanZhiMonthString, z.GanZhiDayString, z.GanZhiHourString };

    static object Pillars(string[] bz) => new { NGZ = bz[0], YGZ = bz[1], RGZ = bz[2], SGZ = bz[3] };

    /// <summary>One value for each pillar (i: 0 year … 3 hour).</summary>
    static object Four<T>(string[] bz, Func<string, int, T> f) => new { N = f(bz[0], 0), Y = f(bz[1], 1), R = f(bz[2], 2), S = f(bz[3], 3) };

    /// <summary>
    /// The clock time moved by the longitude's distance from 120°E and by the equation of time (the mean sun's longitude
    /// less the true sun's right ascension, Meeus 28), 4 minutes a degree.
    /// </summary>
    static DateTime ZhenTaiYang(DateTime t, double jd)
    {
        double jde = GongNongLiZhuanHuan.JulianDayTT(t), d2r = Math.PI / 180, l = GongNongLiZhuanHuan.SunLongitude(jde) * d2r;
        double ra = Math.Atan2(Math.Cos(23.4393 * d2r) * Math.Sin(l), Math.Cos(l)) / d2r, e = 280.46646 + 0.98564736 * (jde - 2451545) - 0.0057183 - ra;
        return t.AddSeconds(Math.Round((-jd - 120 + (e % 360 + 540) % 360 - 180) * 240));
    }

    /// <summary>Index of a pillar in the sixty (甲子 0).</summary>
    static int Idx(string gz) => GongNongLiZhuanHuan.Mod(6 * TG.IndexOf(gz[0]) - 5 * DZ.IndexOf(gz[1]), 60);

    static string NaYin(string gz) => NaYinMing[Idx(gz) / 2];

    /// <summary>十神 of stem s to the day stem r: by the five elements' 生克 and whether both are yang or yin.</summary>
    static string ShiShen(char r, char s)
    {
        int a = TG.IndexOf(r), b = TG.IndexOf(s);
        return ShiShenMing[GongNongLiZhuanHuan.Mod(b / 2 - a / 2, 5) * 2 + (a + b) % 2];
    }

    /// <summary>十二长生 of stem s on branch b: yang stems count forward from their 长生 (甲亥 丙戊寅 庚巳 壬申), yin backward (乙午 丁己酉 辛子 癸卯).</summary>
    static string ChangSheng(char s, char b)
    {
        int a = TG.IndexOf(s), start = DZ.IndexOf("亥午寅酉寅酉巳子申卯"[a]), x = DZ.IndexOf(b);
        return ChangShengMing[GongNongLiZhuanHuan.Mod(a % 2 == 0 ? x - start : start - x, 12)];
    }

    /// <summary>
    /// 桃花, 驿马 and 将星 of the year's or the day's branch (申子辰: 酉, 寅, 子; 巳酉丑: 午, 亥, 酉; 寅午戌: 卯, 申, 午;
    /// 亥卯未: 子, 巳, 卯) and 天乙贵人 of the day's or the year's stem, found on branch b.
    /// </summary>
    static string[] ShenSha(string[] bz, char b)
    {
        int x = DZ.IndexOf(b);
        bool Of(int add) => new[] { bz[0][1], bz[2][1] }.Any(c => GongNongLiZhuanHuan.Mod(add - 3 * (DZ.IndexOf(c) % 4), 12) == x);
        bool gui = new[] { bz[0][0], bz[2][0] }.Any(c => "丑未子申亥酉亥酉丑未子申丑未寅午卯巳卯巳".Substring(TG.IndexOf(c) * 2, 2).Contains(b));
        return new[] { (Of(9), "桃花"), (Of(2), "驿马"), (gui, "天乙贵人"), (Of(0), "将星") }.Where(p => p.Item1).Select(p => p.Item2).ToArray();
    }

    /// <summary>胎元: the month's stem and, three on, its branch.</summary>
    static string TaiYuan(string[] bz) => TG[(TG.IndexOf(bz[1][0]) + 1) % 10] + "" + DZ[(DZ.IndexOf(bz[1][1]) + 3) % 12];

    /// <summary>命宫: 正月 on 子 counting back to the birth month, the birth hour there counting on to 卯; its stem by 五虎遁 from the year stem.</summary>
    static string MingGong(string[] bz)
    {
        int p = GongNongLiZhuanHuan.Mod(5 - DZ.IndexOf(bz[1][1]) - DZ.IndexOf(bz[3][1]), 12);
        return TG[(TG.IndexOf(bz[0][0]) % 5 * 2 + 2 + GongNongLiZhuanHuan.Mod(p - 2, 12)) % 10] + "" + DZ[p];
    }

    static object NongLi(GongNongLiZhuanHuan z, bool hour) => new
    {
        NLN = GongNongLiZhuanHuan.GanZhi(z.ChineseYear - 4), NLY = GongNongLiZhuanHuan.YueMing[z.ChineseMonth - 1].ToString(), NLR = GongNongLiZhuanHuan.RiMing[z.ChineseDay - 1],
        NLS = hour ? z.GanZhiHourString[1].ToString() : null, RYZT = z.IsChineseLeapMonth
    };

    /// <summary>The 节 on or before t and the one after it.</summary>
    static ((int i, DateTime t) prev, (int i, DateTime t) next) Jie(DateTime t)
    {
        var jie = WanNianLi.TermsAround(t.Year).Where(p => p.i % 2 == 0).ToList();
        return (jie.Last(p => p.t <= t), jie.First(p => p.t > t));
    }

    static object JieQi((int i, DateTime t) p, DateTime at) => new { JQMC = WanNianLi.JieQiMing[p.i], JJSJ = WanNianLi.Time(p.t), JJTS = Math.Abs((p.t.Date - at.Date).Days) };

    /// <summary>流年 from year from to the year before to, ages counted from srn (its first year 1), to the day stem r.</summary>
    static IEnumerable<object> LiuNian(int from, int to, char r, int srn) => Enumerable.Range(from, to - from).Select(y =>
    {
        string gz = GongNongLiZhuanHuan.GanZhi(y - 4);
        return new { LNSJ = new { Year = y }, LNGZ = gz, LNNL = y - srn + 1, LNSS = ShiShen(r, gz[0]), LNDS = ChangSheng(r, gz[1]) };
    });

    /// <summary>
    /// bz/GetBaZiPaiPan: the pillars of the true solar time. 大运 forward for a yang year stem and a man or a yin one
    /// and a woman, else backward; it starts after the time to the next (backward: from the previous) 节, 3 days a year,
    /// a day four months, a 时辰 ten days.
    /// </summary>
    static object Chart(DateTime t, double jd, bool man, string xm)
    {
        var zt = ZhenTaiYang(t, jd);
        var bz = BaZi(new GongNongLiZhuanHuan(zt));
        char r = bz[2][0];
        var (prev, next) = Jie(zt);
        bool forward = TG.IndexOf(bz[0][0]) % 2 == 0 == man;
        var span = forward ? next.t - zt : zt - prev.t;
        int months = (int)(span.TotalDays * 4), ty = Idx(bz[1]);
        var start = zt.AddMonths(months).AddDays((span.TotalDays * 4 - months) * 30);
        return new
        {
            XM = xm, XB = man ? "男" : "女", XZ = WanNianLi.XingZuo(t), SX = GongNongLiZhuanHuan.ShengXiao[DZ.IndexOf(bz[0][1])].ToString(),
            GLSJ = WanNianLi.Time(t), NLSJ = NongLi(new GongNongLiZhuanHuan(t), false), ZTYS = WanNianLi.Time(zt), SSJQ = JieQi(prev, zt), XGJQ = JieQi(next, zt),
            MLBZ = Pillars(bz),
            SSSJ = Four(bz, (g, i) => i == 2 ? "日主" : ShiShen(r, g[0])),
            CGSJ = Four(bz, (g, i) => CangGanMing[DZ.IndexOf(g[1])].Select(c => c.ToString()).ToArray()),
            NYSJ = Four(bz, (g, i) => NaYin(g)),
            DSSJ = Four(bz, (g, i) => ChangSheng(r, g[1])),
            KWSJ = Four(bz, (g, i) => NativeData.kongwangcha(g)),
            ZSSJ = Four(bz, (g, i) => ShenSha(bz, g[1])),
            TYSJ = new { TYGZ = TaiYuan(bz), TYNY = NaYin(TaiYuan(bz)) },
            MGSJ = new { MGGZ = MingGong(bz), MGNY = NaYin(MingGong(bz)) },
            SNDY = new
            {
                DYSN = forward ? 1 : 0, QYSC = new { Day = span.Days, Hour = span.Hours, Minute = span.Minutes, Second = span.Seconds },
                QYSJ = $"出生后{months / 12}年{months % 12}月起运", JYSJ = WanNianLi.Time(start),
                SNDY = Enumerable.Range(1, 8).Select(i =>
                {
                    string gz = GongNongLiZhuanHuan.GanZhi(ty + (forward ? i : -i));
                    return new { SNGZ = gz, KSQY = WanNianLi.Time(start.AddYears(10 * i - 10)), SNSS = ShiShen(r, gz[0]), SNDS = ChangSheng(r, gz[1]), JSQY = WanNianLi.Time(start.AddYears(10 * i)) };
                })
            },
            LNDY = LiuNian(t.Year, t.Year + 10, r, t.Year)
        };
    }

    /// <summary>
    /// bz/GetShengRiByBaZi: each 时辰 1901-2100 (子: from 0 and from 23 o'clock) whose pillars are bz, with the eras of its year. The client casts the
    /// chart of a time listed at 120°E (-120), and 梅花 casts it on the clock, so the time listed is the first whole clock minute in the 时辰 whose
    /// true solar time there is in it too (with a 节 in the 时辰, after it when only the time after it has the pillars).
    /// </summary>
    static object FanTui(string[] bz, string data)
    {
        var first = GongNongLiZhuanHuan.Calendar.MinSupportedDateTime.Date;
        int hb = DZ.IndexOf(bz[3][1]);
        var list = new List<object>();
        bool Has(DateTime zt) => BaZi(new GongNongLiZhuanHuan(zt)).SequenceEqual(bz);
        for (var d = first.AddDays(GongNongLiZhuanHuan.Mod(Idx(bz[2]) - GongNongLiZhuanHuan.DayIndex(first), 60)); d.Year <= 2100; d = d.AddDays(60))
        {
            foreach (var start in (hb == 0 ? new[] { 0, 23 } : new[] { 2 * hb - 1 }).Select(h => d.AddHours(h)))
            {
                // A minute before the clock time that the equation of time at the start moves to it, then on to the first minute in the 时辰 on both.
                var t = start.AddMinutes(Math.Floor((start - ZhenTaiYang(start, -120)).TotalMinutes) - 1);
                var end = start.AddHours(hb == 0 ? 1 : 2);
                while (t < start || ZhenTaiYang(t, -120) < start) t = t.AddMinutes(1);
                // a 节 within the 时辰 (its last second pillared as bz, its first not): the first minute after it
                if (!Has(ZhenTaiYang(t, -120)) && Has(end.AddSeconds(-1)))
                    while (!Has(ZhenTaiYang(t, -120)) && ZhenTaiYang(t, -120) < end) t = t.AddMinutes(1);
                if (Has(ZhenTaiYang(t, -120)))
                    list.Add(new { CSRQ = WanNianLi.Time(t), CDXX = Eras(data, t.Year) });
            }
        }
        return new { MLBZ = Pillars(bz), SJLB = list };
    }

    /// <summary>The eras of year y in the stored jc/GetNianHaoByChaoDai replies (CD=*.json): 年号 and 年次, e.g. 康熙二年.</summary>
    static List<string> Eras(string data, int y)
    {
        string dir = Path.Combine(data, "api", "jc", "GetNianHaoByChaoDai");
        return !Directory.Exists(dir) ? new List<string>() : Directory.GetFiles(dir, "CD=*.json").OrderBy(f => f, StringComparer.Ordinal)
            .SelectMany(f => Data(JsonNode.Parse(File.ReadAllText(f))) as JsonArray ?? new JsonArray())
            .SelectMany(e => e["NC"].AsArray().Where(n => (int)n["GLN"] == y).Select(n => (string)e["NH"] + (string)n["NC"])).ToList();
    }

    /// <summary>jc/GetIsBuyChengGu: the pillars and lunar date that the bone weight adds up.</summary>
    static object ChengGu(DateTime t)
    {
        var z = new GongNongLiZhuanHuan(t);
        return new { BZSJ = Pillars(BaZi(z)), NLSJ = NongLi(z, false) };
    }

    /// <summary>qg/GetLiuYaoZhanBuData, qg/GetMeiHuaYiShuData: the casting time (no place sent: its own true solar time).</summary>
    static object QiGua(DateTime t)
    {
        var z = new GongNongLiZhuanHuan(t);
        var (prev, next) = Jie(t);
        return new { SSJQ = JieQi(prev, t), XGJQ = JieQi(next, t), QGGL = WanNianLi.Time(t), QGNL = NongLi(z, true), ZTYS = WanNianLi.Time(t), MLBZ = Pillars(BaZi(z)) };
    }

    /// <summary>
    /// bz/GetBaZiHeHun: both people's pillars, 生肖, 命宫 and 胎元, and their 命卦 palaces by the 八宅 rule of the
    /// year from 立春 (NativeData.mingGongJieGuo): 东四命 for 坎离震巽, the palace's direction to sit in. The scores stay stored.
    /// </summary>
    static object HeHun(DateTime n, double njd, DateTime v, double vjd)
    {
        string[] nb = BaZi(new GongNongLiZhuanHuan(ZhenTaiYang(n, njd))), vb = BaZi(new GongNongLiZhuanHuan(ZhenTaiYang(v, vjd)));
        string Gua(string[] bz, DateTime t, bool man)
        {
            int y = t.Year - (GongNongLiZhuanHuan.GanZhi(t.Year - 4) == bz[0] ? 0 : 1);
            return NativeData.mingGongJieGuo(man ? GongNongLiZhuanHuan.Mod(2000 - y, 9) : GongNongLiZhuanHuan.Mod(y - 1904, 9), man ? "男" : "女");
        }
        string Dir(string g) => "北 南 东 东南 西北 西南 东北 西".Split(' ')["坎离震巽乾坤艮兑".IndexOf(g)];
        string Sx(string[] bz) => GongNongLiZhuanHuan.ShengXiao[DZ.IndexOf(bz[0][1])].ToString();
        string ng = Gua(nb, n, true), vg = Gua(vb, v, false);
        return new
        {
            NBZ = Pillars(nb), VBZ = Pillars(vb), NSX = Sx(nb), VSX = Sx(vb), NMG = MingGong(nb), VMG = MingGong(vb), NTT = TaiYuan(nb), VTT = TaiYuan(vb),
            MGSJ = new { MGZZ = new { NMG = ng, NDXSM = "坎离震巽".Contains(ng), NGWCZ = Dir(ng), VMG = vg, VDXSM = "坎离震巽".Contains(vg), VGWCZ = Dir(vg) } }
        };
    }

    /// <summary>jc/GetHaoMaCeSuanData: the 数理 (LC_T_JC_BaShiYiShuLi) of the number's last four digits modulo 80, 0 giving 80.</summary>
    static object ShuLi(string number)
    {
        string digits = new string(number.Where(char.IsDigit).ToArray());
        int n = digits.Length == 0 ? 0 : int.Parse(digits.Substring(Math.Max(0, digits.Length - 4))) % 80;
        return n == 0 ? 80 : n;
    }
}
