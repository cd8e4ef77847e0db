/*
 * Builds one SQL script of CREATE TABLE statements followed by batched INSERTs and writes it under
 * src/StreamingAssets of the given root. Main runs the table builders in a fixed order, so the
 * script's table order follows that call order. Each builder computes its rows from
 * GongNongLiZhuanHuan, from the statically imported WanNianLi helpers, or from inline data
 * strings. It hands them to Table, which appends to the shared Sql builder and uses V to format
 * each value. Nothing reaches disk until every builder has finished.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using static WanNianLi;

/// <summary>
/// 生成本地数据库脚本 src/StreamingAssets/wnl.sql（年度 .wnl 由服务器替身 stubs/Server/WanNianLi.cs 按年算出）。
/// 按规则可算的（农历月、闰月、节气月天数、建除十二神、黄黑道、冲煞、二十八宿等）在这里一次算出；说明文字简短，自撰。
/// 在仓库根目录运行：dotnet run --project tools/DbScript [仓库根目录]
/// </summary>
static class Program
{
    /// <summary>
    /// Stem, branch and zodiac sequences used as character strings: DZ[m] is the branch at index m,
    /// with 0 as 子, as the tables' modular arithmetic assumes.
    /// </summary>
    const string TG = GongNongLiZhuanHuan.TianGan, DZ = GongNongLiZhuanHuan.DiZhi, SX = GongNongLiZhuanHuan.ShengXiao;
    /// <summary>
    /// The single output buffer; every Table call appends to it and Main writes it out once at the
    /// end.
    /// </summary>
    static readonly StringBuilder Sql = new StringBuilder();
    /// <summary>
    /// Invariant culture keeps decimal points and date parsing independent of the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// Eight directions in 45-degree steps, so angle / 45 indexes them: 0 gives 正北 and 315 gives
    /// 西北.
    /// </summary>
    static readonly string[] FangXiang = { "正北", "东北", "正东", "东南", "正南", "西南", "正西", "西北" };

    static int Main(string[] args)
    {
        // With no argument the current directory is taken as the repository root.
        string root = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
        Calendar();
        Holidays();
        Regions();
        Naming();
        Almanac();
        YiJi();
        Reckoning();
        string sqlPath = Path.Combine(root, "src", "StreamingAssets", "wnl.sql");
        Directory.CreateDirectory(Path.GetDirectoryName(sqlPath));
        // UTF8Encoding(false) writes the file without a byte-order mark.
        File.WriteAllText(sqlPath, Sql.ToString(), new UTF8Encoding(false));
        Console.WriteLine(sqlPath + " " + new FileInfo(sqlPath).Length + " bytes");
        return 0;
    }

    #region SQL 输出

    /// <summary>
    /// Formats one value as a SQL literal: null becomes NULL, and strings are single-quoted with
    /// embedded quotes doubled. Doubles get exactly one decimal, so 2.1 stays 2.1 but a 0.75 would
    /// become 0.8. Everything else goes through invariant Convert.ToString.
    /// </summary>
    static string V(object o)
    {
        if (o == null) return "NULL";
        if (o is string s) return "'" + s.Replace("'", "''") + "'";
        if (o is double d) return d.ToString("0.0", Inv);
        return Convert.ToString(o, Inv);
    }

    static void Table(string name, string columns, IEnumerable<object[]> rows)
    {
        Sql.Append("CREATE TABLE ").Append(name).Append(" (").Append(columns).Append(");\n");
        // Rows are materialised once, so lazy row sources, such as Naming's ++id lambda, run
        // exactly once per row.
        var list = rows.ToList();
        // Rows go out in INSERT statements of at most 400; 850 rows give three statements of 400,
        // 400 and 50. An empty table gets its CREATE and no INSERT.
        for (int i = 0; i < list.Count; i += 400)
        {
            Sql.Append("INSERT INTO ").Append(name).Append(" VALUES\n");
            Sql.Append(string.Join(",\n", list.Skip(i).Take(400).Select(r => "(" + string.Join(",", r.Select(V)) + ")")));
            Sql.Append(";\n");
        }
    }

    static object[] R(params object[] v) { return v; }
    static string GZ(int i) { return GongNongLiZhuanHuan.GanZhi(i); }

    #endregion

    #region 历法表

    static readonly ChineseLunisolarCalendar Cal = GongNongLiZhuanHuan.Calendar;

    static void Calendar()
    {
        var nongli = new List<object[]>();
        var run = new List<object[]>();
        var jieqi = new List<object[]>();
        for (int y = 1901; y <= 2100; y++)
        {
            // GetLeapMonth returns 0 in a year without a leap month, otherwise the leap month's
            // position among the year's 13 months; a leap month following the fourth month gives
            // 5.
            int leap = Cal.GetLeapMonth(y), v = 0;
            for (int m = 1; m <= 12; m++)
            {
                // Skips the leap slot to reach ordinary month m. With leap 5, months 1–4 are read
                // in place, month 5 at position 6 and month 12 at position 13.
                int pos = (leap > 0 && m >= leap) ? m + 1 : m;
                // A 30-day ordinary month sets one bit, from bit 16 for month 1 down to bit 5 for
                // month 12. A 29-day month leaves its bit clear, and bits 0–4 stay free for the
                // leap data.
                if (Cal.GetDaysInMonth(y, pos) == 30) v |= 1 << (17 - m);
            }
            if (leap > 0)
            {
                // The low four bits hold leap − 1, the ordinary month the leap follows (4 for
                // position 5), and bit 4 (value 16) marks a 30-day leap month. A year without a
                // leap keeps all five low bits at 0.
                v |= leap - 1;
                if (Cal.GetDaysInMonth(y, leap) == 30) v |= 16;
                run.Add(R(y));
            }
            nongli.Add(R(y, v.ToString("x")));
            string s = "";
            for (int m = 1; m <= 12; m++)
                s += "0123456789abcdefghijklmnopqrstuvwxyz"[(JieDate(y, m + 1) - JieDate(y, m)).Days];
            jieqi.Add(R(y, s));
        }
        Table("LC_T_RL_NongLi", "nian INTEGER PRIMARY KEY, shuju TEXT", nongli);
        Table("LC_T_RL_RunNian", "nian INTEGER PRIMARY KEY", run);
        Table("LC_T_RL_JieQiLi", "nian INTEGER PRIMARY KEY, shuju TEXT", jieqi);
    }

    static void Holidays()
    {
        // 节日跳转：1 元旦 2 春节 3 清明 4 劳动节 5 端午 6 中秋 7 国庆
        var rows = new List<object[]>();
        for (int y = 1901; y <= 2100; y++)
        {
            // The array order fixes lx through i + 1, so the seven entries must stay in the order
            // of the comment above. The lunar dates are taken as non-leap months, and .Date drops
            // the time of the 节气 moment.
            DateTime[] d = { new DateTime(y, 1, 1), GongNongLiZhuanHuan.LunarToSolar(y, 1, 1, false), GongNongLiZhuanHuan.JieQiTime(y, 15).Date,
                new DateTime(y, 5, 1), GongNongLiZhuanHuan.LunarToSolar(y, 5, 5, false), GongNongLiZhuanHuan.LunarToSolar(y, 8, 15, false), new DateTime(y, 10, 1) };
            for (int i = 0; i < d.Length; i++) rows.Add(R(y, i + 1, d[i].ToString("yyyy-MM-dd")));
        }
        Table("LC_T_RL_JieJiaRi", "nian INTEGER, lx INTEGER, sj TEXT", rows);

        // 国务院公布的放假安排（休=2，班=1），仅 2024、2025 两年
        var fd = new List<object[]>();
        // Adds days consecutive rest rows flagged 2, starting at from, then one row flagged 1 for
        // each make-up working day. Year, month and day come from each computed date, so a span
        // that starts late in one year gives its later rows the next year.
        void Span(string name, string from, int days, params string[] ban)
        {
            DateTime f = DateTime.Parse(from, Inv);
            for (int i = 0; i < days; i++) { var t = f.AddDays(i); fd.Add(R(t.Year, t.Month, t.Day, name, 2)); }
            foreach (var b in ban) { var t = DateTime.Parse(b, Inv); fd.Add(R(t.Year, t.Month, t.Day, name, 1)); }
        }
        Span("元旦", "2023-12-30", 3);
        Span("春节", "2024-02-10", 8, "2024-02-04", "2024-02-18");
        Span("清明节", "2024-04-04", 3, "2024-04-07");
        Span("劳动节", "2024-05-01", 5, "2024-04-28", "2024-05-11");
        Span("端午节", "2024-06-08", 3);
        Span("中秋节", "2024-09-15", 3, "2024-09-14");
        Span("国庆节", "2024-10-01", 7, "2024-09-29", "2024-10-12");
        Span("元旦", "2025-01-01", 1);
        Span("春节", "2025-01-28", 8, "2025-01-26", "2025-02-08");
        Span("清明节", "2025-04-04", 3);
        Span("劳动节", "2025-05-01", 5, "2025-04-27");
        Span("端午节", "2025-05-31", 3);
        Span("国庆节", "2025-10-01", 8, "2025-09-28", "2025-10-11");
        Table("LC_T_GuoJiaFaDingJiaRi", "JRN INTEGER, JRY INTEGER, JRR INTEGER, JRMC TEXT, BXZT INTEGER", fd);
    }

    static void Regions()
    {
        // bm 编码，mc 名称，jd 经度，wd 纬度，fbm 上级编码（0 为根）
        string data =
            "1,中国,116.40,39.90,0;" +
            "11,北京市,116.41,39.90,1;1101,北京市,116.41,39.90,11;110101,东城区,116.42,39.93,1101;110105,朝阳区,116.44,39.92,1101;110108,海淀区,116.30,39.96,1101;" +
            "31,上海市,121.47,31.23,1;3101,上海市,121.47,31.23,31;310101,黄浦区,121.49,31.23,3101;310115,浦东新区,121.54,31.22,3101;" +
            "44,广东省,113.27,23.13,1;4401,广州市,113.26,23.13,44;440104,越秀区,113.27,23.13,4401;440106,天河区,113.36,23.12,4401;" +
            "4403,深圳市,114.06,22.54,44;440304,福田区,114.05,22.54,4403;440305,南山区,113.93,22.53,4403;" +
            "33,浙江省,120.15,30.27,1;3301,杭州市,120.16,30.28,33;330102,上城区,120.17,30.25,3301;330106,西湖区,120.13,30.26,3301;" +
            "3302,宁波市,121.55,29.87,33;330203,海曙区,121.55,29.86,3302;330212,鄞州区,121.55,29.82,3302;" +
            "32,江苏省,118.76,32.06,1;3201,南京市,118.80,32.06,32;320102,玄武区,118.80,32.05,3201;320106,鼓楼区,118.77,32.07,3201;" +
            "3205,苏州市,120.59,31.30,32;320506,吴中区,120.63,31.26,3205;320508,姑苏区,120.62,31.31,3205;" +
            "51,四川省,104.07,30.67,1;5101,成都市,104.07,30.57,51;510104,锦江区,104.08,30.66,5101;510107,武侯区,104.04,30.64,5101;" +
            "5107,绵阳市,104.68,31.47,51;510703,涪城区,104.74,31.46,5107;510704,游仙区,104.77,31.48,5107";
        // Fields are split on ';' and ',' only, so names and coordinates must not contain either.
        // Codes and coordinates stay text, and only the parent code is parsed to an integer.
        Table("LC_T_DiQuZuoBiao", "bm TEXT, mc TEXT, jd TEXT, wd TEXT, fbm INTEGER",
            data.Split(';').Select(l => l.Split(',')).Select(p => R(p[0], p[1], p[2], p[3], int.Parse(p[4]))));
    }

    #endregion

    #region 起名字典

    /// <summary>
    /// Maps each toned vowel to its plain letter and ü with its tones to v, leaving other
    /// characters alone: lǐ gives li and yuè gives yue. The two strings must stay the same length
    /// (25) and aligned.
    /// </summary>
    static string NoTone(string py)
    {
        string a = "āáǎàēéěèīíǐìōóǒòūúǔùǖǘǚǜü", b = "aaaaeeeeiiiioooouuuuvvvvv";
        return new string(py.Select(c => a.IndexOf(c) >= 0 ? b[a.IndexOf(c)] : c).ToArray());
    }

    static void Naming()
    {
        // 姓氏：字,笔画,五行,声调,带调拼音,声母,韵母,说明
        string xs = "王,4,土,2,wáng,w,ang,常见姓氏，源出姬姓等多支;李,7,木,3,lǐ,l,i,常见姓氏，源出嬴姓;张,7,火,1,zhāng,zh,ang,常见姓氏，源出姬姓;" +
                    "刘,6,火,2,liú,l,iu,常见姓氏，源出祁姓;陈,7,火,2,chén,ch,en,常见姓氏，源出妫姓;杨,7,木,2,yáng,y,ang,常见姓氏，源出姬姓;" +
                    "赵,9,火,4,zhào,zh,ao,常见姓氏，源出嬴姓;黄,11,土,2,huáng,h,uang,常见姓氏，源出嬴姓;周,8,金,1,zhōu,zh,ou,常见姓氏，源出姬姓;吴,7,木,2,wú,w,u,常见姓氏，源出姬姓";
        // Incremented inside the row lambda, so the IDs run 1 to 10 in the order of the xs string.
        int id = 0;
        Table("LC_T_QM_XingShi", "ID INTEGER, BH INTEGER, XS TEXT, WX TEXT, YD INTEGER, PYDYD TEXT, PYBDYD TEXT, SM TEXT, YM TEXT, JS TEXT",
            xs.Split(';').Select(l => l.Split(',')).Select(p => R(++id, int.Parse(p[1]), p[0], p[2], int.Parse(p[3]), p[4], NoTone(p[4]), p[5], p[6], p[7])));

        // 名字用字：字,笔画,五行,声调,性别(1男2女0通用),带调拼音,声母,韵母,字义
        string zi =
            "浩,10,水,4,1,hào,h,ao,水势盛大，引申为广大;宇,6,土,3,1,yǔ,y,v,屋檐，引申为天地四方;轩,7,土,1,1,xuān,x,uan,高大的车，引申为气度不凡;" +
            "博,12,水,2,1,bó,b,o,广大、通晓;睿,14,金,4,1,ruì,r,ui,明智、通达;哲,10,火,2,1,zhé,zh,e,有智慧的人;俊,9,火,4,1,jùn,j,un,才智出众;" +
            "成,6,金,2,1,chéng,ch,eng,做成、成就;杰,8,木,2,1,jié,j,ie,才能出众的人;涛,10,水,1,1,tāo,t,ao,大的波浪;峰,10,土,1,1,fēng,f,eng,高而尖的山头;" +
            "凯,8,木,3,1,kǎi,k,ai,胜利归来;朗,10,火,3,1,lǎng,l,ang,明亮、开朗;明,8,火,2,1,míng,m,ing,光亮、明白;晨,11,金,2,1,chén,ch,en,清早、早上;" +
            "泽,8,水,2,1,zé,z,e,水聚之处，引申为恩惠;远,7,土,3,1,yuǎn,y,uan,距离长，引申为志向高远;诚,8,金,2,1,chéng,ch,eng,真心、诚实;" +
            "婷,12,火,2,2,tíng,t,ing,美好的样子;雅,12,木,3,2,yǎ,y,a,规范、高尚;静,14,金,4,2,jìng,j,ing,安定、不动;欣,8,木,1,2,xīn,x,in,喜悦;" +
            "悦,10,金,4,2,yuè,y,ve,高兴、愉快;琳,12,木,2,2,lín,l,in,美玉;涵,11,水,2,2,hán,h,an,包容、涵养;诗,8,金,1,2,shī,sh,i,诗歌;梦,11,木,4,2,mèng,m,eng,梦想;" +
            "慧,15,水,4,2,huì,h,ui,聪明、有才智;芸,7,木,2,2,yún,y,un,一种香草;秋,9,金,1,2,qiū,q,iu,秋季，收获的季节;珊,9,金,1,2,shān,sh,an,珊瑚;" +
            "瑶,14,火,2,2,yáo,y,ao,美玉;蕊,15,木,3,2,ruǐ,r,ui,花蕊;菲,11,木,1,2,fēi,f,ei,花草茂盛芳香;柔,9,木,2,2,róu,r,ou,柔和;彤,7,火,2,2,tóng,t,ong,红色;" +
            "嘉,14,木,1,0,jiā,j,ia,美好、赞许;然,12,金,2,0,rán,r,an,如此、对;文,4,水,2,0,wén,w,en,文字、文采;清,11,水,1,0,qīng,q,ing,清澈、纯净;" +
            "思,9,金,1,0,sī,s,i,思考、想念;宁,5,火,2,0,níng,n,ing,安宁;若,8,木,4,0,ruò,r,uo,顺从、如同;可,5,木,3,0,kě,k,e,可以、值得;" +
            "佳,8,木,1,0,jiā,j,ia,美好的;子,3,水,3,0,zǐ,z,i,对人的美称;乐,5,火,4,0,lè,l,e,快乐;安,6,土,1,0,ān,,an,平安、安定";
        // Besides the nine parsed fields, each row gets a built JD sentence, fixed MR, WZ, ZY and
        // BZH values, and three closing columns that cycle on the row index: i % 3 + 1, i % 4 + 1
        // and i % 2 + 1, so row i = 5 gets "3", "2", "2".
        Table("LC_T_QM_ZiDian", "HZ TEXT, BH INTEGER, WX TEXT, SD INTEGER, XB INTEGER, PYDYD TEXT, PYBDYD TEXT, SM TEXT, YM TEXT, JS TEXT, JD TEXT, MR TEXT, WZ INTEGER, ZY INTEGER, BZH TEXT, BZHQ TEXT, BZHH TEXT, FG TEXT, QW TEXT, WEN TEXT",
            zi.Split(';').Select(l => l.Split(',')).Select((p, i) => R(p[0], int.Parse(p[1]), p[2], int.Parse(p[3]), int.Parse(p[4]), p[5], NoTone(p[5]), p[6], p[7],
                p[8], "取“" + p[0] + "”字" + p[8] + "之义", "无", 0, 0, "", "", "", (i % 3 + 1).ToString(), (i % 4 + 1).ToString(), (i % 2 + 1).ToString())));

        // 声母、韵母分组：与姓氏同组的声母/韵母不入名
        Table("LC_T_QM_ShengMu", "SM TEXT", "b,p,m,f;d,t,n,l;g,k,h;j,q,x;zh,ch,sh,r;z,c,s;y,w".Split(';').Select(s => R(s)));
        Table("LC_T_QM_YunMu", "YM TEXT", "a,ia,ua;o,uo;e,ie,ve;i,er;u;v;ai,uai;ei,ui;ao,iao;ou,iu;an,ian,uan,van;en,in,un,vn;ang,iang,uang;eng,ing,ong,iong"
            .Split(';').Select(s => R(s)));
        // 声调不推荐：DSZ 名字字数，XSSD 姓氏声调，MSD1/MSD2 名字声调（三字同调）
        var sd = new List<object[]>();
        // Eight rows in all: for each tone t, a two-character name in tone t after a tone-t
        // surname, and a one-character name in tone t, where MSD2 is 0.
        for (int t = 1; t <= 4; t++) { sd.Add(R(2, t, t, t)); sd.Add(R(1, t, t, 0)); }
        Table("LC_T_QM_ShengDiao", "DSZ INTEGER, XSSD INTEGER, MSD1 INTEGER, MSD2 INTEGER", sd);
        // 不良谐音（有调、无调）
        Table("LC_T_QM_YouDiaoXieYin", "HZ TEXT, PY TEXT", new[] { R("死期", "sǐqī"), R("无耻", "wúchǐ"), R("费事", "fèishì"), R("吴理", "wúlǐ"), R("杜子腾", "dùzǐténg"), R("范剑", "fànjiàn") });
        Table("LC_T_QM_WuDiaoXieYin", "HZ TEXT, PY TEXT", new[] { R("死机", "siji"), R("失败", "shibai"), R("史珍香", "shizhenxiang"), R("吴德", "wude") });
        Table("LC_T_QM_BeiXuanDan", "ID INTEGER PRIMARY KEY AUTOINCREMENT, XS TEXT, HZ TEXT, SR TEXT, BH INTEGER, XB INTEGER, PYDYD TEXT, YYJS TEXT, BHJS TEXT, JS TEXT, JD TEXT, MR TEXT", new object[0][]);
    }

    #endregion

    #region 黄历

    // 十二神（黄黑道），黄道与起青龙见 WanNianLi.HuangDao、HhdIndex
    static readonly string[] HhdShen = { "青龙", "明堂", "天刑", "朱雀", "金匮", "天德", "白虎", "玉堂", "天牢", "玄武", "司命", "勾陈" };

    static readonly string[] JianChu = { "建", "除", "满", "平", "定", "执", "破", "危", "成", "收", "开", "闭" };
    static readonly string[] JianChuJiXiong = { "凶", "吉", "凶", "凶", "吉", "吉", "凶", "吉", "吉", "凶", "吉", "凶" };

    static void Almanac()
    {
        var hhd = new List<object[]>();
        var ses = new List<object[]>();
        for (int m = 0; m < 12; m++)
            for (int d = 0; d < 12; d++)
            {
                // j is how far the day branch lies past the month branch, mod 12; month 寅 (2) with
                // day 卯 (3) gives 1, i.e. 除. Looping over every pair gives 144 rows to each table.
                int h = HhdIndex(m, d), j = GongNongLiZhuanHuan.Mod(d - m, 12);
                hhd.Add(R(DZ[m].ToString(), DZ[d].ToString(), HhdShen[h],
                    HhdShen[h] + (HuangDao(h) ? "为黄道吉神，值日诸事多宜。" : "为黑道凶神，值日行事宜谨慎。")));
                // Only the first comma-separated item of JianChuYi[j] and JianChuJi[j] goes into
                // the short sentence.
                ses.Add(R(DZ[m].ToString(), DZ[d].ToString(), JianChu[j], JianChu[j] + "日" + JianChuJiXiong[j],
                    "宜" + JianChuYi[j].Split(',')[0] + "，忌" + JianChuJi[j].Split(',')[0] + "。",
                    JianChu[j] + "为建除十二神第" + (j + 1) + "位，日支距月支" + j + "位时值日。"));
            }
        Table("LC_T_HL_HuangHeiDao", "YDZ TEXT, RDZ TEXT, XS TEXT, JS TEXT", hhd);
        Table("LC_T_HL_ShiErShen", "YDZ TEXT, RDZ TEXT, ZW TEXT, NR TEXT, JS TEXT, XQ TEXT", ses);

        // 二十八宿：以 2020-04-16（星期四）值斗宿推得；日支与星期合起来（84 日一周）即可定宿
        string xiu = "角木蛟亢金龙氐土貉房日兔心月狐尾火虎箕水豹斗木獬牛金牛女土蝠虚日鼠危月燕室火猪壁水獝奎木狼娄金狗胃土雉昴日鸡毕月乌觜火猴参水猿井木犴鬼金羊柳土獐星日马张月鹿翼火蛇轸水蚓";
        string[] si = { "东方青龙", "北方玄武", "西方白虎", "南方朱雀" };
        var xx = new List<object[]>();
        DateTime anchor = new DateTime(2020, 4, 16);
        // 84 is the least common multiple of 12 branches and 7 weekdays, and 28 divides it, so
        // each branch–weekday pair in this window fixes exactly one 宿.
        for (int i = 0; i < 84; i++)
        {
            DateTime t = anchor.AddDays(i);
            // Names are three characters each, so index k sits at k * 3. The anchor day (i = 0)
            // gets k = 7 and the eighth name in the string.
            int k = (7 + i) % 28;
            string name = xiu.Substring(k * 3, 3);
            // k / 7 selects the quadrant, k % 7 the ordinal within it, and name[1] the 曜
            // character. The day branch is the second character of the day's 干支.
            xx.Add(R(GongNongLiZhuanHuan.GanZhi(GongNongLiZhuanHuan.DayIndex(t)).Substring(1), ((int)t.DayOfWeek).ToString(), name,
                name[0] + "宿，" + si[k / 7] + "七宿之第" + "一二三四五六七"[k % 7] + "宿，值" + name[1] + "曜。"));
        }
        Table("LC_T_HL_ErBaXingXiu", "RDZ TEXT, XQ TEXT, XX TEXT, JS TEXT", xx);

        // 日冲：冲对宫之肖；煞：申子辰煞南，寅午戌煞北，亥卯未煞西，巳酉丑煞东
        string[] sha = { "南", "东", "北", "西" };
        // (d + 6) % 12 is the opposite branch, and sha[d % 4] gives one direction per triad: 子
        // (0), 辰 (4) and 申 (8) all get 南, and 寅, 午, 戌 all get 北.
        Table("LC_T_HL_RiChong", "RDZ TEXT, RC TEXT, CX TEXT, JS TEXT", Enumerable.Range(0, 12).Select(d =>
            R(DZ[d].ToString(), "冲" + SX[(d + 6) % 12], "煞" + sha[d % 4], DZ[d] + "日与" + DZ[(d + 6) % 12] + "相冲，属" + SX[(d + 6) % 12] + "者当日宜避让；煞在" + sha[d % 4] + "方，忌向该方动作。")));

        // 胎神：日干（甲己门、乙庚碓磨、丙辛厨灶、丁壬仓库、戊癸房床）加日支（子午碓、丑未厕、寅申炉、卯酉门、辰戌栖、巳亥床），重者合称（占大门、占房床、占碓磨）
        string[] tg = { "门", "碓磨", "厨灶", "仓库", "房床" }, tz = { "碓", "厕", "炉", "门", "栖", "床" };
        Table("LC_T_HL_TaiShen", "RGZ TEXT, TS TEXT, JS TEXT", Enumerable.Range(0, 60).Select(i =>
        {
            // Part a comes from the day stem (i % 10, folded so that 甲 and 己 share an entry) and
            // part b from the day branch (i % 12, folded so that 子 and 午 share one).
            string a = tg[i % 10 % 5], b = tz[i % 12 % 6];
            // When the stem part already contains the branch part, only one is kept: 门 with 门
            // gives 占大门, and 碓磨 with 碓 gives 占碓磨. Otherwise the two are joined, with 占 added
            // before a one-character stem part, so 甲子 gives 占门碓.
            string p = a.Contains(b) ? "占" + (a == b ? "大" : "") + a : (a.Length == 1 ? "占" : "") + a + b;
            return R(GZ(i), p, "胎神当日在" + p + "一带，孕妇家中此处忌搬动、敲打、修补。");
        }));

        // 彭祖百忌（传统俗语）
        string[] bj = { "甲不开仓财物耗散", "乙不栽植千株不长", "丙不修灶必见灾殃", "丁不剃头头必生疮", "戊不受田田主不祥", "己不破券二比并亡", "庚不经络织机虚张", "辛不合酱主人不尝", "壬不汲水更难提防", "癸不词讼理弱敌强",
                        "子不问卜自惹祸殃", "丑不冠带主不还乡", "寅不祭祀神鬼不尝", "卯不穿井水泉不香", "辰不哭泣必主重丧", "巳不远行财物伏藏", "午不苫盖屋主更张", "未不服药毒气入肠", "申不安床鬼祟入房", "酉不会客醉坐颠狂", "戌不吃犬作怪上床", "亥不嫁娶不利新郎" };
        // Rows are keyed by each saying's first character, stem or branch, and the explanation
        // takes its two middle characters: 甲不开仓… gives 开仓.
        Table("LC_T_HL_PengZuBaiJi", "RGZ TEXT, BJ TEXT, JS TEXT", bj.Select(s => R(s.Substring(0, 1), s, s[0] + "日忌" + s.Substring(2, 2) + "之事。")));

        // 吉神方位，角度 0=北，45=东北 … 315=西北
        int[] xi = { 45, 315, 225, 180, 135, 45, 315, 225, 180, 135 };
        int[] cai = { 45, 45, 225, 225, 0, 0, 90, 90, 180, 180 };
        int[] fu = { 135, 135, 90, 90, 0, 180, 225, 225, 315, 270 };
        int[] yang = { 225, 225, 270, 315, 45, 0, 45, 45, 90, 135 };
        int[] yin = { 45, 0, 315, 270, 225, 225, 225, 180, 135, 90 };
        // The column order is 喜, 财, 阳贵, 阴贵, 福, which differs from the order the arrays are
        // declared in; each angle is also turned into its FangXiang name through / 45.
        Table("LC_T_HL_JiShenFangWei", "RTG TEXT, XSFW TEXT, XSJD INTEGER, CSFW TEXT, CSJD INTEGER, GSFW TEXT, GSJD INTEGER, GSFW2 TEXT, GSJD2 INTEGER, FSFW TEXT, FSJD INTEGER",
            Enumerable.Range(0, 10).Select(i => R(TG[i].ToString(), FangXiang[xi[i] / 45], xi[i], FangXiang[cai[i] / 45], cai[i], FangXiang[yang[i] / 45], yang[i], FangXiang[yin[i] / 45], yin[i], FangXiang[fu[i] / 45], fu[i])));

        // 时辰吉凶：以日支起青龙
        var scjx = new List<object[]>();
        for (int g = 0; g < 60; g++)
            for (int s = 0; s < 12; s++)
            {
                // g % 12 is the branch of the 干支 at index g, so the five 干支 sharing a branch
                // repeat the same twelve verdicts; 60 × 12 gives 720 rows.
                int h = HhdIndex(g % 12, s);
                scjx.Add(R(GZ(g), DZ[s].ToString(), HhdShen[h], HuangDao(h) ? "吉" : "凶"));
            }
        Table("LC_T_HL_ShiChenJiXiong", "RGZ TEXT, SDZ TEXT, XS TEXT, JX TEXT", scjx);

        // 时辰内容（时段、生肖、经络，其余为简短民俗占语）
        string[] qg = { "胆", "肝", "肺", "大肠", "胃", "脾", "心", "小肠", "膀胱", "肾", "心包", "三焦" };
        string[] pool = { "有客来访", "得财", "有喜事", "平安无事", "防口舌", "有远信至", "宜谨慎", "有饮食之约", "有贵人助", "心神不定", "有小耗", "事多顺遂" };
        Table("LC_T_HL_ShiChenNeiRong", "SDZ TEXT, SJ TEXT, SX TEXT, JX TEXT, QG TEXT, YS TEXT, JS TEXT, YT TEXT, EM TEXT, ER TEXT, MR TEXT, RC TEXT, XJ TEXT, PT TEXT, YL TEXT, FM TEXT, HY TEXT, QF TEXT, QZ TEXT",
            Enumerable.Range(0, 12).Select(s =>
            {
                // Each 时辰 starts an hour before its even hour: s = 0 gives 23:00-00:59 and s = 1
                // gives 01:00-02:59. The direction index s * 2 / 3 gives 0 for 子 and 3 (东南) for 巳.
                var r = new List<object> { DZ[s].ToString(), string.Format("{0:00}:00-{1:00}:59", (s * 2 + 23) % 24, s * 2 % 24), SX[s].ToString(),
                    "吉神在" + FangXiang[s * 2 / 3 % 8], qg[s], JianChuYi[s].Split(',')[0], JianChuJi[s].Split(',')[0] };
                // Because 5 shares no factor with 12, (s + k * 5) % 12 visits every pool entry
                // exactly once per row, in an order that differs for each 时辰.
                for (int k = 0; k < 12; k++) r.Add(pool[(s + k * 5) % 12]);
                return r.ToArray();
            }));

        // 红沙日：孟月酉日，仲月巳日，季月丑日
        Table("LC_T_HL_HongShaRi", "YZ TEXT, RZ TEXT", Enumerable.Range(0, 12).Select(m => R(DZ[m].ToString(), "酉巳丑"[GongNongLiZhuanHuan.Mod(m - 2, 3)].ToString())));
        // 绝烟火日：正月起，丁卯、甲子、癸酉、庚午循环
        string[] jyh = { "丁卯", "甲子", "癸酉", "庚午" };
        // Index i counts months from 正月, whose branch is 寅 (i + 2), and the four 干支 repeat every
        // four months.
        Table("LC_T_HL_JueYanHuoRi", "YZ TEXT, RGZ TEXT", Enumerable.Range(0, 12).Select(i => R(DZ[(i + 2) % 12].ToString(), jyh[i % 4])));
        // 上朔日：按年干
        string[] ss = { "癸亥", "己巳", "乙亥", "辛巳", "丁亥", "癸巳", "己亥", "乙巳", "辛亥", "丁巳" };
        Table("LC_T_HL_ShangShuoRi", "NG TEXT, RGZ TEXT", Enumerable.Range(0, 10).Select(i => R(TG[i].ToString(), ss[i])));
        // 十恶大败日：禄入空亡之十日，各年通用
        string[] sedb = { "甲辰", "乙巳", "丙申", "丁亥", "戊戌", "己丑", "庚辰", "辛巳", "壬申", "癸亥" };
        // The same ten days are listed under each of the 60 year 干支, giving 600 rows.
        Table("LC_T_HL_ShiEDaBaiRi", "NGZ TEXT, RGZ TEXT", Enumerable.Range(0, 60).SelectMany(n => sedb.Select(d => R(GZ(n), d))));
        // 四废日：春庚申辛酉，夏壬子癸亥，秋甲寅乙卯，冬丙午丁巳
        string[] sf = { "庚申,辛酉", "壬子,癸亥", "甲寅,乙卯", "丙午,丁巳" };
        // i / 3 groups months into seasons from 正月: 寅卯辰 spring, 巳午未 summer, and so on, with two
        // days each, for 24 rows.
        Table("LC_T_HL_SiFeiRi", "YZ TEXT, RGZ TEXT", Enumerable.Range(0, 12).SelectMany(i => sf[i / 3].Split(',').Select(d => R(DZ[(i + 2) % 12].ToString(), d))));
        // 杨公十三忌：正月十三起，每月提前两日（七月另有廿九）
        var yg = new List<object[]>();
        for (int i = 0; i < 12; i++)
        {
            // The day moves back two per month from 13: i = 0 gives 十三, i = 1 gives 十一, and i = 6
            // (申 month) gives 初一. RiMing is indexed from 0, hence day − 1.
            int day = GongNongLiZhuanHuan.Mod(13 - 2 * i, 28);
            yg.Add(R(DZ[(i + 2) % 12].ToString(), GongNongLiZhuanHuan.RiMing[day - 1]));
        }
        // The 申 month thus has two rows, 初一 from the loop and this extra 廿九.
        yg.Add(R("申", "廿九"));
        Table("LC_T_HL_YangGongShiSanJi", "YZ TEXT, NLR TEXT", yg);
        // 岁破、月破：日支冲年支或月支
        Table("LC_T_HL_SuiPoYuePo", "DZ TEXT, RZ TEXT", Enumerable.Range(0, 12).Select(i => R(DZ[i].ToString(), DZ[(i + 6) % 12].ToString())));

        // 八字计算辅助表（程序中无人调用，建空表）
        Table("LC_T_BZ_JSXS_TianGan", "NTG TEXT, DZ TEXT, JSXS TEXT", new object[0][]);
        Table("LC_T_BZ_JSXS_DiZhi", "NDZ TEXT, DZ TEXT, JSXS TEXT", new object[0][]);
        Table("LC_T_BZ_JSXS_RiZhu", "NDZ TEXT, DZ TEXT, JSXS TEXT", new object[0][]);
        Table("LC_T_BZ_JSXS_YueZhu", "NDZ TEXT, DZ TEXT, JSXS TEXT", new object[0][]);
    }

    #endregion

    #region 宜忌

    static void YiJi()
    {
        // 宜忌按建除十二神定（WanNianLi.DayYiJi，服务器替身的日详情同用）
        var rows = new List<object[]>();
        for (int m = 0; m < 12; m++)
            for (int g = 0; g < 60; g++)
            {
                // DayYiJi takes only the month branch and the day branch, so the five 干支 that
                // share a branch get the same 宜 and 忌 text.
                var yj = DayYiJi(m, g % 12);
                rows.Add(R(DZ[m].ToString(), GZ(g), yj.ys, yj.js));
            }
        Table("LC_T_RL_YiJiNeiRong", "YDZ TEXT, RGZ TEXT, YS TEXT, JS TEXT", rows);

        // Entries are separated by '|' and name from text by ':'. A name may contain a comma
        // (竖柱,上梁), but neither part may contain '|' or ':'.
        string js =
            "嫁娶:男婚女嫁、迎亲成礼|结婚:举行婚礼|纳采:男方向女方送聘礼议婚|安床:安放床铺|求医疗病:看病求医、治疗疾病|裁衣:裁制新衣|扫舍:打扫房屋|整手足甲:修剪手脚指甲|" +
            "酝酿:酿酒、制酱等发酵之事|会亲友:拜访、宴请亲友|移徙:搬家迁居|入宅:迁入新居|出行:外出旅行|修置产室:修整房产或买房置业|经络:纺织、安装织机|安碓:安装碓、磨等器具|" +
            "进人口:收养子女或添雇佣人|入学:拜师入学|针刺:针灸|剃头:理发|伐木:砍伐树木|栽种:种植作物|牧养:放牧饲养牲畜|取鱼:捕鱼|纳畜:购入牲畜|畋猎:打猎|捕捉:捕捉害虫或猎物|" +
            "动土:建房挖地基等动土之事|破土:安葬时挖掘墓穴|开渠:开挖沟渠|穿井:打井|修造:修建房屋|鼓铸:熔炼铸造|筑堤:修筑堤坝|竖柱,上梁:建房时竖立柱子、安装大梁|竖柱:建房时竖立柱子|" +
            "上梁:安装房屋大梁|补垣:修补墙垣|平治道涂:修整道路|修饰垣墙:粉刷、装饰墙面|修仓库:修建或整理仓库|破屋坏垣:拆除房屋或墙垣|补垣塞穴:修补墙洞、堵塞蚁穴鼠洞|苫盖:修补屋顶|" +
            "开市:开业、开张|立券交易:订立契约、买卖交易|纳财:收账、进货、收取财物|出货财:出售货物、支出财物|上官赴任:就任新职|临政亲民:上任视事、接触民众|上表章:呈递文书|" +
            "上册受封:接受封号、任命|开仓库:开仓出货|祭祀:祭祖拜神|沐浴:洗浴斋戒|祈福:祈求福运|安葬:下葬|启攒:迁葬、捡骨|求嗣:祈求子嗣|袭爵受封:继承爵位或受封";
        Table("LC_T_RL_YiJiJieShi", "YJ TEXT, JS TEXT", js.Split('|').Select(s => s.Split(':')).Select(p => R(p[0], p[1])));
    }

    #endregion

    #region 称骨、数理

    /// <summary>
    /// q counts in 钱, tenths of a 两: 21 gives 二两一钱 and 50 gives 五两. It only works below 100, where
    /// q / 10 is a single digit.
    /// </summary>
    static string LiangQian(int q)
    {
        string n = "零一二三四五六七八九";
        return n[q / 10] + "两" + (q % 10 == 0 ? "" : n[q % 10] + "钱");
    }

    static void Reckoning()
    {
        // 称骨（传统袁天罡称骨表）
        double[] nian = { 1.2, 0.9, 0.6, 0.7, 1.2, 0.5, 0.9, 0.8, 0.7, 0.8, 1.5, 0.9, 1.6, 0.8, 0.8, 1.9, 1.2, 0.6, 0.8, 0.7, 0.5, 1.5, 0.6, 1.6, 1.5, 0.7, 0.9, 1.2, 1.0, 0.7,
                          1.5, 0.6, 0.5, 1.4, 1.4, 0.9, 0.7, 0.7, 0.9, 1.2, 0.8, 0.7, 1.3, 0.5, 1.4, 0.5, 0.9, 1.7, 0.5, 0.7, 1.2, 0.8, 0.8, 0.6, 1.9, 0.6, 0.8, 1.6, 1.0, 0.6 };
        double[] yue = { 0.6, 0.7, 1.8, 0.9, 0.5, 1.6, 0.9, 1.5, 1.8, 0.8, 0.9, 0.5 };
        double[] ri = { 0.5, 1.0, 0.8, 1.5, 1.6, 1.5, 0.8, 1.6, 0.8, 1.6, 0.9, 1.7, 0.8, 1.7, 1.0, 0.8, 0.9, 1.8, 0.5, 1.5, 1.0, 0.9, 0.8, 0.9, 1.5, 1.8, 0.7, 0.8, 1.6, 0.6 };
        double[] shi = { 1.6, 0.6, 0.7, 1.0, 0.9, 1.6, 1.0, 0.8, 0.8, 0.9, 0.6, 0.6 };
        Table("LC_T_JC_ChengGuNian", "NGZ TEXT, ZL REAL", Enumerable.Range(0, 60).Select(i => R(GZ(i), nian[i])));
        // yue[0] belongs to 正月, so month i is keyed by branch (i + 2) % 12 and the first row is 寅.
        Table("LC_T_JC_ChengGuYue", "YZ TEXT, ZL REAL", Enumerable.Range(0, 12).Select(i => R(DZ[(i + 2) % 12].ToString(), yue[i])));
        Table("LC_T_JC_ChengGuRi", "NLR TEXT, ZL REAL", Enumerable.Range(0, 30).Select(i => R(GongNongLiZhuanHuan.RiMing[i], ri[i])));
        Table("LC_T_JC_ChengGuShi", "SZ TEXT, ZL REAL", Enumerable.Range(0, 12).Select(i => R(DZ[i].ToString(), shi[i])));
        string[] ge = { "早年辛劳，凡事靠己，勤俭可守成。", "少年多波折，中年渐稳，晚景平顺。", "衣食无忧，靠勤勉积累，家业可成。", "才干可用，中年得力，渐入佳境。", "福禄俱佳，得人相助，事业有成。", "福厚禄丰，声名远播，一生顺遂。" };
        var dy = new List<object[]>();
        for (int q = 21; q <= 72; q++)
            for (int xb = 0; xb <= 2; xb++)
            {
                // Weights are grouped into tiers of nine 钱 from 21: 21–29 give tier 0 and 30–38
                // tier 1, and 66 and above are capped at tier 5. Tiers 0–1 read 偏轻, 2–3 中等 and 4–5
                // 偏重.
                int t = Math.Min(5, (q - 21) / 9);
                // ZL is q / 10.0, e.g. 2.1 for 21, which V writes with one decimal. There is one
                // row per weight for each XB 0, 1 and 2, making 52 × 3 = 156 rows.
                dy.Add(R(xb, q / 10.0, "骨重" + LiangQian(q), LiangQian(q) + "命：" + ge[t], "骨重" + LiangQian(q) + "，" + (t < 2 ? "属偏轻之命" : t < 4 ? "属中等之命" : "属偏重之命") + "。",
                    "称骨只是民俗说法，" + (xb == 2 ? "女命" : xb == 1 ? "男命" : "") + "一生成败仍在自身努力。"));
            }
        Table("LC_T_JC_ChengGuDuanYu", "XB INTEGER, ZL REAL, ZLJS TEXT, CGGW TEXT, CGGJS TEXT, MYJS TEXT", dy);

        // 八十一数理：吉凶分类，文字自撰
        var ji = new HashSet<int> { 1, 3, 5, 6, 7, 8, 11, 13, 15, 16, 17, 18, 21, 23, 24, 25, 29, 31, 32, 33, 35, 37, 39, 41, 45, 47, 48, 52, 57, 61, 63, 65, 67, 68, 81 };
        var banji = new HashSet<int> { 27, 38, 40, 51, 55, 58, 71, 73, 75 };
        string[] xg = { "性情稳健，做事踏实，重情守信。", "思维活跃，善于变通，行动力强。", "心思细密，待人温和，善于合作。" };
        Table("LC_T_JC_BaShiYiShuLi", "SZ INTEGER, SJ TEXT, JX TEXT, XG TEXT, JS TEXT", Enumerable.Range(1, 81).Select(n =>
        {
            // Any number in neither set is 凶; the character line is picked by n % 3, so 1, 4, 7 …
            // share one description.
            string jx = ji.Contains(n) ? "吉" : banji.Contains(n) ? "半吉" : "凶";
            string sj = jx == "吉" ? "数理顺畅，主平稳发展、渐有所成" : jx == "半吉" ? "数理吉凶参半，得失互见" : "数理欠佳，主多波折，宜守不宜进";
            return R(n, n + "数：" + sj, jx, xg[n % 3], "数字" + n + "属" + jx + "数。" + (jx == "凶" ? "遇事多加谨慎，稳中求进。" : "保持勤勉，可得顺利。"));
        }));
    }

    #endregion
}
