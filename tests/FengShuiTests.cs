using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FengShuiTests
{
    /// <summary>
    /// Logged in on the 首页 tab, compass at north.
    /// </summary>
    static TestApp Open(string entry)
    {
        var app = new TestApp().LoggedIn().Start();
        app.Do("compass 0");
        return app.OpenFromHomeTab("MinSuCeSuan/Content/" + entry);
    }

    [Fact]
    public void CompassShowsTodaysGodsTurnsWithTheHeadingAndTabsSwitchGod()
    {
        using var app = Open("caixiluopan");
        Assert.Equal("CaiXiLuoPan", app.Screen);
        Assert.Equal("正北 0°", app.TextOf("CaiXiLuoPan/Direction"));
        Assert.Equal("坐午向子", app.TextOf("CaiXiLuoPan/Direction2"));
        int day = (int)(DateTime.Today - new DateTime(2000, 1, 1)).TotalDays + 54;
        int stem = day % 10;
        Assert.Equal("甲乙丙丁戊己庚辛壬癸"[stem] + "" + "子丑寅卯辰巳午未申酉戌亥"[day % 12] + "日", app.TextOf("CaiXiLuoPan/Date"));
        // 财神: 甲乙 东北, 丙丁 西南, 戊己 正北, 庚辛 正东, 壬癸 正南
        var cai = new[] { new Vector3(212, 223, 0), new Vector3(-213, -218, 0), new Vector3(0, 303, 0), new Vector3(303, 0, 0), new Vector3(0, -303, 0) }[stem / 2];
        Assert.Equal(cai, Player.Resolve("Bottom/CaiXiLuoPan/LuoPan/shen(Clone)[0]").localPosition);
        Assert.Equal("Bottom/CaiXiLuoPan/LuoPan/shen(Clone)[0]", Assert.Single(app.Show().Split('\n'), l => l.Contains("/shen")));

        app.Do("compass 120");
        Assert.Equal("东南 120°", app.TextOf("CaiXiLuoPan/Direction"));
        Assert.Equal("坐戌向辰", app.TextOf("CaiXiLuoPan/Direction2"));
        Assert.Equal(120f, Player.Resolve("Bottom/CaiXiLuoPan/LuoPan").localEulerAngles.z);

        app.Tap("Bottom/CaiXiLuoPan/JiShen/2");
        Assert.StartsWith("喜神", app.TextOf("CaiXiLuoPan/explan"));
        Assert.Equal("Bottom/CaiXiLuoPan/LuoPan/shen(Clone)[2]", Assert.Single(app.Show().Split('\n'), l => l.Contains("/shen")));
    }

    [Fact]
    public void BaZhaiFacingGivesEightPalacesAndPalaceRoomsGiveAdvice()
    {
        using var app = Open("bazhaifengshui");
        Assert.Equal("八宅风水罗盘定向", app.TextOf("FengShuiDingXiang/TitleBar/title"));
        Assert.Equal("坐午向子", app.TextOf("FengShuiDingXiang/Direction2"));
        app.Do("compass 95");
        Assert.Equal("坐酉向卯", app.TextOf("FengShuiDingXiang/Direction2"));
        app.Tap("Bottom/FengShuiDingXiang/DingXiang");
        Assert.Equal("FengShuiPaiPan", app.Screen);
        Assert.Equal("房屋的坐向是:坐正西朝正东,以下是此坐向的具体排盘", app.TextOf("Info/shuoming"));
        Assert.Equal("文昌", app.TextOf("PaiPan/bazhaipan(Clone)[0]/Text"));
        Assert.Equal("破财", app.TextOf("PaiPan/bazhaipan(Clone)[5]/Text"));
        string shown = app.Show();
        Assert.Contains("PaiPan/morenpan(Clone)", shown);
        // 文昌 is marked 吉, 破财 凶; the 玄空 labels stay hidden
        Assert.Contains("bazhaipan(Clone)[0]/picJ", shown);
        Assert.DoesNotContain("bazhaipan(Clone)[0]/picX", shown);
        Assert.Contains("bazhaipan(Clone)[5]/picX", shown);
        Assert.DoesNotContain("Info/dayun", shown);
        Assert.DoesNotContain("ChangeInfo", shown);

        app.Tap("Bottom/FengShuiPaiPan/PaiPan/bazhaipan(Clone)[5]");
        Assert.Equal("FengShuiBuJu", app.Screen);
        Assert.Equal("绝命", app.TextOf("FengShuiBuJu/TitleBar/title"));
        Assert.Equal("灭寿、损丁、破财", app.TextOf("Info/detail"));
        // the 凶 positions score as the 吉 ones mirrored: 绝命 -100%, 五鬼 -75%, 六煞 -50%, 祸害 -25%
        app.Tap("Bottom/FengShuiBuJu/TitleBar/title");
        app.Tap("Bottom/FengShuiBuJu/SettingDialog/function/hunbian");
        Assert.StartsWith(" : -50%", app.TextOf("Info/jixiong"));
        app.Tap("Bottom/FengShuiBuJu/TitleBar/title");
        app.Tap("Bottom/FengShuiBuJu/SettingDialog/function/wenchang");
        Assert.Equal("生气", app.TextOf("FengShuiBuJu/TitleBar/title"));
        Assert.Equal(" : 100%（大门）", app.TextOf("Info/jixiong"));

        app.Tap("Bottom/FengShuiBuJu/BuJu/0");
        Assert.Equal("BuJuDetail", app.Screen);
        Assert.Equal("大门在生气位上", app.TextOf("icon1/Text1"));
        Assert.Equal("大门风水定位", app.TextOf("icon2/Text2"));
        Assert.StartsWith("不管有没有玄关的设置", app.TextOf("Content/DingWei"));
    }

    [Fact]
    public void XuanKongChartsTheFacingAndChangeInfoRedrawsIt()
    {
        using var app = Open("xuankongfengshui");
        app.Do("compass 178");
        app.Tap("Bottom/FengShuiDingXiang/DingXiang");
        Assert.Equal("FengShuiPaiPan", app.Screen);
        const string cell = "PaiPan/xuankongpan(Clone)";
        // the period holding the year (20 years each from 坎一运 in 1864, the nine repeating)
        int year = DateTime.Now.Year, annual = ((3 - (year - 2024)) % 9 + 9) % 9, period = (year - 1864) / 20 % 9;
        Assert.Equal("流年：" + year, app.TextOf("Info/liunian"));
        Assert.Equal($"大运：{"坎坤震巽中乾兑艮离"[period]}{"一二三四五六七八九"[period]}运（{1864 + 20 * period}-{1883 + 20 * period}年）", app.TextOf("Info/dayun"));
        // 子山午向: the period's stars of 坎 (period + 5) and 离 (period + 4) and the year's star in the centre
        Assert.Equal($"{(period + 5) % 9 + 1} {(period + 4) % 9 + 1} {(annual == 0 ? 9 : annual)}", app.TextOf(cell + "[4]/num1") + " " + app.TextOf(cell + "[4]/num2") + " " + app.TextOf(cell + "[4]/num3"));
        Assert.Equal("向午", app.TextOf(cell + "[1]/zuoxiang"));
        Assert.Equal("坐子", app.TextOf(cell + "[7]/zuoxiang"));
        Assert.DoesNotContain("Info/shuoming", app.Show());

        app.Tap("Bottom/FengShuiPaiPan/ChangeInfo");
        app.Tap("Bottom/FengShuiPaiPan/ChooseYunXiangNian(Clone)/Operation/GainData");
        Assert.Equal("坐丁向癸", app.TextOf("Info/zuoxiang"));
        Assert.Equal("流年：2005", app.TextOf("Info/liunian"));
        // 八运丁山癸向 in 2005 (year star 4): 3 4 in the centre, 坐 in the south, 向 in the north
        Assert.Equal("3 4 4", app.TextOf(cell + "[4]/num1") + " " + app.TextOf(cell + "[4]/num2") + " " + app.TextOf(cell + "[4]/num3"));
        // 3 (震, its 人元 乙 yin) flies backwards, 4 (巽, its 人元 巳 yang) forwards: 8 8 in the south
        Assert.Equal("8 8 坐丁", app.TextOf(cell + "[1]/num1") + " " + app.TextOf(cell + "[1]/num2") + " " + app.TextOf(cell + "[1]/zuoxiang"));
        Assert.Equal("向癸", app.TextOf(cell + "[7]/zuoxiang"));

        app.Tap("Bottom/FengShuiPaiPan/ChangeInfo");
        const string W = "Bottom/FengShuiPaiPan/ChooseYunXiangNian(Clone)/";
        app.Scroll(W + "TimeData/ScrollViewYun", 3);
        app.Scroll(W + "TimeData/ScrollViewXiang", 6);
        app.Tap(W + "Operation/GainData");
        Assert.Equal("大运：坤二运（1884-1903年）", app.TextOf("Info/dayun"));
        Assert.Equal("坐辛向乙", app.TextOf("Info/zuoxiang"));
        // 二运辛山乙向: the facing star 9 (震's) flies 逆, as for 酉山卯向: 巽1 离5 坤3 震2 中9 兑7 艮6 坎4 乾8
        Assert.Equal("153297648", string.Concat(Enumerable.Range(0, 9).Select(i => app.TextOf(cell + "[" + i + "]/num2"))));
    }
}
