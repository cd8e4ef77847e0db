/*
 * Builds the result page for a cast hexagram from data held in UserData: the six-line value list,
 * the question type and a JSON time record read into a LiuYaoBean. Init derives the original and
 * changed line orders through NativeData, joins each into a digit string and gets '#'-separated
 * chart strings, split into benGuaData, bianGuaData and bianGuaData2. The four set* methods then
 * read fixed indexes of those arrays and of liuYaoBean to fill the Top, Center, Bottom and
 * interpretation panels, so they must run after the arrays are built. Saving posts the cast to one
 * of two server routes, and the reply returns through the static _thisPage to HandleSaveData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BDFramework.UI;
using BDFramework.ResourceMgr;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;



[UI((int)WinEnum.GuaXiangJieGua, "Windows/GuaXiangJieGua")]
public class Window_GuaXiangJieGua : AWindow
{
    #region TransformPath
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/title")]
    public Text text_title;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("FunctionChoose/guaxiang")]
    public UIMessageButton guaxiang;
    [TransformPath("FunctionChoose/jiegua")]
    public UIMessageButton jiegua;
    [TransformPath("FunctionChoose/line")]
    public Transform line;
    [TransformPath("FunctionCentent")]
    public Transform FunctionCentent;
    [TransformPath("FunctionCentent/GuaXiang/Viewport/Content/Top")]
    public Transform Top;
    [TransformPath("FunctionCentent/GuaXiang/Viewport/Content/Center")]
    public Transform Center;
    [TransformPath("FunctionCentent/GuaXiang/Viewport/Content/Bottom")]
    public Transform Bottom;
    [TransformPath("FunctionCentent/GuaXiang/Viewport/Content/Buttons/onceMore")]
    public UIMessageButton onceMore;
    [TransformPath("FunctionCentent/GuaXiang/Viewport/Content/Buttons/saveGua")]
    public UIMessageButton saveGua;
    [TransformPath("FunctionCentent/JieGua/Viewport/Content/ZhuGua")]
    public Transform ZhuGua;
    [TransformPath("FunctionCentent/JieGua/Viewport/Content/BianGua")]
    public Transform BianGua;
    #endregion
    #region Data
    /// <summary>
    /// Read in Init from UserData.instance.LiuYaoBeanString; the set* methods and SaveGuaData read
    /// its time and ganzhi fields, so it must be set before any of them run.
    /// </summary>
    LiuYaoBean liuYaoBean;
   
    /// <summary>
    /// 卦象数据转化顺序
    /// </summary>
    public List<int> guaList = new List<int>();
    /// <summary>
    /// 本卦转化顺序
    /// </summary>
    public List<int> benGuaList = new List<int>();
    /// <summary>
    /// 变卦转化顺序
    /// </summary>
    public List<int> bianGuaList = new List<int>();
    /// <summary>
    /// 本卦信息
    /// </summary>
    public string[] benGuaData;
    /// <summary>
    /// 变卦信息
    /// 卦宫 卦名 世应 卦象(对应bianGuaList)
    /// </summary>
    public string[] bianGuaData;
    /// <summary>
    /// 变卦排盘信息
    /// </summary>
    public string[] bianGuaData2;
    /// <summary>
    /// 四阳四阴卦象图对应
    /// 少阴 少阳 老阴 老阳
    /// gx_syin  
    /// gx_syang
    /// gx_lyin
    /// gx_lyang
    /// </summary>
    public string[] guaTuName = new string[] { "gx_syin", "gx_syang", "gx_lyin", "gx_lyang" };
    #endregion

    /// <summary>
    /// Set to the newest instance in Init; the save-route callbacks bound by the screen view reach
    /// HandleSaveData through it, so a reply can only be handled once Init has run.
    /// </summary>
    public static Window_GuaXiangJieGua _thisPage;
    public Window_GuaXiangJieGua(string path) : base(path) { }

    public override void Init()
    {
        _thisPage = this;
        base.Init();
        // Skin color comes from the PlayerPrefs key "SkinColor", with the fixed hex string as
        // fallback; the same value tints the bars, the active tab label, the tab underline and
        // both buttons, and the tab handlers below capture it.
        Color colorSkin = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor","e81123"));
        StatusBar.color = colorSkin;
        TitleBar.color = colorSkin;
        guaxiang.GetComponent<Text>().color = colorSkin;
        line.GetComponent<RawImage>().color = colorSkin;
        onceMore.GetComponent<RoundedRawImage>().color = colorSkin;
        saveGua.GetComponent<RoundedRawImage>().color = colorSkin;

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        // setTopData later copies this title into the zhanshi label, so it must be set first.
        text_title.text = UserData.instance.ZhanBuType;

        liuYaoBean = JsonMapper.ToObject<LiuYaoBean>(UserData.instance.LiuYaoBeanString);
        // Shows the chart tab: highlights its own label, greys the other, and tweens the underline
        // to x = -180 and the content strip to x = 360 over 0.5 s; the jiegua tab mirrors these
        // values, so the strip slides 720 units between the two panels.
        guaxiang.AddClickEvent(() =>
        {
            guaxiang.GetComponent<Text>().color = colorSkin;
            jiegua.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
            line.DOLocalMoveX(-180, 0.5f);
            FunctionCentent.DOLocalMoveX(360, 0.5f);
        });
        jiegua.AddClickEvent(() =>
        {
            guaxiang.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
            jiegua.GetComponent<Text>().color = colorSkin;
            line.DOLocalMoveX(180, 0.5f);
            FunctionCentent.DOLocalMoveX(-360, 0.5f);
        });
        // This is the same list object UserData holds, not a copy; its values are later used as
        // indexes into guaTuName, so each must be 0 to 3, and at least six are read.
        guaList = UserData.instance.LiuGuaList;
        // 获取本卦转化顺序
        benGuaList = NativeData.getBenGua(guaList);
        // Values are joined with no separator, so [1,0,1,1,0,0] becomes "101100", the key passed
        // to liuyaopaipan.
        string binbenStr = string.Empty;
        foreach (var item in benGuaList)
        {
            binbenStr += item;
        }
        // Later code reads fields 0 to 10 of this split, so the chart string must yield at least
        // eleven '#'-separated fields.
        benGuaData = NativeData.liuyaopaipan(binbenStr).Split('#');
        // 获取变卦转化顺序
        string binbianStr = string.Empty;
        // The changed order is built from the same guaList and joined into digits the same way as
        // the original.
        bianGuaList = NativeData.getFanGua(guaList);
        foreach (var item in bianGuaList)
        {
            binbianStr += item;
        }
        // The changed chart gets the first two characters of the original's field 1 plus the
        // changed digits; bianGuaData is read only at fields 0 to 3.
        bianGuaData = NativeData.liuyaopaipan2(benGuaData[1][0].ToString()+ benGuaData[1][1].ToString(),binbianStr).Split('#');
        // Charting the changed digits alone gives bianGuaData2 the same field layout as
        // benGuaData, which setJieGuaData needs for fields 2 and 6 to 10.
        bianGuaData2 = NativeData.liuyaopaipan(binbianStr).Split('#');
        //顶部数据
        setTopData();
        //中心数据
        setCenterData();
        //底部数据
        setBottomData();
        //解卦数据
        setJieGuaData();
        //再起一卦
        onceMore.AddClickEvent(()=> {
            // A new cast starts by opening the QiuShiWenGua page.
            CommonUtil.NextPage("QiuShiWenGua");
        });
        //保存卦象
        saveGua.AddClickEvent(() =>
        {
            SaveGuaData();
        });
    }
    public void setTopData()
    {
        Top.Find("zhanshi").GetComponent<Text>().text = text_title.text;
        // Both solar-term labels put "公历" before the term names from SSJQ and XGJQ; the next two
        // labels show their times.
        Top.Find("jie1").GetComponent<Text>().text = "公历"+ liuYaoBean.SSJQ.JQMC;
        Top.Find("jie2").GetComponent<Text>().text = "公历" + liuYaoBean.XGJQ.JQMC;
        Top.Find("jieqi1").GetComponent<Text>().text = liuYaoBean.SSJQ.JJSJ.DTSTR_CN;
        Top.Find("jieqi2").GetComponent<Text>().text = liuYaoBean.XGJQ.JJSJ.DTSTR_CN;
        // Each number is wrapped in rich-text color tags before its unit, so Month 3 becomes
        // "<color=#E01818>3</color>月".
        Top.Find("time1").GetComponent<Text>().text = "<color=#E01818>" + liuYaoBean.QGGL.Year + "</color>年" +
                                     "<color=#E01818>" + liuYaoBean.QGGL.Month + "</color>月" +
                                      "<color=#E01818>" + liuYaoBean.QGGL.Day + "</color>日" +
                                       "<color=#E01818>" + liuYaoBean.QGGL.Hour + "</color>时" +
                                        "<color=#E01818>" + liuYaoBean.QGGL.Minute + "</color>分";
        // The lunar month gets a "闰" prefix inside the same color tag when RYZT is true.
        Top.Find("time2").GetComponent<Text>().text = "<color=#E01818>" + liuYaoBean.QGNL.NLN + "</color>年" +
                                                    "<color=#E01818>" + (liuYaoBean.QGNL.RYZT ? "闰" : string.Empty) + liuYaoBean.QGNL.NLY + "</color>月" +
                                                     "<color=#E01818>" + liuYaoBean.QGNL.NLR + "</color>日" +
                                                      "<color=#E01818>" + liuYaoBean.QGNL.NLS + "</color>时";
        Top.Find("ganzhi").GetComponent<Text>().text = "<color=#E01818>" + liuYaoBean.MLBZ.NGZ + "</color>年" +
                                         "<color=#E01818>" + liuYaoBean.MLBZ.YGZ + "</color>月" +
                                          "<color=#E01818>" + liuYaoBean.MLBZ.RGZ + "</color>日" +
                                           "<color=#E01818>" + liuYaoBean.MLBZ.SGZ + "</color>时";
    }
    /// <summary>
    /// Every list in this method is indexed 0 to 5 with no length check, so each split must give at
    /// least six entries and guaList and bianGuaList must hold at least six values.
    /// </summary>
    public void setCenterData()
    {
        string[] fushenList = benGuaData[4].Split(',');
        // An entry equal to "无" is shown as a blank label; the shi-ying rows below follow the same
        // rule.
        Center.Find("fushen0").GetComponent<Text>().text = fushenList[0] == "无" ? string.Empty : fushenList[0];
        Center.Find("fushen1").GetComponent<Text>().text = fushenList[1] == "无" ? string.Empty : fushenList[1];
        Center.Find("fushen2").GetComponent<Text>().text = fushenList[2] == "无" ? string.Empty : fushenList[2];
        Center.Find("fushen3").GetComponent<Text>().text = fushenList[3] == "无" ? string.Empty : fushenList[3];
        Center.Find("fushen4").GetComponent<Text>().text = fushenList[4] == "无" ? string.Empty : fushenList[4];
        Center.Find("fushen5").GetComponent<Text>().text = fushenList[5] == "无" ? string.Empty : fushenList[5];
        // The six-spirit labels are looked up from the first character of the day ganzhi RGZ.
        string[] liushen = NativeData.liuyaoliushen(liuYaoBean.MLBZ.RGZ[0].ToString()).Split(',');
        Center.Find("liushen0").GetComponent<Text>().text = liushen[0];
        Center.Find("liushen1").GetComponent<Text>().text = liushen[1];
        Center.Find("liushen2").GetComponent<Text>().text = liushen[2];
        Center.Find("liushen3").GetComponent<Text>().text = liushen[3];
        Center.Find("liushen4").GetComponent<Text>().text = liushen[4];
        Center.Find("liushen5").GetComponent<Text>().text = liushen[5];
        // 动爻图片
        List<string> dongyaoList = new List<string>();
        // Each line value maps to a moving-line marker: 2 gives "gx_jx", 3 gives "gx_jo", any
        // other value the sentinel "0". For guaList [0,1,2,1,3,0] only dongyao2 and dongyao4 get
        // sprites.
        for (int i = 0; i < guaList.Count; i++)
        {
            if (guaList[i] == 2)
            {
                dongyaoList.Add("gx_jx");
            }
            else if (guaList[i] == 3)
            {
                dongyaoList.Add("gx_jo");
            }
            else
            {
                dongyaoList.Add("0");
            }
            
        }
        // For a sentinel row the image is left as it is; nothing is cleared.
        if (dongyaoList[0] != "0")
        {
            Center.Find("dongyao0").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", dongyaoList[0]);
        }
        if (dongyaoList[1] != "0")
        {
            Center.Find("dongyao1").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", dongyaoList[1]);
        }
        if (dongyaoList[2] != "0")
        {
            Center.Find("dongyao2").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", dongyaoList[2]);
        }
        if (dongyaoList[3] != "0")
        {
            Center.Find("dongyao3").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", dongyaoList[3]);
        }
        if (dongyaoList[4] != "0")
        {
            Center.Find("dongyao4").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", dongyaoList[4]);
        }
        if (dongyaoList[5] != "0")
        {
            Center.Find("dongyao5").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", dongyaoList[5]);
        }
        // 本卦数据
        Center.Find("gongwei1").GetComponent<Text>().text = benGuaData[1];
        Center.Find("guaming1").GetComponent<Text>().text = benGuaData[2];
        // Each line value picks its sprite from guaTuName by index, so 0 gives gx_syin and 3 gives
        // gx_lyang; a value above 3 throws.
        Center.Find("benguaimg0").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[0]]);
        Center.Find("benguaimg1").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[1]]);
        Center.Find("benguaimg2").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[2]]);
        Center.Find("benguaimg3").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[3]]);
        Center.Find("benguaimg4").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[4]]);
        Center.Find("benguaimg5").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[5]]);
        // From benGuaData, field 1 fills the palace label, 2 the name, 3 the shi-ying rows, 4 the
        // fushen rows and 5 the per-line labels.
        string[] shiyinglist = benGuaData[3].Split(',');
        Center.Find("benshiying0").GetComponent<Text>().text = shiyinglist[0] == "无" ? string.Empty : shiyinglist[0];
        Center.Find("benshiying1").GetComponent<Text>().text = shiyinglist[1] == "无" ? string.Empty : shiyinglist[1];
        Center.Find("benshiying2").GetComponent<Text>().text = shiyinglist[2] == "无" ? string.Empty : shiyinglist[2];
        Center.Find("benshiying3").GetComponent<Text>().text = shiyinglist[3] == "无" ? string.Empty : shiyinglist[3];
        Center.Find("benshiying4").GetComponent<Text>().text = shiyinglist[4] == "无" ? string.Empty : shiyinglist[4];
        Center.Find("benshiying5").GetComponent<Text>().text = shiyinglist[5] == "无" ? string.Empty : shiyinglist[5];
        string[] bengualist = benGuaData[5].Split(',');
        Center.Find("bengua0").GetComponent<Text>().text = bengualist[0];
        Center.Find("bengua1").GetComponent<Text>().text = bengualist[1];
        Center.Find("bengua2").GetComponent<Text>().text = bengualist[2];
        Center.Find("bengua3").GetComponent<Text>().text = bengualist[3];
        Center.Find("bengua4").GetComponent<Text>().text = bengualist[4];
        Center.Find("bengua5").GetComponent<Text>().text = bengualist[5];
        // 变卦数据
        Center.Find("gongwei2").GetComponent<Text>().text = bianGuaData[0];
        Center.Find("guaming2").GetComponent<Text>().text = bianGuaData[1];
        Center.Find("bianguaimg0").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[0]]);
        Center.Find("bianguaimg1").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[1]]);
        Center.Find("bianguaimg2").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[2]]);
        Center.Find("bianguaimg3").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[3]]);
        Center.Find("bianguaimg4").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[4]]);
        Center.Find("bianguaimg5").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[5]]);
        string[] bianshiyinglist = bianGuaData[2].Split(',');
        Center.Find("bianshiying0").GetComponent<Text>().text = bianshiyinglist[0] == "无" ? string.Empty : bianshiyinglist[0];
        Center.Find("bianshiying1").GetComponent<Text>().text = bianshiyinglist[1] == "无" ? string.Empty : bianshiyinglist[1];
        Center.Find("bianshiying2").GetComponent<Text>().text = bianshiyinglist[2] == "无" ? string.Empty : bianshiyinglist[2];
        Center.Find("bianshiying3").GetComponent<Text>().text = bianshiyinglist[3] == "无" ? string.Empty : bianshiyinglist[3];
        Center.Find("bianshiying4").GetComponent<Text>().text = bianshiyinglist[4] == "无" ? string.Empty : bianshiyinglist[4];
        Center.Find("bianshiying5").GetComponent<Text>().text = bianshiyinglist[5] == "无" ? string.Empty : bianshiyinglist[5];
        string[] bianualist = bianGuaData[3].Split(',');
        Center.Find("biangua0").GetComponent<Text>().text = bianualist[0];
        Center.Find("biangua1").GetComponent<Text>().text = bianualist[1];
        Center.Find("biangua2").GetComponent<Text>().text = bianualist[2];
        Center.Find("biangua3").GetComponent<Text>().text = bianualist[3];
        Center.Find("biangua4").GetComponent<Text>().text = bianualist[4];
        Center.Find("biangua5").GetComponent<Text>().text = bianualist[5];
    }
    public void setBottomData()
    {
        // The day-void label is looked up from the whole day ganzhi string.
        Bottom.Find("kongwang").GetComponent<Text>().text = "日空：" + NativeData.kongwangcha(liuYaoBean.MLBZ.RGZ);
        // Field 0 of the original chart is split into six per-line values; each row joins a fixed
        // line name with two lookups that pair that value with the day stem (RGZ character 0) and
        // the day branch (character 1).
        string[] bengualist = benGuaData[0].Split(',');
        var tianganlist = liuYaoBean.MLBZ.RGZ[0].ToString();
        var dizhilist = liuYaoBean.MLBZ.RGZ[1].ToString();
        Bottom.Find("shensha0").GetComponent<Text>().text = "初爻" + "  " + NativeData.bazishensha_tiangan(tianganlist, bengualist[0]) + " " + NativeData.bazishensha_dizhi(dizhilist, bengualist[0]);
        Bottom.Find("shensha1").GetComponent<Text>().text = "二爻" + "  " + NativeData.bazishensha_tiangan(tianganlist, bengualist[1]) + " " + NativeData.bazishensha_dizhi(dizhilist, bengualist[1]);
        Bottom.Find("shensha2").GetComponent<Text>().text = "三爻" + "  " + NativeData.bazishensha_tiangan(tianganlist, bengualist[2]) + " " + NativeData.bazishensha_dizhi(dizhilist, bengualist[2]);
        Bottom.Find("shensha3").GetComponent<Text>().text = "四爻" + "  " + NativeData.bazishensha_tiangan(tianganlist, bengualist[3]) + " " + NativeData.bazishensha_dizhi(dizhilist, bengualist[3]);
        Bottom.Find("shensha4").GetComponent<Text>().text = "五爻" + "  " + NativeData.bazishensha_tiangan(tianganlist, bengualist[4]) + " " + NativeData.bazishensha_dizhi(dizhilist, bengualist[4]);
        Bottom.Find("shensha5").GetComponent<Text>().text = "上爻" + "  " + NativeData.bazishensha_tiangan(tianganlist, bengualist[5]) + " " + NativeData.bazishensha_dizhi(dizhilist, bengualist[5]);
    }
    public void setJieGuaData()
    {
        // The original hexagram's interpretation reads benGuaData field 6 for the type, 2 for the
        // name, the first two comma-split parts of 7, then 8, 10 and 9 for the guaci, guayi and
        // tuiduan texts in that order.
        ZhuGua.Find("info/guatype").GetComponent<Text>().text = benGuaData[6];
        ZhuGua.Find("info/guaimg0").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[0]]);
        ZhuGua.Find("info/guaimg1").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[1]]);
        ZhuGua.Find("info/guaimg2").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[2]]);
        ZhuGua.Find("info/guaimg3").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[3]]);
        ZhuGua.Find("info/guaimg4").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[4]]);
        ZhuGua.Find("info/guaimg5").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[guaList[5]]);
        ZhuGua.Find("info/guaming").GetComponent<Text>().text = benGuaData[2];
        ZhuGua.Find("info/yixiang1").GetComponent<Text>().text = benGuaData[7].Split(',')[0];
        ZhuGua.Find("info/yixiang2").GetComponent<Text>().text = benGuaData[7].Split(',')[1];
        ZhuGua.Find("guaci/Text").GetComponent<Text>().text = benGuaData[8];
        ZhuGua.Find("guayi/Text").GetComponent<Text>().text = benGuaData[10];
        ZhuGua.Find("tuiduan/Text").GetComponent<Text>().text = benGuaData[9];


        // The changed side reads bianGuaData2 rather than bianGuaData, since only the standalone
        // chart has fields 6 to 10.
        BianGua.Find("info/guatype").GetComponent<Text>().text = bianGuaData2[6];
        BianGua.Find("info/guaimg0").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[0]]);
        BianGua.Find("info/guaimg1").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[1]]);
        BianGua.Find("info/guaimg2").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[2]]);
        BianGua.Find("info/guaimg3").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[3]]);
        BianGua.Find("info/guaimg4").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[4]]);
        BianGua.Find("info/guaimg5").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", guaTuName[bianGuaList[5]]);
        BianGua.Find("info/guaming").GetComponent<Text>().text = bianGuaData2[2];
        BianGua.Find("info/yixiang1").GetComponent<Text>().text = bianGuaData2[7].Split(',')[0];
        BianGua.Find("info/yixiang2").GetComponent<Text>().text = bianGuaData2[7].Split(',')[1];
        BianGua.Find("guaci/Text").GetComponent<Text>().text = bianGuaData2[8];
        BianGua.Find("guayi/Text").GetComponent<Text>().text = bianGuaData2[10];
        BianGua.Find("tuiduan/Text").GetComponent<Text>().text = bianGuaData2[9];
        // The ZhuGua layout is recomputed at once so its size matches the text just set.
        LayoutRebuilder.ForceRebuildLayoutImmediate(ZhuGua.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(ZhuGua.GetComponent<RectTransform>());
    }
    /// <summary>
    /// The reply is not read here; the screen view binds both route names to HandleSaveData.
    /// </summary>
    private void SaveGuaData()
    {
        var uid = UserData.instance.UserId;
        // 起卦时间
        int year = liuYaoBean.QGGL.Year;
        int month = liuYaoBean.QGGL.Month;
        int day = liuYaoBean.QGGL.Day;
        int hour = liuYaoBean.QGGL.Hour;
        int minute = liuYaoBean.QGGL.Minute;
        int second = liuYaoBean.QGGL.Second;

        // QGMC is the original hexagram's name, and QGBM is the same digit string charted in Init,
        // for example "101100".
        string QGMC = benGuaData[2];
        string SQSX = UserData.instance.ZhanBuType;
        string QGBM = string.Empty;
        foreach (var item in benGuaList)
        {
            QGBM += item;
        }
        // WsqgType 0 posts to the six-line route and 1 to the plum-blossom route; any other value
        // sends nothing, so no reply or toast follows. Only SQSX passes through
        // Uri.EscapeDataString; the other values go into the body as they are.
        if (UserData.instance.WsqgType == 0)
        {
            MonoSingleton<HttpHelper>.instance.RequestPost("qg/SaveLiuYaoZhanBuData", $"Uid={uid}&year={year}&month={month}&day={day}&hour={hour}&minute={minute}&second={second}&QGBM={QGBM}&QGMC={QGMC}&SQSX={Uri.EscapeDataString(SQSX)}");
        }
        if (UserData.instance.WsqgType == 1)
        {
            MonoSingleton<HttpHelper>.instance.RequestPost("qg/SaveMeiHuaYiShuData", $"Uid={uid}&year={year}&month={month}&day={day}&hour={hour}&minute={minute}&second={second}&QGBM={QGBM}&QGMC={QGMC}&SQSX={Uri.EscapeDataString(SQSX)}");
        }
        
    }
    /// <summary>
    /// ReturnCode 0 is success: toast, then open the divination records; any other code only
    /// toasts the server message and stays on this screen.
    /// </summary>
    public void HandleSaveData(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                //成功
                CommonUtil.Toast("保存成功");
                CommonUtil.NextPage("ZhanBuJiLu");
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// Destroy, Close and Update only call the AWindow versions and add no behaviour.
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
}
