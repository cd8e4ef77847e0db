/*
 * Fills the static lookup tables of NativeData and computes a six-line hexagram reading.
 * liuyaopaipan calls liuyaopaipan2 three times: with 乾宫 to learn the hexagram's palace, again with
 * that palace, and for that palace's pure hexagram to find hidden lines. MakeQiuQian builds each
 * slip set by arithmetic on the slip number over fixed lists.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 六爻本卦排盘 liuyaopaipan，以及登录页的国家/地区区号表和灵签页的签表。
/// </summary>
public partial class NativeData
{
    static NativeData()
    {
        // The two arrays pair by index, so 美国 and 加拿大 both give +1. An entry added to one must go
        // at the same index in the other.
        QuHaoCountry = new string[] { "中国", "中国香港", "中国澳门", "中国台湾", "美国", "加拿大", "英国", "日本", "韩国", "新加坡", "马来西亚", "澳大利亚", "德国", "法国" };
        QuHaoCode = new string[] { "+86", "+852", "+853", "+886", "+1", "+1", "+44", "+81", "+82", "+65", "+60", "+61", "+49", "+33" };
        // Static field initializers such as QianShiList and JieYuList run before this constructor
        // body, so MakeQiuQian can read them here.
        QiuQianList = new List<QiuQian>
        {
            MakeQiuQian("caishen", "财神灵签", "求财问利，经营买卖", 100, "宫位", "释义", "解曰", "仙机", "典故"),
            MakeQiuQian("caiyun", "财运灵签", "问一时财运得失", 100, "签诗", "解签", "解运势"),
            MakeQiuQian("mazu", "妈祖灵签", "出行平安，诸事可问", 60, "解签"),
            MakeQiuQian("guandi", "关帝灵签", "功名事业，决疑断事", 100, "圣意", "解曰", "释义", "解签", "东坡解", "碧仙注"),
            MakeQiuQian("guanyin", "观音灵签", "家宅平安，求福求子", 100, "解签", "诗意", "解释", "解曰"),
            MakeQiuQian("yuelao", "月老灵签", "姻缘感情，问情问缘", 96, "解签", "断签"),
        };
    }

    /// <summary>
    /// 本卦排盘：bianma 为六位 0/1（初爻在前，1 为阳爻）。按 '#' 分为 11 段：
    /// [0] 六爻地支 [1] 宫位 [2] 卦名 [3] 世应 [4] 伏神 [5] 六亲纳甲 [6] 卦类 [7] 上下卦象 [8] 卦辞 [9] 推断 [10] 卦意。
    /// 宫位、卦名、世应、纳甲取自 liuyaopaipan2（以本卦自身的宫位定六亲）；伏神取本宫纯卦中本卦所缺六亲之爻。编码不合法返回 string.Empty。
    /// </summary>
    public static string liuyaopaipan(string bianma)
    {
        string first = liuyaopaipan2("乾宫", bianma);
        if (string.IsNullOrEmpty(first)) return string.Empty;
        string gong = first.Substring(0, 2);
        string[] ben = liuyaopaipan2(gong, bianma).Split('#');
        // ben[3] has six comma-separated entries, bottom line first. Each starts with a
        // two-character relative and has its branch at index 3.
        string[] lines = ben[3].Split(',');
        const string guaMa = "000001010011100101110111", guaMing = "坤艮坎巽震离兑乾", xiang = "地山水风雷火泽天", yi = "柔顺笃止险陷顺入震动附丽和悦刚健";
        // guaMing and guaMa share their order, with three bits per trigram. For example, 离 at
        // index 5 gives 101, which is doubled to 101101 for the pure hexagram.
        string chun = guaMa.Substring(guaMing.IndexOf(gong[0]) * 3, 3);
        chun += chun;
        string[] chunLines = liuyaopaipan2(gong, chun).Split('#')[3].Split(',');
        string[] dizhi = new string[6], fushen = new string[6];
        string liuqin = string.Empty;
        for (int i = 0; i < 6; i++) { dizhi[i] = lines[i].Substring(3, 1); liuqin += lines[i].Substring(0, 2); fushen[i] = "无"; }
        // A relative missing from the hexagram's own lines is taken from the same position of the
        // pure hexagram. Appending it to liuqin keeps any later line of that relative from being
        // added too.
        for (int i = 0; i < 6; i++)
        {
            string qin = chunLines[i].Substring(0, 2);
            if (!liuqin.Contains(qin)) { fushen[i] = chunLines[i]; liuqin += qin; }
        }
        // The 世 index counts from 0 at the first line, and index 5 means a pure hexagram. 游魂 and
        // 归魂 readings take precedence over it.
        int shi = Array.IndexOf(ben[2].Split(','), "世");
        string lei = first.Contains("游魂") ? "游魂卦" : first.Contains("归魂") ? "归魂卦" : shi == 5 ? "八纯卦" : "一二三四五"[shi] + "世卦";
        if (first.Contains("六冲")) lei += "（六冲）";
        if (first.Contains("六合")) lei += "（六合）";
        // 下卦取初、二、三爻，上卦取四、五、上爻，按三位一组在 guaMa 中查找
        int xia = 0, shang = 0;
        // bianma must be six characters. For example, 100111 gives xia 4 (震) from 100 and shang 7
        // (乾) from 111.
        for (int k = 0; k < 8; k++) { if (guaMa.Substring(k * 3, 3) == bianma.Substring(0, 3)) xia = k; if (guaMa.Substring(k * 3, 3) == bianma.Substring(3, 3)) shang = k; }
        string guaci = $"{ben[1]}：上{guaMing[shang]}{xiang[shang]}，下{guaMing[xia]}{xiang[xia]}，{gong}{lei}。";
        string tuiduan = $"世爻在第{shi + 1}爻，应爻在第{(shi + 3) % 6 + 1}爻。" + (first.Contains("六冲") ? "六冲主事散、变动快。" : first.Contains("六合") ? "六合主事聚、易成。" : "以世应生克、动爻变化断吉凶。");
        string guayi = $"上卦{guaMing[shang]}主{yi.Substring(shang * 2, 2)}，下卦{guaMing[xia]}主{yi.Substring(xia * 2, 2)}。";
        return string.Join("#", new string[] { string.Join(",", dizhi), ben[0], ben[1], ben[2], string.Join(",", fushen), ben[3], gong + lei,
            $"上卦{guaMing[shang]}为{xiang[shang]},下卦{guaMing[xia]}为{xiang[xia]}", guaci, tuiduan, guayi });
    }

    static readonly string[] QianShiList =
    {
        "春风送暖入柴门，枝上新芽日日新。莫道前程无消息，耐心守得见花春。",
        "云开月出照江心，一叶轻舟任浅深。行到水穷看云起，何须急急问归音。",
        "山高路远莫心焦，步步登临自不遥。待到峰头回首望，来时辛苦化云霄。",
        "细雨无声润物华，田中禾稻渐抽芽。勤耕不问收成早，秋来自有满仓家。",
        "孤灯夜读守寒窗，笔下文章墨意长。莫叹知音难遇见，一朝风起到庙堂。",
        "浮云遮日暂无光，且把心情放宽长。风过云收天自朗，依然万里好风光。",
        "行舟逆水费周章，退一步时海阔长。与人和气财自至，何须争短与争长。",
        "庭前双鹊闹枝头，喜事临门不用求。但守本心行正道，福来如水自长流。",
        "秋深叶落不须悲，根在土中待春回。守静养心休妄动，来年花发满园枝。",
        "千里寻亲路正长，途中风雨莫惊慌。贵人自在前方等，相逢一笑话家常。",
    };
    static readonly string[] JiXiangList = { "上上", "上吉", "中吉", "中平", "下下" };
    static readonly string[][] JieYuList =
    {
        new[] { "诸事顺遂，所求皆可得。", "时运正旺，宜积极进取。", "贵人相助，喜事临门。" },
        new[] { "事多顺利，稍加努力即成。", "运势向好，守正可得。", "求财有望，婚姻可成。" },
        new[] { "先难后易，耐心可成。", "小有阻滞，终归顺利。", "宜稳步行事，不可冒进。" },
        new[] { "平平之象，守成为上。", "得失参半，谨慎为宜。", "宜静待时机，勿轻举妄动。" },
        new[] { "时运未至，宜守不宜进。", "多有阻碍，凡事三思。", "暂避锋芒，静候转机。" },
    };

    /// <summary>生成一套签：count 支，每支的解签按 parts 顺序以 '#' 分段</summary>
    static QiuQian MakeQiuQian(string icon, string title, string desc, int count, params string[] parts)
    {
        const string num = "零一二三四五六七八九";
        List<JieQian> list = new List<JieQian>();
        for (int n = 1; n <= count; n++)
        {
            // Writes the Chinese ordinal for the slip. For example, 7 gives 第七签, 10 gives 第十签 and
            // 23 gives 第二十三签, and any n of 100 or more gives 第一百签.
            string xu = "第" + (n >= 100 ? "一百" : (n >= 20 ? num[n / 10].ToString() : "") + (n >= 10 ? "十" : "") + (n % 10 > 0 ? num[n % 10].ToString() : "")) + "签";
            // The rank depends only on the number and the part count. For example, n 3 with one
            // part gives (21+1)%5 = 2, which is 中吉.
            int jx = (n * 7 + parts.Length) % 5;
            string[] jie = new string[parts.Length];
            // A 宫位 part names one of twelve palaces by n mod 12 instead of its label. The phrase
            // rotates through the rank's three lines by n+k.
            for (int k = 0; k < parts.Length; k++)
                jie[k] = (parts[k] == "宫位" ? "十二宫之" + "子丑寅卯辰巳午未申酉戌亥"[n % 12] + "宫，" : parts[k] + "：") + JieYuList[jx][(n + k) % 3];
            list.Add(new JieQian(title.Substring(0, 2) + xu, xu, JiXiangList[jx], QianShiList[(n * 3 + parts.Length) % QianShiList.Length], string.Join("#", jie)));
        }
        return new QiuQian(icon, title, desc, list);
    }
}
