/*
 * Renders a nine-palace chart screen from a QMDJWebResult. XuanRanDunJiaData writes the header and
 * step texts, then lays out the plate with ZhuanPanPaiFa or FeiPanPaiFa depending on PaiPan. Both
 * layout methods follow the same steps. They build the earth-plate stems from the ju number
 * through GetQiGuoJuShu and GetSanQiLiuYiYang/Yin, find the 值符 star and 值使 door from the hour's
 * xun, and write stars, carried stems, gods and doors into the Pan_ children. The four time
 * buttons shift RiQi inside WEB_QING_QIU_RESULT and post a new request; HandleQiMenDunJia then
 * swaps in the reply and redraws. FirstLoadData must run before those buttons, because they read
 * WEB_QING_QIU_RESULT.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Image = UnityEngine.UI.Image;
using LitJson;
using BDFramework.UI;
using Encoding = System.Text.Encoding;
using File = System.IO.File;
using Object = System.Object;

/// <summary>
/// Window registered under id 56 and the prefab path given here; every field and handler below
/// works on this window's own children.
/// </summary>
[UI(56, "Windows/QiMenDunJiaPaiPang")]
public class Window_QiMenDunJiaPaiPang : AWindow
{
    //组件
    QMDJWebResult WEB_QING_QIU_RESULT{get;set;}

    #region UI

    /// <summary>
    /// Init colours these two bars with the saved SkinColor. Each UI field is used directly in
    /// Init, so each TransformPath must match a child of the prefab.
    /// </summary>
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    /// <summary>
    /// RiJia/RiJian move the stored date by one day and ShiJia/ShiJian by two hours; each then
    /// requests a fresh chart.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/ChangeTime/RiJia")]
    public UIMessageButton btn_RiJia;
    [TransformPath("ScrollView/Viewport/Content/ChangeTime/RiJian")]
    public UIMessageButton btn_RiJian;
    [TransformPath("ScrollView/Viewport/Content/ChangeTime/ShiJia")]
    public UIMessageButton btn_ShiJia;
    [TransformPath("ScrollView/Viewport/Content/ChangeTime/ShiJian")]
    public UIMessageButton btn_ShiJian;
    /// <summary>
    /// The BuZhou fold button shows or hides the step-by-step panel filled by the layout methods.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/BuZhou/title/zhedie")]
    public UIMessageButton btn_PaiPanBuZhou;
    [TransformPath("ScrollView/Viewport/Content/ChangYong/title/zhedie")]
    public UIMessageButton btn_ChangYongZhiShi;
    #endregion

    #region 公共资源

    //六甲旬首排布
    readonly List<QMDJLiuJiaInfoShuJu> LIU_JIA_XUN_SHOU_ARR = new List<QMDJLiuJiaInfoShuJu>()
    {
        new QMDJLiuJiaInfoShuJu {JS="甲子",JSCG="戊",SGGZ=new []{"甲子","乙丑","丙寅","丁卯","戊辰","己巳","庚午","辛未","壬申","癸酉"}},
        new QMDJLiuJiaInfoShuJu {JS="甲戌",JSCG="己",SGGZ=new []{"甲戌","乙亥","丙子","丁丑","戊寅","己卯","庚辰","辛巳","壬午","癸未"}},
        new QMDJLiuJiaInfoShuJu {JS="甲申",JSCG="庚",SGGZ=new []{"甲申","乙酉","丙戌","丁亥","戊子","己丑","庚寅","辛卯","壬辰","癸巳"}},
        new QMDJLiuJiaInfoShuJu {JS="甲午",JSCG="辛",SGGZ=new []{"甲午","乙未","丙申","丁酉","戊戌","己亥","庚子","辛丑","壬寅","癸卯"}},
        new QMDJLiuJiaInfoShuJu {JS="甲辰",JSCG="壬",SGGZ=new []{"甲辰","乙巳","丙午","丁未","戊申","己酉","庚戌","辛亥","壬子","癸丑"}},
        new QMDJLiuJiaInfoShuJu {JS="甲寅",JSCG="癸",SGGZ=new []{"甲寅","乙卯","丙辰","丁巳","戊午","己未","庚申","辛酉","壬戌","癸亥"}},
    };

    //三奇六仪起局
    readonly List<string> SAN_QI_LIU_YI_QI_JU = new List<string>()
    {
        string.Empty, "戊","己","庚","辛","壬","癸","丁","丙","乙"
    };

    //三奇六仪顺序
    readonly List<string> SAN_QI_LIU_YI_SHUN_XU = new List<string>()
    {
        "戊","己","庚","辛","壬","癸","丁","丙","乙"
    };
    //地盘宫位排列
    readonly List<string> GONG_WEI = new List<string>()
    {
        "巽四","离九","坤二","震三","中五","兑七","艮八","坎一","乾六"
    };
    //九星原始顺序
    readonly List<string> JIU_XING_YUAN_SHI = new List<string>()
    {
        "天辅","天英","天芮","天冲","天禽","天柱","天任","天蓬","天心"
    };
    //八门原始顺序
    readonly List<string> BA_MEN_YUAN_SHI = new List<string>()
    {
        "杜门","景门","死门","伤门","死门","惊门","生门","休门","开门"
    };
    //八星八门入地盘位置
    readonly List<string> BA_XING_BA_MEN_WEI_ZHI = new List<string>()
    {
        "巽四","离九","坤二","兑七","乾六","坎一","艮八","震三"
    };
    //九星转盘顺序
    readonly List<string> JIU_XING_ZHUAN_SHUN_XU = new List<string>()
    {
        "天辅","天英","天芮天禽","天冲","天芮天禽","天柱","天任","天蓬","天心"
    };
    //9宫中的3奇6仪阳转
    List<string> SAN_QI_LIU_YI_ZHUAN = new List<string>();
    //九星阳转顺序
    readonly List<string> JIU_XING_ZHUAN_YANG = new List<string>()
    {
        "天辅","天英","天芮天禽","天柱","天心","天蓬","天任","天冲",
        "天辅","天英","天芮天禽","天柱","天心","天蓬","天任","天冲"
    };
    //八门阳转顺序
    readonly List<string> BA_MEN_ZHUAN_YANG = new List<string>()
    {
        "杜门","景门","死门","惊门","开门","休门","生门","伤门",
        "杜门","景门","死门","惊门","开门","休门","生门","伤门"
    };
    //九神阳转顺序
    readonly List<string> JIU_SHEN_ZHUAN_YANG = new List<string>()
    {
        "值符","腾蛇","太阴","六合","白虎","玄武","九地","九天",
    };
    //九神阴转顺序
    readonly List<string> JIU_SHEN_ZHUAN_YIN = new List<string>()
    {
        "值符","九天","九地","玄武","白虎","六合","太阴","腾蛇"
    };

    //九星八门入地盘位置
    readonly List<string> JIU_XING_BA_MEN_WEI_ZHI = new List<string>()
    {
        "坎一","坤二","震三","巽四","中五","乾六","兑七","艮八","离九"
    };
    //9宫中的3奇6仪阳飞
    List<string> SAN_QI_LIU_YI_FEI = new List<string>();
    //九星飞阳顺序
    readonly List<string> JIU_XING_FEI_YANG = new List<string>()
    {
        "天蓬","天芮","天冲","天辅","天禽","天心","天柱","天任","天英",
        "天蓬","天芮","天冲","天辅","天禽","天心","天柱","天任","天英"
    };
    //九星飞阴顺序
    readonly List<string> JIU_XING_FEI_YIN = new List<string>()
    {
        "天英","天任","天柱","天心","天禽","天辅","天冲","天芮","天蓬",
        "天英","天任","天柱","天心","天禽","天辅","天冲","天芮","天蓬"
    };
    //八门飞阳顺序
    readonly List<string> BA_MEN_FEI_YANG = new List<string>()
    {
        "休门","死门","伤门","杜门","开门","惊门","生门","景门",
        "休门","死门","伤门","杜门","开门","惊门","生门","景门"
    };
    //八门飞阴顺序
    readonly List<string> BA_MEN_FEI_YIN = new List<string>()
    {
        "休门","景门","生门","惊门","开门","杜门","伤门","死门",
        "休门","景门","生门","惊门","开门","杜门","伤门","死门"
    };

    //九神飞阳顺序
    readonly List<string> JIU_SHEN_FEI_YANG = new List<string>()
    {
        "值符","腾蛇","太阴","六合","勾陈","太常","朱雀","九地","九天",
        "值符","腾蛇","太阴","六合","勾陈","太常","朱雀","九地","九天"
    };
    //九神飞阴顺序
    readonly List<string> JIU_SHEN_FEI_YIN = new List<string>()
    {
        "值符","九天","九地","玄武","太常","白虎","六合","太阴","腾蛇",
        "值符","九天","九地","玄武","太常","白虎","六合","太阴","腾蛇"
    };
    #endregion

    #region 页面初始化

    /// <summary>
    /// Only passes the prefab path to AWindow; setup happens in Init and data in FirstLoadData.
    /// </summary>
    public Window_QiMenDunJiaPaiPang(string path) : base(path)
    {
    }

    /// <summary>
    /// Static handle to the latest instance, assigned at the start of Init.
    /// </summary>
    public static Window_QiMenDunJiaPaiPang _thisPage;

    /// <summary>
    /// Sets _thisPage before base.Init, colours StatusBar and TitleBar from the SkinColor
    /// preference via CommonUtil.HexToColor, and attaches the button handlers; no chart data is
    /// read here.
    /// </summary>
    public override void Init()
    {
        _thisPage = this;
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        #region BindUI
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        btn_RiJia.AddClickEvent(JiaRiClick);
        btn_RiJian.AddClickEvent(JianRiClick);
        btn_ShiJia.AddClickEvent(JiaShiClick);
        btn_ShiJian.AddClickEvent(JianShiClick);
        btn_PaiPanBuZhou.AddClickEvent(PaiPanBuZhouClick);
        btn_ChangYongZhiShi.AddClickEvent(ChangYongZhiShiClick);

        #endregion
    }

    /// <summary>
    /// Gets the result from NetMessage.GetDataManager for the qg/GetQiMenDunJiaData key and stores
    /// it in WEB_QING_QIU_RESULT, which the time buttons and HandleQiMenDunJia later read, then
    /// renders it.
    /// </summary>
    public override void FirstLoadData()
    {
        #region 初始化数据
        WEB_QING_QIU_RESULT = NetMessage.GetDataManager<QMDJWebResult>("qg/GetQiMenDunJiaData");
        XuanRanDunJiaData(WEB_QING_QIU_RESULT);
        #endregion
    }

    //排盘数据赋值
    public void XuanRanDunJiaData(QMDJWebResult result)
    {
        // Fills the Info header. Every Find path must exist, and result and its nested QGGL, ZTYS,
        // QGNL, SSJQ, XGJQ, MLBZ, KWSJ and QJSJ objects must be non-null.
        var ksxxBuZhou = Transform.Find("ScrollView/Viewport/Content/Info");
        ksxxBuZhou.Find("zhanshi/Text").GetComponent<Text>().text = result.ZBSX;
        ksxxBuZhou.Find("info/name/Text").GetComponent<Text>().text = result.XingMing;
        // XingBie 1 shows 男; any other value, 0 included, shows 女.
        ksxxBuZhou.Find("info/gender/Text").GetComponent<Text>().text = result.XingBie == 1 ? "男" : "女";
        // QiJu 1 gives 置闰法, 2 gives 拆补法 and anything else 茅山法. PaiPan 1 gives 转盘, else 飞盘; the
        // same PaiPan test chooses the layout method at the end, so label and plate agree.
        ksxxBuZhou.Find("fangshi/Text").GetComponent<Text>().text = $"{(result.QiJu == 1 ? "置闰法" : result.QiJu == 2 ? "拆补法" : "茅山法")}_{(result.PaiPan == 1 ? "转盘" : "飞盘")}";
        // The :00 format pads month, day, hour, minute and second to two digits, so 3 becomes 03;
        // the year is printed unpadded. The ztys line uses the same layout.
        ksxxBuZhou.Find("gongli/Text").GetComponent<Text>().text = $"<color=red>{result.QGGL.Year}</color>年<color=red>{result.QGGL.Month:00}</color>月<color=red>{result.QGGL.Day:00}</color>日 <color=red>{result.QGGL.Hour:00}</color>时<color=red>{result.QGGL.Minute:00}</color>分<color=red>{result.QGGL.Second:00}</color>秒";
        ksxxBuZhou.Find("ztys/Text").GetComponent<Text>().text = $"<color=red>{result.ZTYS.Year}</color>年<color=red>{result.ZTYS.Month:00}</color>月<color=red>{result.ZTYS.Day:00}</color>日 <color=red>{result.ZTYS.Hour:00}</color>时<color=red>{result.ZTYS.Minute:00}</color>分<color=red>{result.ZTYS.Second:00}</color>秒";
        // RYZT true inserts 闰 before the lunar month number.
        ksxxBuZhou.Find("nongli/Text").GetComponent<Text>().text = $"<color=red>{result.QGNL.NLN}</color>年<color=red>{(result.QGNL.RYZT ? "闰" : string.Empty)}{result.QGNL.NLY}</color>月<color=red>{result.QGNL.NLR}</color>日<color=red>{result.QGNL.NLS}</color>时";
        // The jieqi1 and jieqi2 labels show the SSJQ and XGJQ names, and their child Texts show
        // the DTSTR_CN time strings.
        ksxxBuZhou.Find("jieqi1").GetComponent<Text>().text = $"{result.SSJQ.JQMC}：";
        ksxxBuZhou.Find("jieqi1/Text").GetComponent<Text>().text = result.SSJQ.JJSJ.DTSTR_CN;
        ksxxBuZhou.Find("jieqi2").GetComponent<Text>().text = $"{result.XGJQ.JQMC}：";
        ksxxBuZhou.Find("jieqi2/Text").GetComponent<Text>().text = result.XGJQ.JJSJ.DTSTR_CN;
        ksxxBuZhou.Find("ganzhi/Text").GetComponent<Text>().text =
            $"<color=red>{result.MLBZ.NGZ}</color>年<color=red>{result.MLBZ.YGZ}</color>月<color=red>{result.MLBZ.RGZ}</color>日<color=red>{result.MLBZ.SGZ}</color>时";

        // Appends 空 to each of the year, month, day and hour values of KWSJ.
        ksxxBuZhou.Find("kongw/Text").GetComponent<Text>().text =
            $"<color=red>{result.KWSJ.N}</color>空<color=red>{result.KWSJ.Y}</color>空<color=red>{result.KWSJ.R}</color>空<color=red>{result.KWSJ.S}</color>空";
        // Picks the xun whose ten SGGZ entries contain the hour ganzhi SGZ. The 60 entries across
        // the six tables are all distinct, so at most one matches. SGZ must be one of them,
        // because List.Find returns null otherwise and ljsj is used at once. Example: 丙寅 gives the
        // 甲子 entry, whose JSCG is 戊.
        var ljsj = LIU_JIA_XUN_SHOU_ARR.Find(F => F.SGGZ.Contains(result.MLBZ.SGZ));
        // Shows the yin/yang type, the ju number, and the xun head followed by its JSCG stem, e.g.
        // 甲子戊.
        ksxxBuZhou.Find("qiju/Text").GetComponent<Text>().text = $"<color=green>{result.QJSJ.YYLX}遁{result.QJSJ.JS}局 {ljsj.JS}{ljsj.JSCG}</color>";

        // The step panel repeats the dates and adds xun and ju; the layout methods fill text6 to
        // text12 after this.
        var fx = Transform.Find("ScrollView/Viewport/Content/BuZhou/zhedie");
        fx.Find("text1").GetComponent<Text>().text = $"  公历：<color=red>{result.QGGL.Year}</color>年<color=red>{result.QGGL.Month:00}</color>月<color=red>{result.QGGL.Day:00}</color>日 <color=red>{result.QGGL.Hour:00}</color>时<color=red>{result.QGGL.Minute:00}</color>分<color=red>{result.QGGL.Second:00}</color>秒";
        fx.Find("text3").GetComponent<Text>().text = $"  农历：<color=red>{result.QGNL.NLN}</color>年<color=red>{(result.QGNL.RYZT ? "闰" : string.Empty)}{result.QGNL.NLY}</color>月<color=red>{result.QGNL.NLR}</color>日<color=red>{result.QGNL.NLS}</color>时";
        fx.Find("text2").GetComponent<Text>().text = $"  八字：<color=red>{result.MLBZ.NGZ}</color>年<color=red>{result.MLBZ.YGZ}</color>月<color=red>{result.MLBZ.RGZ}</color>日<color=red>{result.MLBZ.SGZ}</color>时";
        fx.Find("text4").GetComponent<Text>().text = $"旬首：{ljsj.JS}{ljsj.JSCG}";
        fx.Find("text5").GetComponent<Text>().text = $"用局：{result.QJSJ.YYLX}遁{result.QJSJ.JS}局";
        // PaiPan 1 uses the rotating layout; any other value uses the flying layout.
        if (result.PaiPan == 1)
        {
            ZhuanPanPaiFa(result, ljsj);
        }
        else
        {
            FeiPanPaiFa(result, ljsj);
        }
    }

    /// <summary>
    /// 转盘排盘法
    /// </summary>
    private void ZhuanPanPaiFa(QMDJWebResult result, QMDJLiuJiaInfoShuJu ljsj)
    {
        // GONG_WEI, JIU_XING_YUAN_SHI, BA_MEN_YUAN_SHI and JIU_XING_ZHUAN_SHUN_XU share one index
        // order. An index found in the earth-plate stem list therefore names the palace, its home
        // star and its door in one step.
        var ksxxBuZhou = Transform.Find("ScrollView/Viewport/Content/Info");
        // yy is true only for the exact string 阳; any other YYLX takes the yin branches.
        bool yy = result.QJSJ.YYLX == "阳";
        //地盘排布
        var diPanPaiBu = new List<string>() { "Pan_4", "Pan_9", "Pan_2", "Pan_7", "Pan_6", "Pan_1", "Pan_8", "Pan_3" };

        // diPanPaiBu lists Pan_ child names in the same order as BA_XING_BA_MEN_WEI_ZHI, the ring
        // of eight outer palaces without 中五, so a ring position maps straight to a child.
        var taiPan = Transform.Find("ScrollView/Viewport/Content/PaiPan");

        // Position of the hour inside its xun, from 0 to 9; 丙寅 in 甲子 is 2. It is used only to find
        // the 值使 palace.
        var ssggzs = ljsj.SGGZ.ToList().IndexOf(result.MLBZ.SGZ);
        var jiushenzhuanpan = new List<string>();
        if (yy)//阳盘
        {
            // GetQiGuoJuShu turns the ju into an index 1–9 of SAN_QI_LIU_YI_QI_JU, whose empty
            // slot 0 keeps those indexes direct. The stem found there heads the returned list,
            // which is the stem at 巽四. Example: yang ju 1 gives 13, then 4, then 辛, and the 辛 list
            // puts 戊 at 坎一.
            SAN_QI_LIU_YI_ZHUAN = GetSanQiLiuYiYang(SAN_QI_LIU_YI_QI_JU[GetQiGuoJuShu(result.QJSJ.JS, yy)]);
            jiushenzhuanpan = JIU_SHEN_ZHUAN_YANG;
        }
        else//阴盘
        {
            SAN_QI_LIU_YI_ZHUAN = GetSanQiLiuYiYin(SAN_QI_LIU_YI_QI_JU[GetQiGuoJuShu(result.QJSJ.JS, yy)]);
            jiushenzhuanpan = JIU_SHEN_ZHUAN_YIN;
        }
        // Writes each earth-plate stem into child 9 of taiPan's first nine children, so those
        // children must be ordered as GONG_WEI.
        for (int i = 0; i < 9; i++)
        {
            taiPan.GetChild(i).Find("9").GetComponent<Text>().text = SAN_QI_LIU_YI_ZHUAN[i];
        }
        //找到了戊的宫位
        var wgw = GONG_WEI[SAN_QI_LIU_YI_ZHUAN.IndexOf("戊")];
        //找到旬首本时辰排布，并且的到旬首宫位，通过宫位得到九宫排布的当前排布顺序值（也就是元始九宫）
        var stjzInx = SAN_QI_LIU_YI_ZHUAN.IndexOf(ljsj.JSCG);
        //数字标志为当前的 九宫位置紧贴地盘宫数字
        var ggInx = JIU_XING_ZHUAN_SHUN_XU[stjzInx];
        // stjzInx is the earth-plate index of JSCG; ggInx and bamInx are the star and door at that
        // palace. When JSCG sits in 中五, ggInx is the merged 天芮天禽 and bamInx is 死门, because both
        // tables hold those values at 坤二 and 中五 alike.
        var bamInx = BA_MEN_YUAN_SHI[stjzInx];
        //旬首宫位
        string xsgw;
        //值符宫位
        string zfgw;
        //除了旬首之外还有时干名称
        //真的值符所在宫位
        //上面的时干所在地盘宫位
        if (result.MLBZ.SGZ[0].ToString() == "甲")
        {
            // A 甲 hour has no stem of its own on the plate, so the palace of JSCG is used;
            // otherwise the palace of the hour's first character is used.
            xsgw = GONG_WEI[SAN_QI_LIU_YI_ZHUAN.IndexOf(ljsj.JSCG)];
        }
        else
        {
            xsgw = GONG_WEI[SAN_QI_LIU_YI_ZHUAN.IndexOf(result.MLBZ.SGZ[0].ToString())];
        }
        // The 值使 stem is found by counting ssggzs steps after JSCG through SAN_QI_LIU_YI_SHUN_XU,
        // wrapping after nine. The largest sum is 9 + 5 = 14, which one subtraction brings to 5.
        // Example: 丙寅 in 甲子 gives 0 + 2 = 2, which is 庚, so zfgw is the palace holding 庚.
        var xsInx = SAN_QI_LIU_YI_SHUN_XU.IndexOf(ljsj.JSCG);
        var zsInt = ssggzs + xsInx;
        if (zsInt > 8)
        {
            zsInt = zsInt - 9;
        }
        var zfgz = SAN_QI_LIU_YI_SHUN_XU[zsInt];
        zfgw = GONG_WEI[SAN_QI_LIU_YI_ZHUAN.IndexOf(zfgz)];
        // The ring has no 中五, so both palaces move to 坤二 before the IndexOf calls. Without this
        // the position would be -1 and diPanPaiBu would be read out of range.
        if (xsgw == "中五")
        {
            xsgw = "坤二";
        }

        if (zfgw == "中五")
        {
            zfgw = "坤二";
        }
        var xsWeiZhi = BA_XING_BA_MEN_WEI_ZHI.IndexOf(xsgw);
        var zsWeizhi = BA_XING_BA_MEN_WEI_ZHI.IndexOf(zfgw);
        // The merged 天芮天禽 is displayed as 天芮(禽) here and in the step texts.
        ksxxBuZhou.Find("zhifu/Text").GetComponent<Text>().text =
            $"<color=#ea25d5>{(ggInx == "天芮天禽" ? "天芮(禽)" : ggInx)}星</color>落{xsgw}宫，值使<color=#ea25d5>{bamInx}</color>落{zfgw}宫";
        #region 排盘
        // JIU_XING_ZHUAN_YANG and BA_MEN_ZHUAN_YANG hold their eight ring values twice (16
        // entries), so a run starting at any i below 8 reads eight entries without wrapping. Each
        // value occurs once in the first eight, so the star run and the door run each start
        // exactly once.
        for (int i = 0; i < 8; i++)
        {
            var sxMc = JIU_XING_ZHUAN_YANG[i];
            var bamMc = BA_MEN_ZHUAN_YANG[i];

            //这一组是旬首组
            if (sxMc == ggInx)
            {
                // Star run: writes eight consecutive stars into ring positions, starting at the 值符
                // palace and wrapping from 8 back to 0. Yang and yin read the same star and door
                // lists; only the god list differs.
                var Indexzhuan = 0;
                for (int ix = i; ix < JIU_XING_ZHUAN_YANG.Count; ix++)
                {
                    if (xsWeiZhi > 7)
                    {
                        xsWeiZhi = xsWeiZhi - 8;
                    }
                    taiPan.Find($"{diPanPaiBu[xsWeiZhi]}/5").GetComponent<Text>().text =
                        JIU_XING_ZHUAN_YANG[ix] == ggInx ? $"<color=#ea25d5>{JIU_XING_ZHUAN_YANG[ix]}</color>" : $"{JIU_XING_ZHUAN_YANG[ix]}";
                    // The merged name is absent from JIU_XING_YUAN_SHI and would give -1. Instead,
                    // the stems of the 天芮 and 天禽 home palaces are shown on two lines.
                    if (JIU_XING_ZHUAN_YANG[ix] == "天芮天禽")
                    {
                        var tianRuiGan = SAN_QI_LIU_YI_ZHUAN[JIU_XING_YUAN_SHI.IndexOf("天芮")];
                        var tianQinGan = SAN_QI_LIU_YI_ZHUAN[JIU_XING_YUAN_SHI.IndexOf("天禽")];
                        taiPan.Find($"{diPanPaiBu[xsWeiZhi]}/6").GetComponent<Text>().text = tianRuiGan + "\n" + tianQinGan;
                    }
                    else
                    {
                        // Every other star carries the stem of its home palace into child 6.
                        taiPan.Find($"{diPanPaiBu[xsWeiZhi]}/6").GetComponent<Text>().text =
                            SAN_QI_LIU_YI_ZHUAN[JIU_XING_YUAN_SHI.IndexOf(JIU_XING_ZHUAN_YANG[ix].ToString())];
                    }

                    // Gods are taken in list order, so the first, 值符, shares the palace with the
                    // 值符 star and gets the same colour.
                    taiPan.Find($"{diPanPaiBu[xsWeiZhi]}/1").GetComponent<Text>().text = jiushenzhuanpan[Indexzhuan] == "值符" ?
                        $"<color=#ea25d5>{jiushenzhuanpan[Indexzhuan]}</color>" : $"<color=#1c80f1>{jiushenzhuanpan[Indexzhuan]}</color>";
                    xsWeiZhi++;
                    Indexzhuan++;
                    // Stops after eight writes, one for each ring palace.
                    if (Indexzhuan > 7)
                    {
                        break;
                    }
                }
            }

            //这一组是八门
            if (bamMc == bamInx)
            {
                var Indexzhuan = 0;
                // Door run: starts at the 值使 palace and continues until ix reaches the end of the
                // 16-entry list, 16 − i writes in all. The door list and the ring both repeat
                // every eight, so writes past the eighth put the same door back in the same
                // palace.
                for (int ix = i; ix < BA_MEN_ZHUAN_YANG.Count; ix++)
                {
                    if (Indexzhuan >= 9)
                        break;
                    if (zsWeizhi > 7)
                    {
                        zsWeizhi = zsWeizhi - 8;
                    }

                    taiPan.Find($"{diPanPaiBu[zsWeizhi]}/8").GetComponent<Text>().text = BA_MEN_ZHUAN_YANG[ix] == bamInx ?
                        $"<color=#ea25d5>{BA_MEN_ZHUAN_YANG[ix]}</color>" : $"<color=red>{BA_MEN_ZHUAN_YANG[ix]}</color>";

                    zsWeizhi++;
                }
            }
        }
        #endregion
        #region 演算过程
        // wgw, the palace of 戊, is where the step text says the plate turns from, forward for yang
        // and backward for yin.
        var fxzf = Transform.Find("ScrollView/Viewport/Content/BuZhou/zhedie");
        fxzf.Find("text5").GetComponent<Text>().text = $"用局：{result.QJSJ.YYLX}遁{result.QJSJ.JS}局";
        fxzf.Find("text6").GetComponent<Text>().text = $"故本局从{wgw}宫{(yy ? "顺转" : "逆转")}";
        fxzf.Find("text7").GetComponent<Text>().text = $"时辰旬首所在宫位的九星和八门为值符和值使\n值符：<color=red>{(ggInx == "天芮天禽" ? "天芮(禽)" : ggInx)}星</color>" +
            $"值使：<color=red>{bamInx}</color>";
        fxzf.Find("text8").GetComponent<Text>().text = $"时辰：{result.MLBZ.SGZ}时";
        fxzf.Find("text9").GetComponent<Text>().text = $"值符落宫：时干<color=red>{result.MLBZ.SGZ[0].ToString()}</color>所在地盘为<color=red>{xsgw}宫</color>，则值符（<color=red>{(ggInx == "天芮天禽" ? "天芮(禽)" : ggInx)}星</color>）落<color=red>{xsgw}宫</color>";
        fxzf.Find("text10").GetComponent<Text>().text = $"值使落宫：时干支为 <color=red>{result.MLBZ.SGZ}</color>。从旬首<color=red>{ljsj.JS}</color>所在的宫位<color=red>{(yy ? "顺" : "逆")}转</color>到<color=red>{result.MLBZ.SGZ}</color>，则值使（<color=red>{bamInx}</color>）落<color=red>{zfgw}宫</color>";
        fxzf.Find("text11").GetComponent<Text>().text = $"九神值符和九星值符（<color=red>{(ggInx == "天芮天禽" ? "天芮(禽)" : ggInx)}星</color>）在同一宫位，{(yy ? "阳遁<color=red>顺" : "阴遁<color=red>逆")}转</color>";
        fxzf.Find("text12").GetComponent<Text>().text = $"将<color=red>{(yy ? "顺" : "逆")}转</color>到每个宫位的星，其地盘本位的三奇六仪带到目前所在宫位里（黑字的三奇六仪）";
        #endregion
    }

    /// <summary>
    /// 飞宫排盘法
    /// </summary>
    private void FeiPanPaiFa(QMDJWebResult result, QMDJLiuJiaInfoShuJu ljsj)
    {
        // Flying layout: uses all nine palaces and picks the star, door and god lists by yy. Each
        // list holds its cycle twice (stars and gods 18 entries, doors 16), so runs can read ahead
        // without wrapping the index.
        var ksxxBuZhou = Transform.Find("ScrollView/Viewport/Content/Info");
        bool yy = result.QJSJ.YYLX == "阳";
        var taiPan = Transform.Find("ScrollView/Viewport/Content/PaiPan");

        var ssggzs = ljsj.SGGZ.ToList().IndexOf(result.MLBZ.SGZ);
        List<string> bamenzhuanpan = new List<string>();
        List<string> jiuxingzhuanpan = new List<string>();
        var jiushenzhuanpan = new List<string>();
        if (yy)//阳盘
        {
            // The earth plate is built exactly as in the rotating layout.
            SAN_QI_LIU_YI_FEI = GetSanQiLiuYiYang(SAN_QI_LIU_YI_QI_JU[GetQiGuoJuShu(result.QJSJ.JS, yy)]);
            bamenzhuanpan = BA_MEN_FEI_YANG;
            jiuxingzhuanpan = JIU_XING_FEI_YANG;
            jiushenzhuanpan = JIU_SHEN_FEI_YANG;
        }
        else//阴盘
        {
            SAN_QI_LIU_YI_FEI = GetSanQiLiuYiYin(SAN_QI_LIU_YI_QI_JU[GetQiGuoJuShu(result.QJSJ.JS, yy)]);
            bamenzhuanpan = BA_MEN_FEI_YIN;
            jiuxingzhuanpan = JIU_XING_FEI_YIN;
            jiushenzhuanpan = JIU_SHEN_FEI_YIN;
        }
        for (int i = 0; i < 9; i++)
        {
            taiPan.GetChild(i).Find("9").GetComponent<Text>().text = SAN_QI_LIU_YI_FEI[i];
        }
        //找到了戊的宫位
        var wgw = GONG_WEI[SAN_QI_LIU_YI_FEI.IndexOf("戊")];
        //找到旬首本时辰排布，并且的到旬首宫位，通过宫位得到九宫排布的当前排布顺序值（也就是元始九宫）
        var stjzInx = SAN_QI_LIU_YI_FEI.IndexOf(ljsj.JSCG);
        //数字标志为当前的 九宫位置紧贴地盘宫数字
        var ggInx = JIU_XING_YUAN_SHI[stjzInx];
        // ggInx comes from JIU_XING_YUAN_SHI here, so a JSCG in 中五 gives 天禽 rather than the merged
        // name.
        var bamInx = BA_MEN_YUAN_SHI[stjzInx];
        //旬首宫位
        string xsgw;
        //值符宫位
        string zfgw;
        //除了旬首之外还有时干名称
        //真的值符所在宫位
        //上面的时干所在地盘宫位
        if (result.MLBZ.SGZ[0].ToString() == "甲")
        {
            xsgw = GONG_WEI[SAN_QI_LIU_YI_FEI.IndexOf(ljsj.JSCG)];
        }
        else
        {
            xsgw = GONG_WEI[SAN_QI_LIU_YI_FEI.IndexOf(result.MLBZ.SGZ[0].ToString())];
        }
        // Same stem count as the rotating layout: e.g. 丙寅 in 甲子 gives 庚.
        var xsInx = SAN_QI_LIU_YI_SHUN_XU.IndexOf(ljsj.JSCG);
        var zsInt = ssggzs + xsInx;
        if (zsInt > 8)
        {
            zsInt = zsInt - 9;
        }
        var zfgz = SAN_QI_LIU_YI_SHUN_XU[zsInt];
        zfgw = GONG_WEI[SAN_QI_LIU_YI_FEI.IndexOf(zfgz)];
        // JIU_XING_BA_MEN_WEI_ZHI lists palaces by number, so index + 1 is the palace number and
        // the Pan_ suffix; 坎一 gives 1 and 离九 gives 9.
        var xsWeiZhi = JIU_XING_BA_MEN_WEI_ZHI.IndexOf(xsgw) + 1;
        var zsWeizhi = JIU_XING_BA_MEN_WEI_ZHI.IndexOf(zfgw) + 1;
        // A 值使 in 中五 moves to 乾六 (5 + 1) for yang or 巽四 (5 − 1) for yin. The 值符 palace xsgw is
        // left as 中五 if it lands there.
        if (zfgw == "中五")
        {
            if (yy)
            {
                zsWeizhi = zsWeizhi + 1;
                zfgw = "乾六";
            }
            else
            {
                zsWeizhi = zsWeizhi - 1;
                zfgw = "巽四";
            }
        }
        ksxxBuZhou.Find("zhifu/Text").GetComponent<Text>().text =
            $"<color=#ea25d5>{ggInx}星</color>落{xsgw}宫，值使<color=#ea25d5>{bamInx}</color>落{zfgw}宫";
        #region 排盘
        // The star cycle has nine distinct names, so the star run starts once. The door cycle has
        // only eight, so index 8 repeats index 0, and a 值使 of 休门 starts the door run twice.
        for (int i = 0; i < 9; i++)
        {
            var sxMc = jiuxingzhuanpan[i];
            var bamMc = bamenzhuanpan[i];
            //这一组是旬首组
            if (sxMc == ggInx)
            {
                var Indexzhuan = 0;
                for (int ix = i; ix < jiuxingzhuanpan.Count; ix++)
                {
                    // Palace numbers wrap from 10 to 1 and only increase, for yang and yin alike;
                    // direction comes from the reversed yin lists instead.
                    if (xsWeiZhi > 9)
                    {
                        xsWeiZhi = xsWeiZhi - 9;
                    }
                    taiPan.Find($"Pan_{xsWeiZhi}/5").GetComponent<Text>().text =
                        jiuxingzhuanpan[ix] == ggInx ? $"<color=#ea25d5>{jiuxingzhuanpan[ix]}</color>" : $"{jiuxingzhuanpan[ix]}";

                    // All nine single star names are in JIU_XING_YUAN_SHI, so each star brings its
                    // home-palace stem without a special case.
                    taiPan.Find($"Pan_{xsWeiZhi}/6").GetComponent<Text>().text =
                            SAN_QI_LIU_YI_FEI[JIU_XING_YUAN_SHI.IndexOf(jiuxingzhuanpan[ix].ToString())];

                    taiPan.Find($"Pan_{xsWeiZhi}/1").GetComponent<Text>().text = jiushenzhuanpan[Indexzhuan] == "值符" ?
                        $"<color=#ea25d5>{jiushenzhuanpan[Indexzhuan]}</color>" : $"<color=#1c80f1>{jiushenzhuanpan[Indexzhuan]}</color>";
                    xsWeiZhi++;
                    Indexzhuan++;
                    // Breaks after ten writes (Indexzhuan 0–9). The tenth lands on the starting
                    // palace with the same star and 值符 god, since both lists repeat every nine. i
                    // is at most 8, so ix always has ten entries left.
                    if (Indexzhuan > 9)
                    {
                        break;
                    }
                }
            }

            //这一组是八门
            if (bamMc == bamInx)
            {
                var Indexzhuan = 0;
                for (int ix = i; ix < bamenzhuanpan.Count; ix++)
                {
                    // Indexzhuan rises before the check, so each run writes eight doors. 10 wraps
                    // to 1 and 5 becomes 6, skipping the centre. Example: a start at 4 fills 4, 6,
                    // 7, 8, 9, 1, 2, 3 and leaves zsWeizhi at 4. A second 休门 run therefore
                    // restarts there and rewrites the same doors.
                    Indexzhuan++;
                    if (Indexzhuan >= 9)
                        break;
                    if (zsWeizhi > 9)
                    {
                        zsWeizhi = zsWeizhi - 9;
                    }
                    if (zsWeizhi == 5)
                    {
                        zsWeizhi = zsWeizhi + 1;
                    }

                    taiPan.Find($"Pan_{zsWeizhi}/8").GetComponent<Text>().text = bamenzhuanpan[ix] == bamInx ?
                        $"<color=#ea25d5>{bamenzhuanpan[ix]}</color>" : $"<color=red>{bamenzhuanpan[ix]}</color>";

                    zsWeizhi++;
                }
            }
        }
        #endregion
        #region 演算过程
        // Step texts for the flying method; text5 keeps the value from XuanRanDunJiaData.
        var fxzf = Transform.Find("ScrollView/Viewport/Content/BuZhou/zhedie");
        fxzf.Find("text6").GetComponent<Text>().text = $"故本局从{wgw}宫{(yy ? "顺飞" : "逆飞")}";
        fxzf.Find("text7").GetComponent<Text>().text = $"时辰旬首所在宫位的九星和八门为值符和值使\n值符：<color=red>{(ggInx == "天芮天禽" ? "天芮(禽)" : ggInx)}星</color>" +
            $"值使：<color=red>{bamInx}</color>";
        fxzf.Find("text8").GetComponent<Text>().text = $"时辰：{result.MLBZ.SGZ}时";
        fxzf.Find("text9").GetComponent<Text>().text = $"值符落宫：时干<color=red>{result.MLBZ.SGZ[0].ToString()}</color>所在地盘为<color=red>{xsgw}宫</color>，则值符（<color=red>{(ggInx == "天芮天禽" ? "天芮(禽)" : ggInx)}星</color>）落<color=red>{xsgw}宫</color>";
        fxzf.Find("text10").GetComponent<Text>().text = $"值使落宫：时干支为 <color=red>{result.MLBZ.SGZ}</color>。从旬首<color=red>{ljsj.JS}</color>所在的宫位<color=red>{(yy ? "顺" : "逆")}飞</color>到<color=red>{result.MLBZ.SGZ}</color>，则值使（<color=red>{bamInx}</color>）落<color=red>{zfgw}宫</color>";
        fxzf.Find("text11").GetComponent<Text>().text = $"九神值符和九星值符（<color=red>{(ggInx == "天芮天禽" ? "天芮(禽)" : ggInx)}星</color>）在同一宫位，{(yy ? "阳遁<color=red>顺" : "阴遁<color=red>逆")}飞</color>";
        fxzf.Find("text12").GetComponent<Text>().text = $"将<color=red>{(yy ? "顺" : "逆")}飞</color>到每个宫位的星，其地盘本位的三奇六仪带到目前所在宫位里（黑字的三奇六仪）";
        #endregion
    }

    /// <summary>
    /// 获取三奇六仪歌诀
    /// </summary>
    /// <param name="ju"></param>
    /// <param name="yy"></param>
    int GetQiGuoJuShu(int ju, bool yy)
    {

        // Yang uses 14 − ju and yin uses ju − 3, then one wrap into 1–9. Examples: yang 1 gives 13
        // then 4 (辛), yang 5 gives 9 (乙), yin 1 gives −2 then 7 (丁), yin 4 gives 1 (戊). For ju 1–9
        // the result is 1–9, so empty slot 0 is never chosen; only one wrap is applied.
        if (yy)
        {
            ju = 14 - ju;
        }
        else
        {
            ju = ju - 3;
        }
        if (ju > 9)
        {
            ju = ju - 9;
        }

        if (ju <= 0)
        {
            ju = ju + 9;
        }

        return ju;
    }

    /// <summary>
    /// 获得三奇六仪阳盘排布
    /// </summary>
    /// <returns></returns>
    List<string> GetSanQiLiuYiYang(string gw)
    {
        // Returns nine stems in GONG_WEI order, keyed by the stem at 巽四; e.g. 戊 puts 戊 at 巽四 and 丁
        // at 坎一. Any other key returns an empty list, which callers then index, so gw must be one
        // of the nine cases.
        var doulist = new List<string>();
        switch (gw)
        {
            case "戊":
                doulist = new List<string>() { "戊", "癸", "丙", "乙", "己", "辛", "壬", "丁", "庚" };
                break;
            case "己":
                doulist = new List<string>() { "己", "丁", "乙", "戊", "庚", "壬", "癸", "丙", "辛" };
                break;
            case "庚":
                doulist = new List<string>() { "庚", "丙", "戊", "己", "辛", "癸", "丁", "乙", "壬" };
                break;
            case "辛":
                doulist = new List<string>() { "辛", "乙", "己", "庚", "壬", "丁", "丙", "戊", "癸" };
                break;
            case "壬":
                doulist = new List<string>() { "壬", "戊", "庚", "辛", "癸", "丙", "乙", "己", "丁" };
                break;
            case "癸":
                doulist = new List<string>() { "癸", "己", "辛", "壬", "丁", "乙", "戊", "庚", "丙" };
                break;
            case "丁":
                doulist = new List<string>() { "丁", "庚", "壬", "癸", "丙", "戊", "己", "辛", "乙" };
                break;
            case "丙":
                doulist = new List<string>() { "丙", "辛", "癸", "丁", "乙", "己", "庚", "壬", "戊" };
                break;
            case "乙":
                doulist = new List<string>() { "乙", "壬", "丁", "丙", "戊", "庚", "辛", "癸", "己" };
                break;
        }

        return doulist;
    }

    /// <summary>
    /// 获得三奇六仪阴盘排布
    /// </summary>
    /// <returns></returns>
    List<string> GetSanQiLiuYiYin(string gw)
    {
        // Yin counterpart with the same index order and the same empty result for an unknown key;
        // e.g. 戊 puts 壬 at 离九 and 辛 at 坎一.
        var doulist = new List<string>();
        switch (gw)
        {
            case "戊":
                doulist = new List<string>() { "戊", "壬", "庚", "己", "乙", "丁", "癸", "辛", "丙" };
                break;
            case "己":
                doulist = new List<string>() { "己", "癸", "辛", "庚", "戊", "丙", "丁", "壬", "乙" };
                break;
            case "庚":
                doulist = new List<string>() { "庚", "丁", "壬", "辛", "己", "乙", "丙", "癸", "戊" };
                break;
            case "辛":
                doulist = new List<string>() { "辛", "丙", "癸", "壬", "庚", "戊", "乙", "丁", "己" };
                break;
            case "壬":
                doulist = new List<string>() { "壬", "乙", "丁", "癸", "辛", "己", "戊", "丙", "庚" };
                break;
            case "癸":
                doulist = new List<string>() { "癸", "戊", "丙", "丁", "壬", "庚", "己", "乙", "辛" };
                break;
            case "丁":
                doulist = new List<string>() { "丁", "己", "乙", "丙", "癸", "辛", "庚", "戊", "壬" };
                break;
            case "丙":
                doulist = new List<string>() { "丙", "庚", "戊", "乙", "丁", "壬", "辛", "己", "癸" };
                break;
            case "乙":
                doulist = new List<string>() { "乙", "辛", "己", "戊", "丙", "癸", "壬", "庚", "丁" };
                break;
        }
        return doulist;
    }

    #endregion

    #region 事件
    /// <summary>
    /// 加一天
    /// </summary>
    /// <param name="_Message"></param>
    private void JiaRiClick(Object _Message)
    {
        // Rebuilds a DateTime from RiQi, so invalid fields make the constructor throw. It then
        // adds a day with normal month and year rollover, writes the new date back into RiQi
        // before any reply, and requests the chart.
        ConnecteManager.ShowNotice("正在排盘......");
        DateTime myDate = new DateTime(WEB_QING_QIU_RESULT.RiQi.Year, WEB_QING_QIU_RESULT.RiQi.Month, WEB_QING_QIU_RESULT.RiQi.Day, WEB_QING_QIU_RESULT.RiQi.Hour, WEB_QING_QIU_RESULT.RiQi.Minute, WEB_QING_QIU_RESULT.RiQi.Second);
        myDate = myDate.AddDays(1);
        WEB_QING_QIU_RESULT.RiQi = new DateTimeEntity()
        {
            Year = myDate.Year,
            Month = myDate.Month,
            Day = myDate.Day,
            Hour = myDate.Hour,
            Minute = myDate.Minute,
            Second = myDate.Second
        };
        QiMenDunJiaShuJu(myDate.Year, myDate.Month, myDate.Day, myDate.Hour, myDate.Minute, myDate.Second);
    }
    /// <summary>
    /// 减一天
    /// </summary>
    /// <param name="_Message"></param>
    private void JianRiClick(Object _Message)
    {
        // One day back; 1 March becomes the last day of February.
        ConnecteManager.ShowNotice("正在排盘......");
        DateTime myDate = new DateTime(WEB_QING_QIU_RESULT.RiQi.Year, WEB_QING_QIU_RESULT.RiQi.Month, WEB_QING_QIU_RESULT.RiQi.Day, WEB_QING_QIU_RESULT.RiQi.Hour, WEB_QING_QIU_RESULT.RiQi.Minute, WEB_QING_QIU_RESULT.RiQi.Second);
        myDate = myDate.AddDays(-1);
        WEB_QING_QIU_RESULT.RiQi = new DateTimeEntity()
        {
            Year = myDate.Year,
            Month = myDate.Month,
            Day = myDate.Day,
            Hour = myDate.Hour,
            Minute = myDate.Minute,
            Second = myDate.Second
        };
        QiMenDunJiaShuJu(myDate.Year, myDate.Month, myDate.Day, myDate.Hour, myDate.Minute, myDate.Second);
    }
    /// <summary>
    /// 加两小时
    /// </summary>
    /// <param name="_Message"></param>
    private void JiaShiClick(Object _Message)
    {
        // Two hours forward; 23:30 becomes 01:30 on the next day.
        ConnecteManager.ShowNotice("正在排盘......");
        DateTime myDate = new DateTime(WEB_QING_QIU_RESULT.RiQi.Year, WEB_QING_QIU_RESULT.RiQi.Month, WEB_QING_QIU_RESULT.RiQi.Day, WEB_QING_QIU_RESULT.RiQi.Hour, WEB_QING_QIU_RESULT.RiQi.Minute, WEB_QING_QIU_RESULT.RiQi.Second);
        myDate = myDate.AddHours(2);
        WEB_QING_QIU_RESULT.RiQi = new DateTimeEntity()
        {
            Year = myDate.Year,
            Month = myDate.Month,
            Day = myDate.Day,
            Hour = myDate.Hour,
            Minute = myDate.Minute,
            Second = myDate.Second
        };
        QiMenDunJiaShuJu(myDate.Year, myDate.Month, myDate.Day, myDate.Hour, myDate.Minute, myDate.Second);
    }
    /// <summary>
    /// 减两小时
    /// </summary>
    /// <param name="_Message"></param>
    private void JianShiClick(Object _Message)
    {
        // Two hours back, crossing to the previous day when needed.
        ConnecteManager.ShowNotice("正在排盘......");
        DateTime myDate = new DateTime(WEB_QING_QIU_RESULT.RiQi.Year, WEB_QING_QIU_RESULT.RiQi.Month, WEB_QING_QIU_RESULT.RiQi.Day, WEB_QING_QIU_RESULT.RiQi.Hour, WEB_QING_QIU_RESULT.RiQi.Minute, WEB_QING_QIU_RESULT.RiQi.Second);
        myDate = myDate.AddHours(-2);
        WEB_QING_QIU_RESULT.RiQi = new DateTimeEntity()
        {
            Year = myDate.Year,
            Month = myDate.Month,
            Day = myDate.Day,
            Hour = myDate.Hour,
            Minute = myDate.Minute,
            Second = myDate.Second
        };
        QiMenDunJiaShuJu(myDate.Year, myDate.Month, myDate.Day, myDate.Hour, myDate.Minute, myDate.Second);
    }


    /// <summary>
    /// 切换排盘数据(年月日时分秒)
    /// </summary>
    /// <param name="Y"></param>
    /// <param name="M"></param>
    /// <param name="D"></param>
    /// <param name="H"></param>
    /// <param name="m"></param>
    /// <param name="s"></param>
    void QiMenDunJiaShuJu(int Y, int M, int D, int H, int m, int s)
    {
        // Posts the user id, the six time fields and DJLX set to QiJu. Nothing is rendered here;
        // the plate changes only when HandleQiMenDunJia receives data.
        MonoSingleton<HttpHelper>.instance.RequestPost("qg/GetQiMenDunJiaData", "Uid=" + UserData.instance.UserId + "&year=" + Y + "&month=" + M +
                                                        "&day=" + D + "&hour=" + H + "&minute=" + m + "&second=" + s +
                                                        "&DJLX=" + WEB_QING_QIU_RESULT.QiJu);


    }



    public void HandleQiMenDunJia(ApiResult data)
    {
        // A non-zero ReturnCode shows the message and leaves the current result and plate
        // unchanged.
        if (data.ReturnCode != 0)
        {
            CommonUtil.Toast(data.ReturnMessage);
            return;
        }
        if (ConnecteManager.OffLineNotice != null) ConnecteManager.OffLineNotice.SetActive(false);
        //数据解析
        var MAIN_RESULT = JsonMapper.ToObject<QMDJWebResult>(data.ReturnData);
        MAIN_RESULT.ZBSX = WEB_QING_QIU_RESULT.ZBSX;
        MAIN_RESULT.XingMing = WEB_QING_QIU_RESULT.XingMing;
        MAIN_RESULT.XingBie = WEB_QING_QIU_RESULT.XingBie;
        MAIN_RESULT.RiQi = WEB_QING_QIU_RESULT.RiQi;
        MAIN_RESULT.LeiXing = WEB_QING_QIU_RESULT.LeiXing;
        MAIN_RESULT.QiJu = WEB_QING_QIU_RESULT.QiJu;
        MAIN_RESULT.PaiPan = WEB_QING_QIU_RESULT.PaiPan;

        WEB_QING_QIU_RESULT = MAIN_RESULT;
        XuanRanDunJiaData(WEB_QING_QIU_RESULT);
    }


    /// <summary>
    /// 排盘步骤
    /// </summary>
    /// <param name="_Message"></param>
    void PaiPanBuZhouClick(Object _Message)
    {
        var fx = Transform.Find("ScrollView/Viewport/Content/BuZhou");
        // line and zhedie are toggled together, based on zhedie's current activeInHierarchy.
        if (fx.Find("zhedie").gameObject.activeInHierarchy)
        {
            fx.Find("line").gameObject.SetActive(false);
            fx.Find("zhedie").gameObject.SetActive(false);
            // Layouts are rebuilt from the innermost RectTransform outwards (zhedie, BuZhou,
            // Content), so each parent is rebuilt after its child has been resized.
            LayoutRebuilder.ForceRebuildLayoutImmediate(Transform.Find("ScrollView/Viewport/Content/BuZhou/zhedie").GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(Transform.Find("ScrollView/Viewport/Content/BuZhou").GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(Transform.Find("ScrollView/Viewport/Content").GetComponent<RectTransform>());
        }
        else
        {
            fx.Find("line").gameObject.SetActive(true);
            fx.Find("zhedie").gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(Transform.Find("ScrollView/Viewport/Content/BuZhou/zhedie").GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(Transform.Find("ScrollView/Viewport/Content/BuZhou").GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(Transform.Find("ScrollView/Viewport/Content").GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// 常用知识
    /// </summary>
    /// <param name="_Message"></param>
    void ChangYongZhiShiClick(Object _Message)
    {

    }
    #endregion

    #region 页面基础
    /// <summary>
    /// Destroy, Close and Update only forward to AWindow.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Update()
    {
        base.Update();
    }
    #endregion
}
