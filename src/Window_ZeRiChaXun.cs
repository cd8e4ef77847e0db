/*
 * Turns the preset date-selection categories in ZeRiList into buttons and lets the user pick a
 * date range (plus optional birth dates) for one category. Each category button opens DateDialog
 * and sets the shared state index_i, index_j and the date strings. The Yi and Ji tabs set
 * YiJiFlag. Pressing Sure posts a check request, and HandleGetIsBuyZeRuChaXun acts on its
 * ApiResult: it either validates the inputs and runs the JianTingXianCheng coroutine, or offers a
 * purchase through BuyZeRiChaXun and HandleBuyZeRiChaXun. The coroutine matches each day of the
 * range against the 宜忌 table, stores the matches and the choices on UserData, and opens
 * ZeRiListPage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BDFramework.ResourceMgr;
using BDFramework.UI;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

[UI(59, "Windows/ZeRiChaXun")]
public class Window_ZeRiChaXun : AWindow
{
    /// <summary>
    /// Each field is bound to the prefab child named in its path. The Dialog_Start…Dialog_WomanDate
    /// Texts are also looked up for a UIMessageButton when a category is clicked, so those children
    /// must carry both a Text and a UIMessageButton.
    /// </summary>
    [TransformPath("StatusBar")] public RawImage StatusBar;
    [TransformPath("TitleBar")]                            public RawImage        TitleBar;
    [TransformPath("TitleBar/back")]                       public UIMessageButton btn_back;
    [TransformPath("ChaYi")]                               public UIMessageButton ChaYi;
    [TransformPath("ChaJi")]                               public UIMessageButton ChaJi;
    [TransformPath("Line")]                                public Transform       Line;
    [TransformPath("ScrollView/Viewport/Content")]         public Transform       Content;
    /// <summary>
    /// Item serves only as a template. Init clones it once per ZeRiList group, activates the clone
    /// and parents it under Content.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Item")]            public Transform       Item;
    /// <summary>
    /// The dialog's child at index 1 must hold a RectTransform, because the category click handler
    /// force-rebuilds that child's layout after toggling rows.
    /// </summary>
    [TransformPath("DateDialog")]                          public Transform       DateDialog;
    [TransformPath("DateDialog/Close")]                    public UIMessageButton Dialog_Close;
    [TransformPath("DateDialog/BG/Name/Text")]             public Text            Dialog_Name;
    [TransformPath("DateDialog/BG/JainJie")]               public Text            Dialog_JainJie;
    [TransformPath("DateDialog/BG/Start/date")]            public Text            Dialog_Start;
    [TransformPath("DateDialog/BG/End/date")]              public Text            Dialog_End;
    [TransformPath("DateDialog/BG/Birth/date")]            public Text            Dialog_Birth;
    [TransformPath("DateDialog/BG/ManDate/date")]          public Text            Dialog_ManDate;
    [TransformPath("DateDialog/BG/WomanDate/date")]        public Text            Dialog_WomanDate;
    [TransformPath("DateDialog/BG/UseBaZi")]               public Toggle          Dialog_UseBaZi;
    [TransformPath("DateDialog/BG/Sure")]                  public UIMessageButton Dialog_Sure;

    public Window_ZeRiChaXun(string path) : base(path)
    {
    }

    /// <summary>
    /// 1 means "match the day's YS list" and 2 means "match its JS list". ClickYi and ClickJi set
    /// the value, and JianTingXianCheng reads it. Starting at 1 makes Yi the default tab.
    /// </summary>
    private int    YiJiFlag = 1;
    /// <summary>
    /// These are the group index and the entry index of the last clicked category. They index the
    /// parallel type/value arrays of ZeRiList, and index_i == 0 (the first group) switches the
    /// dialog to man and woman birth rows.
    /// </summary>
    private int    index_i, index_j;
    /// <summary>
    /// These hold unpadded "Year-Month-Day" strings built by the picker callbacks, such as
    /// "2021-3-5". HandleGetIsBuyZeRuChaXun reads them with DateTime.Parse.
    /// </summary>
    private string startDate = string.Empty;
    private string endDate   = string.Empty;
    /// <summary>
    /// These three strings carry "Year-Month-Day H:0", and JianTingXianCheng parses all of them
    /// whether or not 八字 is used. Each category click therefore resets them to a fixed parseable
    /// date.
    /// </summary>
    private string birthDate = string.Empty;
    private string manDate   = string.Empty;
    private string womanDate = string.Empty;

    private List<ZeRiChaXunData> DateList;

    /// <summary>
    /// Each group's type and value arrays are parallel: type[j] is the label shown on the button,
    /// and value[j] is the key used for the database and for matching days. Both arrays must stay
    /// the same length and in the same order. Values may repeat (several labels map to "结婚", two
    /// to "扫舍"); labels do not.
    /// </summary>
    public static List<ZeRiType> ZeRiList = new List<ZeRiType>()
    {
        new ZeRiType("婚姻", new[] {"结婚大典", "安床", "求婚", "商定亲事", "会亲家", "换盅"}, new[] {"嫁娶", "安床", "纳采", "结婚", "结婚", "结婚"}),
        new ZeRiType("生活", new[] {"求医治病", "逛街买衣", "清扫房屋", "整手足甲", "酿酒发酵", "会亲友", "搬家", "入宅", "出行", "买房", "买车", "安碓", "收养", "入学", "针灸", "理发", "扫舍", "伐木", "栽种", "牧养", "取鱼", "纳畜", "打猎", "除虫"}, new[] {"求医疗病", "裁衣", "扫舍", "整手足甲", "酝酿", "会亲友", "移徙", "入宅", "出行", "修置产室", "经络", "安碓", "进人口", "入学", "针刺", "剃头", "扫舍", "伐木", "栽种", "牧养", "取鱼", "纳畜", "畋猎", "捕捉"}),
        new ZeRiType("建筑", new[] {"动土", "破土", "开渠", "穿井", "修造", "鼓铸", "筑堤", "竖柱上梁", "补垣", "平治道涂", "修饰垣墙", "修仓库", "破屋坏垣", "补垣塞穴", "翻修屋顶"}, new[] {"动土", "破土", "开渠", "穿井", "修造", "鼓铸", "筑堤", "竖柱", "补垣", "平治道涂", "修饰垣墙", "修仓库", "破屋坏垣", "补垣塞穴", "苫盖"}),
        new ZeRiType("工商", new[] {"开市", "立券交易", "纳财", "出货", "上官赴任", "基层视察", "策划提案", "上册受封", "开仓库"}, new[] {"开市", "立券交易", "纳财", "出货财", "上官赴任", "临政亲民", "上表章", "上册受封", "开仓库"}),
        new ZeRiType("祭祀", new[] {"祭祀", "沐浴", "祈福", "安葬", "启攒", "求嗣", "就职典礼"}, new[] {"祭祀", "沐浴", "祈福", "安葬", "启攒", "求嗣", "袭爵受封"})
    };

    /// <summary>
    /// Init assigns this field, so it refers to the most recently initialised instance of the
    /// window.
    /// </summary>
    public static Window_ZeRiChaXun _thisPage = null;

    #region 重载方法

    /// <summary>
    /// Init applies the skin color and wires the tabs and the back button. It then builds one Item
    /// clone per ZeRiList group, with one button per entry in that group's type array. Most of the
    /// dialog's wiring happens inside each button's click handler, so it is redone every time a
    /// category is opened.
    /// </summary>
    public override void Init()
    {
        _thisPage = this;

        base.Init();

        // The skin color comes from the "SkinColor" PlayerPrefs key. The hex default is used only
        // when that key is absent.
        Color skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        StatusBar.color = skinColor;
        TitleBar.color  = skinColor;
        Line.GetComponent<RawImage>().color = skinColor;

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        // Both tabs receive a null message. The handlers ignore it and only change colors, the
        // underline position and YiJiFlag.
        ChaYi.AddClickEvent(ClickYi, null);
        ChaJi.AddClickEvent(ClickJi, null);

        for (int i = 0; i < ZeRiList.Count; i++)
        {
            // Cloning happens once per group. With the five groups in ZeRiList, Content ends up
            // with five children, in list order.
            Transform item = UnityEngine.Object.Instantiate<Transform>(Item);
            item.Find("Title").GetComponent<Text>().text = ZeRiList[i].title;

            // The "type" child is itself a button template that is cloned per entry. The clones go
            // under "Types", while the template stays where it is.
            Transform type  = item.Find("type");
            Transform types = item.Find("Types");

            for (int j = 0; j < ZeRiList[i].type.Length; j++)
            {
                Transform t = UnityEngine.Object.Instantiate<Transform>(type);
                t.GetChild(0).GetComponent<Text>().text = ZeRiList[i].type[j];

                // The handler learns which entry was clicked from the message string i+","+j,
                // passed below, rather than by capturing the loop variables. A C# for-loop
                // variable is shared across iterations, so a captured i would read its final
                // value. For example, the 安床 button in the first group carries "0,1", which gives
                // index_i=0 and index_j=1, and ZeRiList[0].value[1] is "安床".
                t.GetComponent<UIMessageButton>().AddClickEvent((obj) =>
                {
                    string   strs   = obj.ToString();
                    string[] values = strs.Split(',');
                    index_i = int.Parse(values[0]);
                    index_j = int.Parse(values[1]);

                    // Opening a category clears the previous range. Without this, Sure could reuse
                    // dates picked for another category.
                    startDate = string.Empty;
                    endDate = string.Empty;

                    birthDate = "2020-11-11";
                    manDate   = "2020-11-11";
                    womanDate = "2020-11-11";
                    DateList = new List<ZeRiChaXunData>();

                    // The placeholder text set here also acts as the "not chosen" marker.
                    // HandleGetIsBuyZeRuChaXun compares each label against this exact string, so
                    // the two must stay identical.
                    Dialog_Start.color     = CommonUtil.HexToColor("888888");
                    Dialog_End.color       = CommonUtil.HexToColor("888888");
                    Dialog_Birth.color     = CommonUtil.HexToColor("888888");
                    Dialog_ManDate.color   = CommonUtil.HexToColor("888888");
                    Dialog_WomanDate.color = CommonUtil.HexToColor("888888");

                    Dialog_Start.text     = "请选择日期";
                    Dialog_End.text       = "请选择日期";
                    Dialog_Birth.text     = "请选择日期";
                    Dialog_ManDate.text   = "请选择日期";
                    Dialog_WomanDate.text = "请选择日期";

                    // The dialog is shown before its contents are filled. All of the following
                    // steps run in the same click, before the next frame is drawn.
                    DateDialog.gameObject.SetActive(true);

                    // The database is queried with the value wrapped in single quotes, for example
                    // "'嫁娶'". The dictionary it returns is then indexed with the unquoted value,
                    // so that key must be present or the indexer throws KeyNotFoundException.
                    Dictionary<string, string> TotalYiJi = DbData.GetYiJiJieShi($"'{ZeRiList[index_i].value[index_j]}'");

                    Dialog_Name.text    = ZeRiList[index_i].type[index_j];
                    Dialog_JainJie.text = TotalYiJi[ZeRiList[index_i].value[index_j]];

                    // The rows toggled here are the parents of the date Texts. The first group
                    // uses separate man and woman birth rows, and every other group uses a single
                    // birth row. Either set is visible only while the 八字 toggle is on.
                    if (index_i == 0)
                    {
                        Dialog_Birth.transform.parent.gameObject.SetActive(false);
                        if (Dialog_UseBaZi.isOn)
                        {
                            Dialog_ManDate.transform.parent.gameObject.SetActive(true);
                            Dialog_WomanDate.transform.parent.gameObject.SetActive(true);
                        }
                        else
                        {
                            Dialog_ManDate.transform.parent.gameObject.SetActive(false);
                            Dialog_WomanDate.transform.parent.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        Dialog_ManDate.transform.parent.gameObject.SetActive(false);
                        Dialog_WomanDate.transform.parent.gameObject.SetActive(false);
                        if (Dialog_UseBaZi.isOn)
                        {
                            Dialog_Birth.transform.parent.gameObject.SetActive(true);
                        }
                        else
                        {
                            Dialog_Birth.transform.parent.gameObject.SetActive(false);
                        }
                    }

                    // This handler runs on every category click. Earlier toggle listeners are
                    // therefore removed first; otherwise each opening would add one more copy.
                    Dialog_UseBaZi.onValueChanged.RemoveAllListeners();
                    // This listener repeats the visibility rule above for live toggling. It reads
                    // the index_i field at the moment the toggle changes, so it follows the
                    // category opened last.
                    Dialog_UseBaZi.onValueChanged.AddListener((value) =>
                    {
                        if (value == true)
                        {
                            if (index_i == 0)
                            {
                                Dialog_ManDate.transform.parent.gameObject.SetActive(true);
                                Dialog_WomanDate.transform.parent.gameObject.SetActive(true);
                            }
                            else
                            {
                                Dialog_Birth.transform.parent.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            if (index_i == 0)
                            {
                                Dialog_ManDate.transform.parent.gameObject.SetActive(false);
                                Dialog_WomanDate.transform.parent.gameObject.SetActive(false);
                            }
                            else
                            {
                                Dialog_Birth.transform.parent.gameObject.SetActive(false);
                            }
                        }
                    });

                    // Clearing every dialog button before adding new handlers keeps each button at
                    // exactly one handler per opening. Without it, Sure would post one request per
                    // past opening.
                    Dialog_Close.GetComponent<UIMessageButton>().RemoveClickEvents();
                    Dialog_Start.GetComponent<UIMessageButton>().RemoveClickEvents();
                    Dialog_End.GetComponent<UIMessageButton>().RemoveClickEvents();
                    Dialog_Birth.GetComponent<UIMessageButton>().RemoveClickEvents();
                    Dialog_ManDate.GetComponent<UIMessageButton>().RemoveClickEvents();
                    Dialog_WomanDate.GetComponent<UIMessageButton>().RemoveClickEvents();
                    Dialog_Sure.GetComponent<UIMessageButton>().RemoveClickEvents();

                    // Closing only hides the dialog. The index and date fields keep their values
                    // until another category is clicked.
                    Dialog_Close.GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        DateDialog.gameObject.SetActive(false);
                    });

                    // A new picker is created per click, and its callback is assigned before Init,
                    // so the callback is in place when the picker reports a choice.
                    Dialog_Start.GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();
                        chooseGongNongLi.GainDataAction = () =>
                        {
                            // In the lunar branch, year, month, day and the leap-month flag are
                            // converted by GongNongLiZhuanHuan, and startDate stores the resulting
                            // solar date. The label, however, shows the picker's own lunar fields,
                            // so the text the user sees and the value used for the search can
                            // differ.
                            if (chooseGongNongLi.SelectedRiLi == "农历")
                            {
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(int.Parse(chooseGongNongLi.nSelectedYear), chooseGongNongLi.nSelectedMonth2, chooseGongNongLi.nSelectedDay2, chooseGongNongLi.isRunYue);
                                startDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day;
                                Dialog_Start.color = CommonUtil.HexToColor("323232");
                                Dialog_Start.text =
                                    $"{chooseGongNongLi.nSelectedYear}年{chooseGongNongLi.nSelectedMonth}月{chooseGongNongLi.nSelectedDay}{chooseGongNongLi.nSelectedHour}时{chooseGongNongLi.nSelectedMinute}分";
                            }
                            else
                            {
                                // In the solar branch, a "Y-M-D" string is built from the picker's
                                // fields and parsed with Convert.ToDateTime. It is then passed
                                // through GongNongLiZhuanHuan so that both branches produce
                                // startDate from ztg.Date.
                                string      DateTimeString = chooseGongNongLi.gSelectedYear + "-" + chooseGongNongLi.gSelectedMonth + "-" + chooseGongNongLi.gSelectedDay;
                                DateTime    Times          = Convert.ToDateTime(DateTimeString);
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(Times);
                                startDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day;
                                Dialog_Start.color = CommonUtil.HexToColor("323232");
                                Dialog_Start.text =
                                    $"{chooseGongNongLi.gSelectedYear}年{chooseGongNongLi.gSelectedMonth}月{chooseGongNongLi.gSelectedDay}日{chooseGongNongLi.gSelectedHour}时{chooseGongNongLi.gSelectedMinute}分";
                            }
                        };
                        chooseGongNongLi.Init(Transform);
                    });

                    // This handler follows the same steps as the start picker but fills endDate
                    // and Dialog_End. A change to one of the two should be mirrored in the other.
                    Dialog_End.GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();
                        chooseGongNongLi.GainDataAction = () =>
                        {
                            if (chooseGongNongLi.SelectedRiLi == "农历")
                            {
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(int.Parse(chooseGongNongLi.nSelectedYear), chooseGongNongLi.nSelectedMonth2, chooseGongNongLi.nSelectedDay2, chooseGongNongLi.isRunYue);
                                endDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day;
                                Dialog_End.color = CommonUtil.HexToColor("323232");
                                Dialog_End.text =
                                    $"{chooseGongNongLi.nSelectedYear}年{chooseGongNongLi.nSelectedMonth}月{chooseGongNongLi.nSelectedDay}{chooseGongNongLi.nSelectedHour}时{chooseGongNongLi.nSelectedMinute}分";
                            }
                            else
                            {
                                string      DateTimeString = chooseGongNongLi.gSelectedYear + "-" + chooseGongNongLi.gSelectedMonth + "-" + chooseGongNongLi.gSelectedDay;
                                DateTime    Times          = Convert.ToDateTime(DateTimeString);
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(Times);
                                endDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day;
                                Dialog_End.color = CommonUtil.HexToColor("323232");
                                Dialog_End.text =
                                    $"{chooseGongNongLi.gSelectedYear}年{chooseGongNongLi.gSelectedMonth}月{chooseGongNongLi.gSelectedDay}日{chooseGongNongLi.gSelectedHour}时{chooseGongNongLi.gSelectedMinute}分";
                            }
                        };
                        chooseGongNongLi.Init(Transform);
                    });

                    // Birth times add an hour part to the date. The minute is always written as 0,
                    // and the selected minute appears only in the label.
                    Dialog_Birth.GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();
                        chooseGongNongLi.GainDataAction = () =>
                        {
                            if (chooseGongNongLi.SelectedRiLi == "农历")
                            {
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(int.Parse(chooseGongNongLi.nSelectedYear), chooseGongNongLi.nSelectedMonth2, chooseGongNongLi.nSelectedDay2, chooseGongNongLi.isRunYue);
                                // For a lunar choice, the last character of nSelectedHour is
                                // dropped before ":0" is appended, so the hour text is expected to
                                // carry a one-character suffix. The solar branch uses
                                // gSelectedHour as is. For example, solar hour "8" gives
                                // "2020-11-11 8:0".
                                birthDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day + " " + chooseGongNongLi.nSelectedHour.Substring(0, chooseGongNongLi.nSelectedHour.Length - 1) + ":0";
                                Dialog_Birth.color = CommonUtil.HexToColor("323232");
                                Dialog_Birth.text =
                                    $"{chooseGongNongLi.nSelectedYear}年{chooseGongNongLi.nSelectedMonth}月{chooseGongNongLi.nSelectedDay}{chooseGongNongLi.nSelectedHour}时{chooseGongNongLi.nSelectedMinute}分";
                            }
                            else
                            {
                                string      DateTimeString = chooseGongNongLi.gSelectedYear + "-" + chooseGongNongLi.gSelectedMonth + "-" + chooseGongNongLi.gSelectedDay;
                                DateTime    Times          = Convert.ToDateTime(DateTimeString);
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(Times);
                                birthDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day + " " + chooseGongNongLi.gSelectedHour + ":0";
                                Dialog_Birth.color = CommonUtil.HexToColor("323232");
                                Dialog_Birth.text =
                                    $"{chooseGongNongLi.gSelectedYear}年{chooseGongNongLi.gSelectedMonth}月{chooseGongNongLi.gSelectedDay}日{chooseGongNongLi.gSelectedHour}时{chooseGongNongLi.gSelectedMinute}分";
                            }
                        };
                        chooseGongNongLi.Init(Transform);
                    });

                    // This handler builds the man's birth time in the same way as Dialog_Birth and
                    // stores it in manDate. The row is shown only for the first group.
                    Dialog_ManDate.GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();
                        chooseGongNongLi.GainDataAction = () =>
                        {
                            if (chooseGongNongLi.SelectedRiLi == "农历")
                            {
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(int.Parse(chooseGongNongLi.nSelectedYear), chooseGongNongLi.nSelectedMonth2, chooseGongNongLi.nSelectedDay2, chooseGongNongLi.isRunYue);
                                manDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day + " " + chooseGongNongLi.nSelectedHour.Substring(0, chooseGongNongLi.nSelectedHour.Length - 1) + ":0";
                                Dialog_ManDate.color = CommonUtil.HexToColor("323232");
                                Dialog_ManDate.text =
                                    $"{chooseGongNongLi.nSelectedYear}年{chooseGongNongLi.nSelectedMonth}月{chooseGongNongLi.nSelectedDay}{chooseGongNongLi.nSelectedHour}时{chooseGongNongLi.nSelectedMinute}分";
                            }
                            else
                            {
                                string      DateTimeString = chooseGongNongLi.gSelectedYear + "-" + chooseGongNongLi.gSelectedMonth + "-" + chooseGongNongLi.gSelectedDay;
                                DateTime    Times          = Convert.ToDateTime(DateTimeString);
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(Times);
                                manDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day + " " + chooseGongNongLi.gSelectedHour + ":0";
                                Dialog_ManDate.color = CommonUtil.HexToColor("323232");
                                Dialog_ManDate.text =
                                    $"{chooseGongNongLi.gSelectedYear}年{chooseGongNongLi.gSelectedMonth}月{chooseGongNongLi.gSelectedDay}日{chooseGongNongLi.gSelectedHour}时{chooseGongNongLi.gSelectedMinute}分";
                            }
                        };
                        chooseGongNongLi.Init(Transform);
                    });

                    // This handler builds the woman's birth time in the same way as Dialog_Birth
                    // and stores it in womanDate. The row is shown only for the first group.
                    Dialog_WomanDate.GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();
                        chooseGongNongLi.GainDataAction = () =>
                        {
                            if (chooseGongNongLi.SelectedRiLi == "农历")
                            {
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(int.Parse(chooseGongNongLi.nSelectedYear), chooseGongNongLi.nSelectedMonth2, chooseGongNongLi.nSelectedDay2, chooseGongNongLi.isRunYue);
                                womanDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day + " " + chooseGongNongLi.nSelectedHour.Substring(0, chooseGongNongLi.nSelectedHour.Length - 1) + ":0";
                                Dialog_WomanDate.color = CommonUtil.HexToColor("323232");
                                Dialog_WomanDate.text =
                                    $"{chooseGongNongLi.nSelectedYear}年{chooseGongNongLi.nSelectedMonth}月{chooseGongNongLi.nSelectedDay}{chooseGongNongLi.nSelectedHour}时{chooseGongNongLi.nSelectedMinute}分";
                            }
                            else
                            {
                                string      DateTimeString = chooseGongNongLi.gSelectedYear + "-" + chooseGongNongLi.gSelectedMonth + "-" + chooseGongNongLi.gSelectedDay;
                                DateTime    Times          = Convert.ToDateTime(DateTimeString);
                                GongNongLiZhuanHuan ztg = new GongNongLiZhuanHuan(Times);
                                womanDate = ztg.Date.Year + "-" +
                                       ztg.Date.Month + "-" +
                                       ztg.Date.Day + " " + chooseGongNongLi.gSelectedHour + ":0";
                                Dialog_WomanDate.color = CommonUtil.HexToColor("323232");
                                Dialog_WomanDate.text =
                                    $"{chooseGongNongLi.gSelectedYear}年{chooseGongNongLi.gSelectedMonth}月{chooseGongNongLi.gSelectedDay}日{chooseGongNongLi.gSelectedHour}时{chooseGongNongLi.gSelectedMinute}分";
                            }
                        };
                        chooseGongNongLi.Init(Transform);
                    });

                    // Sure does not validate anything. It only shows a notice and posts the check,
                    // and the input checks run only when the result is handled with ReturnCode 0.
                    Dialog_Sure.GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        ConnecteManager.ShowNotice("正在计算相关数据");
                        GetIsBuyZeRuChaXun();
                    });

                    //解决dialog刷新问题
                    LayoutRebuilder.ForceRebuildLayoutImmediate(DateDialog.transform.GetChild(1).GetComponent<RectTransform>());
                }, i + "," + j);

                // Passing false to SetParent keeps the clone's local layout values, so it is sized
                // by the Types container instead of keeping its world position.
                t.gameObject.SetActive(true);
                t.SetParent(types, false);
            }

            // The group clone is added under Content after all of its entry buttons have been
            // attached.
            item.gameObject.SetActive(true);
            item.SetParent(Content, false);
        }
    }

    /// <summary>
    /// The underline moves to x = -180 over 0.3 s via DOTween, and the Yi tab and every group title
    /// take the Yi color. Each Content child's first child is assumed to be its Title Text.
    /// </summary>
    void ClickYi(object _Message)
    {
        Line.DOLocalMoveX(-180, 0.3f);

        Color yiColor = CommonUtil.HexToColor("167330");
        ChaYi.GetComponent<Text>().color = yiColor;
        ChaJi.GetComponent<Text>().color = CommonUtil.HexToColor("323232");

        // Only groups already under Content are recolored. Init creates them with the template's
        // color, so this runs only when the tab is tapped.
        for (int i = 0; i < Content.childCount; i++)
        {
            Content.GetChild(i).GetChild(0).GetComponent<Text>().color = yiColor;
        }

        YiJiFlag = 1;
    }

    /// <summary>
    /// This mirrors ClickYi: the underline moves to x = +180, and the Ji color is applied to the
    /// tab and the titles. YiJiFlag becomes 2, so later searches match the day's JS list.
    /// </summary>
    void ClickJi(object _message)
    {
        Line.DOLocalMoveX(180, 0.3f);

        Color jiColor = CommonUtil.HexToColor("e81123");
        ChaYi.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
        ChaJi.GetComponent<Text>().color = jiColor;

        for (int i = 0; i < Content.childCount; i++)
        {
            Content.GetChild(i).GetChild(0).GetComponent<Text>().color = jiColor;
        }

        YiJiFlag = 2;
    }

    /// <summary>
    /// The only field posted is the user id, sent as a form-style body.
    /// </summary>
    void GetIsBuyZeRuChaXun()
    {
        string ClintData = $"Uid={UserData.instance.UserId}";
        HttpHelper.instance.RequestPost("jc/GetIsBuyZeRiChaXun", ClintData);
    }

    /// <summary>
    /// On ReturnCode 0, the handler validates the dialog and starts the search. On 1, it shows the
    /// purchase dialog, and any other code shows the server message. The offline notice is hidden
    /// first, so it is hidden even when a validation check returns early.
    /// </summary>
    public void HandleGetIsBuyZeRuChaXun(ApiResult data)
    {
        ConnecteManager.OffLineNotice.SetActive(false);
        switch (data.ReturnCode)
        {
            case 0:
                // The checks run in a fixed order (start, end, then birth data only when 八字 is
                // on), and only the first missing field is reported. Which birth rows are required
                // depends on index_i, exactly as for their visibility.
                if (Dialog_Start.text == "请选择日期")
                {
                    CommonUtil.Toast("请选择开始时间");
                    return;
                }

                if (Dialog_End.text == "请选择日期")
                {
                    CommonUtil.Toast("请选择结束时间");
                    return;
                }

                if (Dialog_UseBaZi.isOn)
                {
                    if (index_i == 0)
                    {
                        if (Dialog_ManDate.text == "请选择日期")
                        {
                            CommonUtil.Toast("请选择男方生辰");
                            return;
                        }

                        if (Dialog_WomanDate.text == "请选择日期")
                        {
                            CommonUtil.Toast("请选择女方生辰");
                            return;
                        }
                    }
                    else
                    {
                        if (Dialog_Birth.text == "请选择日期")
                        {
                            CommonUtil.Toast("请选择出生日期");
                            return;
                        }
                    }
                }

                // The day count is read from result[0]. JianTingXianCheng visits result[0] + 1
                // dates starting at start, so both ends of the range are included.
                DateTime start  = DateTime.Parse(startDate);
                DateTime then   = DateTime.Parse(endDate);
                int[]    result = CommonUtil.CalculationDate(start, then, CommonUtil.diffResultFormat.dd);
                //检验时间
                Debug.LogError("天数" + result[0]);
                // An inverted range is rejected before the 365-day limit is tested. Either
                // rejection leaves the dialog open with its values intact.
                if (start > then)
                {
                    CommonUtil.Toast("开始时间大于结束时间");
                }
                else if (result[0] > 365)
                {
                    CommonUtil.Toast("您输入的时间差超过1年");
                }
                else
                {
                    // The coroutine is registered under the name "ZeRiChaXunJiSuanShuJu", and its
                    // completion callback stops the coroutine looked up by that same name. The two
                    // strings must match.
                    IEnumeratorTool.StartCoroutine(JianTingXianCheng(result, start, () =>
                    {
                        IEnumeratorTool.StopCoroutine(IEnumeratorTool.GetIenumeratorID("ZeRiChaXunJiSuanShuJu"));
                    }), "ZeRiChaXunJiSuanShuJu");
                }

                break;
            case 1:
                // The purchase dialog is loaded from "PrefabCommon" and parented to this window.
                // Its text shows the server's ReturnMessage.
                GameObject VipDialog = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
                VipDialog.transform.SetParent(Transform, false);

                VipDialog.transform.Find("BG/Content").GetComponent<Text>().text = data.ReturnMessage;

                // Paying posts the purchase and closes the dialog, but it does not rerun the
                // search, so the user has to press Sure again. The membership button moves to
                // another page without destroying the dialog, and tapping the dialog's root closes
                // it.
                VipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    BuyZeRiChaXun();
                    UnityEngine.Object.Destroy(VipDialog);
                });

                VipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    CommonUtil.NextPage("HuiYuanOrder");
                });

                VipDialog.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    UnityEngine.Object.Destroy(VipDialog);
                });
                break;
            default:
                // Any other return code just surfaces the server message, and no search is
                // started.
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// 检验吉凶
    /// </summary>
    IEnumerator JianTingXianCheng(int[] num, DateTime date, Action action)
    {
        // Matches are collected in this local list, which is what ends up in UserData after
        // sorting.
        List<ZeRiChaXunData> DateList = new List<ZeRiChaXunData>();
        // The whole 宜忌 table is loaded once, before the loop, and every day is matched against
        // that in-memory list.
        List<YiJiAllData>    yiJiAllData = DbData.GetAllYiJi();
        ChineseDateTime      chinese     = null;
        // The bound is inclusive. For example, num[0] = 2 with a start of March 1 checks March 1,
        // 2 and 3.
        for (int i = 0; i <= num[0]; i++)
        {
            // A new ChineseDateTime is built for each day and stored directly in the result, so
            // every entry keeps its own instance. It is taken at the day's last moment, so a day on
            // which a 节 begins counts in the new month (立春: new year), as that day's 黄历 does.
            chinese = new ChineseDateTime(date.AddDays(1).AddTicks(-1));
            // These strings are the year, month, day and hour pillars of the moment used above.
            // They are copied into each match's BaZiShuJuModel.
            string NGZ = chinese.GetEraYear();
            string YGZ = chinese.GetEraMonth();
            string RGZ = chinese.GetEraDay();
            string SGZ = chinese.GetEraHour();

            // A table row is keyed by the second character of the month pillar (for example, "丙寅"
            // gives "寅") together with the full day pillar. List.Find returns the first such row,
            // or null, in which case the day is skipped.
            YiJiAllData data = yiJiAllData.Find(F => F.YDZ == YGZ[1].ToString() && F.RGZ == RGZ);

            if (data != null)
            {
                // A day matches when its YS list contains the selected value. Because several
                // labels share a value, "商定亲事", "会亲家" and "换盅" all produce the same result as
                // searching for "结婚".
                if (YiJiFlag == 1 && MyLinq.Count(data.YS, C => C == ZeRiList[index_i].value[index_j]) > 0)
                {
                    DateList.Add(new ZeRiChaXunData
                    {
                        ZRSJ = chinese,
                        BZSJ = new BaZiShuJuModel()
                        {
                            NGZ = NGZ,
                            YGZ = YGZ,
                            RGZ = RGZ,
                            SGZ = SGZ
                        }
                    });
                }

                // The check tests YiJiFlag again instead of using an else. With the flag at 1 or
                // 2, at most one of the two branches adds the day.
                if (YiJiFlag == 2 && MyLinq.Count(data.JS, C => C == ZeRiList[index_i].value[index_j]) > 0)
                {
                    DateList.Add(new ZeRiChaXunData
                    {
                        ZRSJ = chinese,
                        BZSJ = new BaZiShuJuModel()
                        {
                            NGZ = NGZ,
                            YGZ = YGZ,
                            RGZ = RGZ,
                            SGZ = SGZ
                        }
                    });
                }
            }

            // DateTime is a struct, so this advances only the local parameter. The caller's start
            // value is unaffected.
            date = date.AddDays(1);
        }

        // Results are ordered by each entry's ChineseDateTime.GetDateTime(). The remaining
        // assignments hand all the dialog's choices to ZeRiListPage through UserData.
        UserData.instance.ZeRiDateList      = MyLinq.MyOrderBy(DateList, O => O.ZRSJ.GetDateTime(), null);
        UserData.instance.ZeRiYiJiFlag      = YiJiFlag;
        UserData.instance.ZeRiTypeFlag      = index_i;
        UserData.instance.ZeRiTypeContent   = Dialog_Name.text;
        UserData.instance.IsUseBaZi         = Dialog_UseBaZi.isOn;
        // All three birth strings are parsed here even when 八字 is off. The category click
        // therefore always gives them a parseable default.
        UserData.instance.ZeRiBirth         = new GongNongLiZhuanHuan(DateTime.Parse(birthDate));
        UserData.instance.ZeRiManDate       = new GongNongLiZhuanHuan(DateTime.Parse(manDate));
        UserData.instance.ZeRiWomanDate     = new GongNongLiZhuanHuan(DateTime.Parse(womanDate));
        // The next page is opened before yielding one frame. After that frame, the callback stops
        // this coroutine by its registered name.
        CommonUtil.NextPage("ZeRiListPage");
        yield return null;
        action.Invoke();
    }

    void BuyZeRiChaXun()
    {
        // The sbType field is sent as 1 on Android and as 2 on every other platform.
        int          sbType     = Application.platform == RuntimePlatform.Android ? 1 : 2;
        // The zfType field is always posted as the literal 0.
        string       ClintData  = $"Uid={UserData.instance.UserId}&zfType={0}&sbType={sbType}";
        HttpHelper.instance.RequestPost("jc/UserBuyZeRiChaXun", ClintData);
    }

    /// <summary>
    /// On success, ReturnData must be an integer string, because it is parsed with int.Parse to
    /// update the balance. A non-numeric value throws before the Yuanbao field is set.
    /// </summary>
    public void HandleBuyZeRiChaXun(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);

                UserData.instance.Yuanbao = int.Parse(data.ReturnData);

                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// These overrides only forward to the base class. Any window-specific cleanup or per-frame
    /// logic would go here.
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

    /// <summary>
    /// Holds one group of categories: its title for the section header, plus the parallel label and
    /// value arrays described on ZeRiList.
    /// </summary>
    public class ZeRiType
    {
        public string   title;
        public string[] type;
        public string[] value;

        /// <summary>
        /// The constructor stores the arrays by reference without checking them. Keeping the type
        /// and value lengths equal is up to the caller.
        /// </summary>
        public ZeRiType(string title, string[] type, string[] value)
        {
            this.title = title;
            this.type  = type;
            this.value = value;
        }
    }
}
