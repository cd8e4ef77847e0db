/*
 * Builds a date-and-time picker popup from a prefab, with a Gregorian and a lunar set of scroll
 * wheels, and hands the chosen moment back through public fields and a callback. Each wheel builds
 * its rows on demand, wrapping the list index onto a fixed range of values. Its snap callbacks
 * copy the centred row's label into the g* or n* selection fields and highlight that row. The
 * lunar month and day wheels depend on the selected year's leap month and month length, so they
 * are destroyed and cloned again when the year or month wheel finishes snapping. Switching tabs
 * converts the current choice with GongNongLiZhuanHuan, and confirming converts it to
 * BiaoZhunType, formats both result strings, destroys the popup and invokes GainDataAction.
 */
using BDFramework.ResourceMgr;
using System;
using System.Collections.Generic;
using System.Linq;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each Init call creates a new popup and rebinds every wheel field to it; the public selection
/// fields stay readable after the popup is destroyed.
/// </summary>
public class ChooseGongNongLi
{
    //公历
    public LoopListView2 gLoopListViewYear;
    public LoopListView2 gLoopListViewMonth;
    public LoopListView2 gLoopListViewDay;
    public LoopListView2 gLoopListViewHour;
    public LoopListView2 gLoopListViewMinute;
    /// <summary>
    /// Label text of the centred row of each Gregorian wheel, set by the snap callbacks; hours and
    /// minutes are not zero-padded, so 7 minutes is "7".
    /// </summary>
    public string gSelectedYear;
    public string gSelectedMonth;
    public string gSelectedDay;
    public string gSelectedHour;
    public string gSelectedMinute;
    /// <summary>
    /// Set only when the confirm button is clicked, for example "2024年3月5日 13:7".
    /// </summary>
    public string gSelectedData;
    //农历
    public LoopListView2 nLoopListViewYear;
    public LoopListView2 nLoopListViewMonth;
    public LoopListView2 nLoopListViewDay;
    public LoopListView2 nLoopListViewHour;
    public LoopListView2 nLoopListViewMinute;
    /// <summary>
    /// Lunar selection as label text ("闰四", "初三", "13未"), each kept beside a numeric form: year as
    /// an int, month 1 to 12 with isRunYue marking the leap copy, and day 1 to 31.
    /// </summary>
    public string nSelectedYear;
    public int nSelectedYear2;
    public string nSelectedMonth;
    public int nSelectedMonth2;
    public string nSelectedDay;
    public int nSelectedDay2;
    public string nSelectedHour;
    public string nSelectedMinute;
    /// <summary>
    /// Set only when the confirm button is clicked, for example "2024年闰四月初三 13未 7分".
    /// </summary>
    public string nSelectedData;

    /// <summary>
    /// Holds either "公历" or "农历" and selects which wheels the tab switches, ReturnData and GainData
    /// act on.
    /// </summary>
    public string SelectedRiLi = "公历";
    /// <summary>
    /// glzh is the lunar form of the Gregorian choice, made when the lunar tab opens; the lunar
    /// year, month and day wheels are positioned from it. nlzh is the Gregorian form of the lunar
    /// choice, made on switching back.
    /// </summary>
    GongNongLiZhuanHuan glzh;
    GongNongLiZhuanHuan nlzh;

    public GameObject gongNongLi;
    Color skinColor;
    /// <summary>
    /// Invoked after the popup is destroyed on confirm; the caller reads gSelectedData,
    /// nSelectedData or the single fields from this object.
    /// </summary>
    public Action GainDataAction;
    static Dictionary<string, int> tx;
    /// <summary>
    /// Number of days in the selected lunar month, set by OnMonthSnapItemFinished; it is the wrap
    /// length of the lunar day wheel, which reads it while building rows.
    /// </summary>
    int YUE_DA_XIAO = 30;
    string YUE_NAME = "正二三四五六七八九十冬腊";
    string[] RI_NAME_ARRAY = new string[] { "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十", "十一", "十二", "十三", "十四", "十五",
            "十六", "十七", "十八", "十九", "二十", "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十", "卅一" };
    /// <summary>
    /// Leap month number of the selected lunar year as returned by DbData; values above 0 add a
    /// thirteenth row to the month wheel.
    /// </summary>
    int runYue;
    /// <summary>
    /// Set by the lunar month snap callback from a "闰" label, or by GainData from a conversion; it
    /// picks leap or regular month in the lunar-to-Gregorian conversions.
    /// </summary>
    public bool isRunYue;
    //年份列表：起始年与年数（默认公历1901—2049，农历1900—2048）
    public int gStartYear = 1901;
    /// <summary>
    /// The year wheels wrap after this many rows, so with the defaults a target of 2050 lands near
    /// the wrap point: ShowToday asks for index 148 (2049) and the next row is index 149, which
    /// wraps to 1901.
    /// </summary>
    public int gYearCount = 149;
    public int nStartYear = 1900;
    public int nYearCount = 149;
    //年份范围标题，切换公历/农历时显示
    public string gTitle;
    public string nTitle;
    /// <summary>
    /// Empty means GainData converts nothing and each result string reflects whatever its own
    /// wheels last held.
    /// </summary>
    public string BiaoZhunType = string.Empty;//标准日历类型--用于点击确定按钮时做处理
    /// <summary>
    /// Only attached if set before Init runs.
    /// </summary>
    public Action GetChaoDaiAction;//加载时代按钮
    /// <summary>
    /// Indexed by hour 0 to 23, two hours per branch with 23 and 0 both 子; it matches the switch in
    /// nOnGetItemByIndexForHour, so GainData builds the same "13未" label the lunar hour wheel
    /// shows.
    /// </summary>
    public string[] SHI_JIAN_SHI_CHEN = { "子", "丑", "丑", "寅", "寅", "卯", "卯", "辰", "辰", "巳", "巳", "午", "午", "未", "未", "申", "申", "酉", "酉", "戌", "戌", "亥", "亥", "子" };
    /// <summary>
    /// Must be given the parent Transform; gStartYear, nStartYear, the titles, GetChaoDaiAction and
    /// BiaoZhunType are read here or later, so set them before calling.
    /// </summary>
    public void Init(Transform transform)
    {
        gongNongLi = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseGongNongLi"));
        gongNongLi.transform.SetParent(transform, false);
        // The picker opens on its 公历 tab, also when it is reused after a 农历 pick.
        SelectedRiLi = "公历";

        // The saved skin colour tints the title, the Gregorian tab and the confirm text, and is
        // reused to highlight each wheel's centred row.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        gongNongLi.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        gongNongLi.transform.Find("Type/gongli").GetComponent<RawImage>().color = skinColor;
        gongNongLi.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;
        ShowTitle(gTitle);
        #region 切换时代
        if (GetChaoDaiAction != null)
        {
            gongNongLi.transform.Find("Type/find").GetComponent<UIMessageButton>().AddClickEvent(GetChaoDaiAction);
        }
        #endregion

        #region 事件监听


        RawImage gongli = gongNongLi.transform.Find("Type/gongli").GetComponent<RawImage>();
        RawImage nongli = gongNongLi.transform.Find("Type/nongli").GetComponent<RawImage>();

        // Tapping the background closes the popup without invoking GainDataAction, so the caller
        // gets no result.
        gongNongLi.transform.Find("BG").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            GameObject.Destroy(gongNongLi);
        });

        // Switching to Gregorian converts the current lunar selection back to a solar date. It
        // needs nSelectedYear, nSelectedMonth2, nSelectedDay2 and isRunYue to have been set by the
        // lunar snap callbacks, so it does nothing while the Gregorian view is already shown.
        gongli.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            if (SelectedRiLi == "公历") return;
            gongli.color = skinColor;
            gongli.transform.Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
            nongli.color = CommonUtil.HexToColor("e6e6e6");
            nongli.transform.Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("333333");
            gongNongLi.transform.Find("GongLiData").gameObject.SetActive(true);
            gongNongLi.transform.Find("NongLiData").gameObject.SetActive(false);
            SelectedRiLi = "公历";
            ShowTitle(gTitle);
            nlzh = new GongNongLiZhuanHuan(int.Parse(nSelectedYear), nSelectedMonth2, nSelectedDay2, isRunYue);
            Debug.LogError("公历年  " + nlzh.Date.Year + "  公历月  " + nlzh.Date.Month + " 公历日  " + nlzh.Date.Day);
            ShowToday(nlzh.Date);
            ShowToday(nlzh.Date);
        });

        // Switching to lunar parses the current Gregorian selection as "yyyy-M-d" and stores the
        // result in glzh. The day wheel always offers 31 days, so a day past the month's end is
        // taken as its last day. The lunar month and day wheels, and the lunar branch of
        // ReturnData, read glzh afterwards.
        nongli.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            gongli.color = CommonUtil.HexToColor("e6e6e6");
            gongli.transform.Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("333333");
            nongli.color = skinColor;
            nongli.transform.Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
            gongNongLi.transform.Find("GongLiData").gameObject.SetActive(false);
            gongNongLi.transform.Find("NongLiData").gameObject.SetActive(true);
            SelectedRiLi = "农历";
            ShowTitle(nTitle);
            gSelectedDay = Math.Min(int.Parse(gSelectedDay), DateTime.DaysInMonth(int.Parse(gSelectedYear), int.Parse(gSelectedMonth))).ToString();
            DateTime dt = Convert.ToDateTime(gSelectedYear + "-" + gSelectedMonth + "-" + gSelectedDay);
            glzh = new GongNongLiZhuanHuan(dt);
            Debug.LogError("农历年  " + glzh.ChineseYear + "  农历月  " + glzh.ChineseMonth + " 农历日  " + glzh.ChineseDay);
            // The lunar year wheel starts at nStartYear (1900 by default), so year Y sits at index
            // Y-nStartYear. Moving to one index earlier puts Y on the row below the top. For 2024
            // the call targets 123 (1900+123=2023), and 2024 follows it.
            nLoopListViewYear.MovePanelToItemIndex(glzh.ChineseYear - nStartYear - 1, 0, 9999);
            nLoopListViewYear.MovePanelToItemIndex(glzh.ChineseYear - nStartYear - 1, 0, 9999);
            // Hour and minute wheels go to the current time, not to the Gregorian hour and minute
            // picked; the month and day wheels are placed later by the year and month
            // snap-finished callbacks, which read glzh.
            nLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0, 9999);
            nLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0, 9999);
            nLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0, 9999);
            nLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0, 9999);
        });

        // Returns the wheels in view: the Gregorian ones to now, the lunar ones to glzh's year,
        // which is the date converted when the lunar tab was last opened, with hour and minute at
        // now.
        gongNongLi.transform.Find("Operation/ReturnData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            if (SelectedRiLi == "公历")
            {
                ShowToday(DateTime.Now);
                ShowToday(DateTime.Now);
            }
            else
            {
                nLoopListViewYear.MovePanelToItemIndex(glzh.ChineseYear - nStartYear - 1, 0, 9999);
                nLoopListViewYear.MovePanelToItemIndex(glzh.ChineseYear - nStartYear - 1, 0, 9999);
                nLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0, 9999);
                nLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0, 9999);
                nLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0, 9999);
                nLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0, 9999);
            }
        });

        gongNongLi.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // When the calendar on screen differs from BiaoZhunType, the choice is converted so
            // that the fields of the standard calendar hold it too. A Gregorian day past the
            // month's end is taken as its last day, as on the switch to lunar (years before 1, which
            // only the 万年历 offers and reads no day of, are left as picked).
            if (int.Parse(gSelectedYear) > 0) gSelectedDay = Math.Min(int.Parse(gSelectedDay), DateTime.DaysInMonth(int.Parse(gSelectedYear), int.Parse(gSelectedMonth))).ToString();
            if (BiaoZhunType == "公历" && SelectedRiLi == "农历")
            {
                // Uses the numeric lunar fields, so nSelectedYear2, nSelectedMonth2, nSelectedDay2
                // and isRunYue must already be set by the lunar snap callbacks.
                DateTime date = new GongNongLiZhuanHuan(nSelectedYear2, nSelectedMonth2, nSelectedDay2, isRunYue).Date;
                gSelectedYear = date.Year.ToString();
                gSelectedMonth = date.Month.ToString();
                gSelectedDay = date.Day.ToString();
                // Drops the branch character from the lunar hour label, so "13未" becomes "13".
                gSelectedHour = nSelectedHour.Substring(0, nSelectedHour.Length - 1);
                gSelectedMinute = nSelectedMinute;
            }
            else if (BiaoZhunType == "农历" && SelectedRiLi == "公历")
            {
                // The day was clamped above, so a pick of 2023, 2, 31 is built as 28 February.
                var zh = new GongNongLiZhuanHuan(new DateTime(int.Parse(gSelectedYear), int.Parse(gSelectedMonth), int.Parse(gSelectedDay)));
                nSelectedYear2 = zh.ChineseYear;
                nSelectedYear = zh.ChineseYear.ToString();
                isRunYue = zh.IsChineseLeapMonth;
                nSelectedMonth2 = zh.ChineseMonth;
                // ChineseMonth runs 1 to 12, so month 4 gives YUE_NAME[3], "四", prefixed by "闰"
                // for the leap copy.
                nSelectedMonth = (isRunYue ? "闰" : string.Empty) + YUE_NAME[zh.ChineseMonth - 1];
                nSelectedDay2 = zh.ChineseDay;
                nSelectedDay = RI_NAME_ARRAY[zh.ChineseDay - 1];
                // Hour "13" indexes SHI_JIAN_SHI_CHEN[13] and gives "13未", the same form the lunar
                // hour wheel shows.
                nSelectedHour = gSelectedHour + SHI_JIAN_SHI_CHEN[int.Parse(gSelectedHour)];
                nSelectedMinute = gSelectedMinute;
            }
            // Both strings are built from whichever fields are current, so the one for the
            // calendar not shown is up to date only after a conversion above.
            nSelectedData = $"{nSelectedYear}年{nSelectedMonth}月{nSelectedDay} {nSelectedHour} {nSelectedMinute}分";
            gSelectedData = $"{gSelectedYear}年{gSelectedMonth}月{gSelectedDay}日 {gSelectedHour}:{gSelectedMinute}";
            GameObject.Destroy(gongNongLi);

            GainDataAction.Invoke();
        });

        #endregion

        #region 列表
        //公历
        gLoopListViewYear = gongNongLi.transform.Find("GongLiData/ScrollViewYear").GetComponent<LoopListView2>();
        gLoopListViewMonth = gongNongLi.transform.Find("GongLiData/ScrollViewMonth").GetComponent<LoopListView2>();
        gLoopListViewDay = gongNongLi.transform.Find("GongLiData/ScrollViewDay").GetComponent<LoopListView2>();
        gLoopListViewHour = gongNongLi.transform.Find("GongLiData/ScrollViewHour").GetComponent<LoopListView2>();
        gLoopListViewMinute = gongNongLi.transform.Find("GongLiData/ScrollViewMinute").GetComponent<LoopListView2>();

        gLoopListViewYear.InitListView(-1, gOnGetItemByIndexForYear);
        gLoopListViewMonth.InitListView(-1, gOnGetItemByIndexForMonth);
        gLoopListViewDay.InitListView(-1, gOnGetItemByIndexForDay);
        gLoopListViewHour.InitListView(-1, gOnGetItemByIndexForHour);
        gLoopListViewMinute.InitListView(-1, gOnGetItemByIndexForMinute);


        // Each snap callback records the centred value and recolours that wheel's rows.
        gLoopListViewYear.mOnSnapNearestChanged = gOnYearSnapTargetChanged;
        gLoopListViewMonth.mOnSnapNearestChanged = gOnMonthSnapTargetChanged;
        gLoopListViewDay.mOnSnapNearestChanged = gOnDaySnapTargetChanged;
        gLoopListViewHour.mOnSnapNearestChanged = gOnHourSnapTargetChanged;
        gLoopListViewMinute.mOnSnapNearestChanged = gOnMinuteSnapTargetChanged;
        //农历
        nLoopListViewYear = gongNongLi.transform.Find("NongLiData/ScrollViewYear").GetComponent<LoopListView2>();
        nLoopListViewHour = gongNongLi.transform.Find("NongLiData/ScrollViewHour").GetComponent<LoopListView2>();
        nLoopListViewMinute = gongNongLi.transform.Find("NongLiData/ScrollViewMinute").GetComponent<LoopListView2>();

        nLoopListViewYear.InitListView(-1, nOnGetItemByIndexForYear);
        nLoopListViewHour.InitListView(-1, nOnGetItemByIndexForHour);
        nLoopListViewMinute.InitListView(-1, nOnGetItemByIndexForMinute);


        nLoopListViewYear.mOnSnapNearestChanged = nOnYearSnapTargetChanged;
        nLoopListViewHour.mOnSnapNearestChanged = nOnHourSnapTargetChanged;
        nLoopListViewMinute.mOnSnapNearestChanged = nOnMinuteSnapTargetChanged;

        // The month wheel is rebuilt each time the lunar year finishes snapping, and that rebuild
        // attaches the month callback which rebuilds the day wheel.
        nLoopListViewYear.mOnSnapItemFinished = nOnYearSnapItemFinished;

        #endregion

        // The Gregorian wheels open on the current date and time.
        ShowToday(DateTime.Now);

    }

    /// <summary>
    /// Shows the year range of the calendar on screen; nothing when the caller set no title.
    /// </summary>
    void ShowTitle(string title)
    {
        if (title != null)
        {
            gongNongLi.transform.Find("Title/Text").GetComponent<Text>().text = title;
        }
    }

    /// <summary>
    /// Each call targets the item one before the wanted value. The year wheel starts at gStartYear
    /// (1901 by default) and months and days at 1, hence offsets -gStartYear-1 and -2. For
    /// example, March targets index 1, which is month 2, with 3 after it. Hours and minutes start
    /// at 0, hence -1.
    /// </summary>
    public void ShowToday(DateTime dataTime)
    {
        gLoopListViewYear.MovePanelToItemIndex(dataTime.Year - gStartYear - 1, 0, 9999);
        gLoopListViewMonth.MovePanelToItemIndex(dataTime.Month - 2, 0, 9999);
        gLoopListViewDay.MovePanelToItemIndex(dataTime.Day - 2, 0, 9999);
        gLoopListViewHour.MovePanelToItemIndex(dataTime.Hour - 1, 0, 9999);
        gLoopListViewMinute.MovePanelToItemIndex(dataTime.Minute - 1, 0, 9999);
    }

    #region 公历
    /// <summary>
    /// Row builders map any index onto a value range: index 0 is gStartYear (1901) and the last
    /// value, 2049 by default, is reached at index 148 or -1.
    /// </summary>
    private LoopListViewItem2 gOnGetItemByIndexForYear(LoopListView2 listView, int index)
    {
        // The init flag is only set; no one-time setup runs for a new row.
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        // Year labels cycle through gYearCount values starting at gStartYear; by default 1901 to
        // 1901+148=2049.
        int startNum = gStartYear;
        int nameNum = gYearCount;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            // C# gives a negative remainder, so this maps -1 to nameNum-1 and -nameNum to 0; with
            // 149 years, -1 becomes 148, which is 2049, and -149 becomes 0, which is 1901.
            v = nameNum + ((index + 1) % nameNum) - 1;
        }
        v = v + startNum;

        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = v.ToString();

        return item;
    }
    /// <summary>
    /// Months cycle 1 to 12 by the same wrap.
    /// </summary>
    private LoopListViewItem2 gOnGetItemByIndexForMonth(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int startNum = 1;
        int nameNum = 12;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }
        v = v + startNum;

        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = v.ToString();

        return item;
    }

    /// <summary>
    /// The Gregorian day wheel always lists 1 to 31; a day past a month's end is clamped only on
    /// the lunar switch and in GainData.
    /// </summary>
    private LoopListViewItem2 gOnGetItemByIndexForDay(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int startNum = 1;
        int nameNum = 31;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }
        v = v + startNum;


        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = v.ToString();

        return item;
    }

    /// <summary>
    /// Hours cycle 0 to 23 and minutes, in the next method, 0 to 59.
    /// </summary>
    private LoopListViewItem2 gOnGetItemByIndexForHour(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int startNum = 0;
        int nameNum = 24;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }
        v = v + startNum;


        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = v.ToString();

        return item;
    }

    private LoopListViewItem2 gOnGetItemByIndexForMinute(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int startNum = 0;
        int nameNum = 60;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }
        v = v + startNum;


        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = v.ToString();

        return item;
    }

    /// <summary>
    /// A row not found among the shown items gives a negative index and the selection is left as it
    /// was.
    /// </summary>
    void gOnYearSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        // The value is taken from the label text, so the selection fields hold strings exactly as
        // the row builders wrote them.
        gSelectedYear = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }

    void gOnMonthSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        gSelectedMonth = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }
    void gOnDaySnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        gSelectedDay = item.transform.Find("TextName").GetComponent<Text>().text;


        OnListViewSnapTargetChanged(listView, index);
    }
    void gOnHourSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        gSelectedHour = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }
    void gOnMinuteSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        gSelectedMinute = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }
    #endregion

    #region 农历
    /// <summary>
    /// Same wrap as the Gregorian year wheel, starting at nStartYear.
    /// </summary>
    private LoopListViewItem2 nOnGetItemByIndexForYear(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        // Lunar years run from nStartYear for nYearCount years; by default 1900 to 2048.
        int startNum = nStartYear;
        int nameNum = nYearCount;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }
        v = v + startNum;

        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = v.ToString();

        return item;
    }
    /// <summary>
    /// Builds one row of the lunar month wheel, which has 13 rows when the year has a leap month.
    /// </summary>
    private LoopListViewItem2 nOnGetItemByIndexForMonth(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int nameNum = runYue > 0 ? 13 : 12;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }

        // With runYue 4, row 3 shows "四", row 4 shows "闰四" (name index 4-1) and row 5 shows "五";
        // rows after the leap month step one name back, so row 12 is still "腊".
        var isRunYue = (runYue > 0) && (runYue == v);
        v = Math.Abs(v);

        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = (isRunYue ? "闰" : string.Empty) + YUE_NAME[((runYue > 0) && (runYue <= v)) ? (v - 1) : v];

        return item;
    }

    /// <summary>
    /// Rows wrap over YUE_DA_XIAO days, so a 29-day month shows 初一 to 廿九; RI_NAME_ARRAY has 31
    /// names, enough for any count up to 31.
    /// </summary>
    private LoopListViewItem2 nOnGetItemByIndexForDay(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int startNum = 1;
        int nameNum = YUE_DA_XIAO;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }

        v = Math.Abs(v);

        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = RI_NAME_ARRAY[v];

        return item;
    }

    /// <summary>
    /// Labels pair the hour with its branch, such as "13未", the form GainData trims and rebuilds.
    /// </summary>
    private LoopListViewItem2 nOnGetItemByIndexForHour(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }


        int startNum = 0;
        int nameNum = 24;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }
        v = v + startNum;

        var str = string.Empty;
        switch (v)
        {
            case 0:
            case 23:
                str = "子";
                break;
            case 1:
            case 2:
                str = "丑";
                break;
            case 3:
            case 4:
                str = "寅";
                break;
            case 5:
            case 6:
                str = "卯";
                break;
            case 7:
            case 8:
                str = "辰";
                break;
            case 9:
            case 10:
                str = "巳";
                break;
            case 11:
            case 12:
                str = "午";
                break;
            case 13:
            case 14:
                str = "未";
                break;
            case 15:
            case 16:
                str = "申";
                break;
            case 17:
            case 18:
                str = "酉";
                break;
            case 19:
            case 20:
                str = "戌";
                break;
            case 21:
            case 22:
                str = "亥";
                break;
        }
        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = v + str;

        return item;
    }

    private LoopListViewItem2 nOnGetItemByIndexForMinute(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int startNum = 0;
        int nameNum = 60;
        int v = 0;
        if (index >= 0)
        {
            v = index % nameNum;
        }
        else
        {
            v = nameNum + ((index + 1) % nameNum) - 1;
        }
        v = v + startNum;


        Text label = item.transform.Find("TextName").GetComponent<Text>();
        label.text = v.ToString();

        return item;
    }

    /// <summary>
    /// Keeps both the label and its parsed int; the int feeds GainData, while the month and day
    /// lengths are looked up from the label.
    /// </summary>
    void nOnYearSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        nSelectedYear = item.transform.Find("TextName").GetComponent<Text>().text;
        nSelectedYear2 = int.Parse(nSelectedYear);
        OnListViewSnapTargetChanged(listView, index);
    }

    /// <summary>
    /// Turns the month label back into a month number and leap flag, so "闰四" gives 4 with isRunYue
    /// true and "四" gives 4 with it false.
    /// </summary>
    void nOnMonthSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        var str = item.transform.Find("TextName").GetComponent<Text>().text;
        switch (str)
        {
            case "闰正":
                isRunYue = true;
                nSelectedMonth2 = 1;
                break;
            case "正":
                isRunYue = false;
                nSelectedMonth2 = 1;
                break;
            case "闰二":
                isRunYue = true;
                nSelectedMonth2 = 2;
                break;
            case "二":
                isRunYue = false;
                nSelectedMonth2 = 2;
                break;
            case "闰三":
                isRunYue = true;
                nSelectedMonth2 = 3;
                break;
            case "三":
                isRunYue = false;
                nSelectedMonth2 = 3;
                break;
            case "闰四":
                isRunYue = true;
                nSelectedMonth2 = 4;
                break;
            case "四":
                isRunYue = false;
                nSelectedMonth2 = 4;
                break;
            case "闰五":
                isRunYue = true;
                nSelectedMonth2 = 5;
                break;
            case "五":
                isRunYue = false;
                nSelectedMonth2 = 5;
                break;
            case "闰六":
                isRunYue = true;
                nSelectedMonth2 = 6;
                break;
            case "六":
                isRunYue = false;
                nSelectedMonth2 = 6;
                break;
            case "闰七":
                isRunYue = true;
                nSelectedMonth2 = 7;
                break;
            case "七":
                isRunYue = false;
                nSelectedMonth2 = 7;
                break;
            case "闰八":
                isRunYue = true;
                nSelectedMonth2 = 8;
                break;
            case "八":
                isRunYue = false;
                nSelectedMonth2 = 8;
                break;
            case "闰九":
                isRunYue = true;
                nSelectedMonth2 = 9;
                break;
            case "九":
                isRunYue = false;
                nSelectedMonth2 = 9;
                break;
            case "闰十":
                isRunYue = true;
                nSelectedMonth2 = 10;
                break;
            case "十":
                isRunYue = false;
                nSelectedMonth2 = 10;
                break;
            case "闰冬":
                isRunYue = true;
                nSelectedMonth2 = 11;
                break;
            case "冬":
                isRunYue = false;
                nSelectedMonth2 = 11;
                break;
            case "闰腊":
                isRunYue = true;
                nSelectedMonth2 = 12;
                break;
            case "腊":
                isRunYue = false;
                nSelectedMonth2 = 12;
                break;
        }
        nSelectedMonth = str;
        OnListViewSnapTargetChanged(listView, index);
    }
    void nOnDaySnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        nSelectedDay = item.transform.Find("TextName").GetComponent<Text>().text;
        // The position in the name table gives the day number, so "初三" at index 2 becomes 3.
        nSelectedDay2 = RI_NAME_ARRAY.ToList().IndexOf(nSelectedDay) + 1;
        OnListViewSnapTargetChanged(listView, index);
    }
    void nOnHourSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        nSelectedHour = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }
    void nOnMinuteSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }
        nSelectedMinute = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }

    /// <summary>
    /// Rebuilds the month wheel because its row count, 12 or 13, depends on the year's leap month,
    /// which the existing wheel cannot change.
    /// </summary>
    void nOnYearSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        //判断有没有闰月
        runYue = DbData.GetIsRunYue(int.Parse(nSelectedYear));
        Debug.Log(nSelectedYear + " 闰月为  " + runYue);
        if (nLoopListViewMonth != null)
        {
            GameObject.Destroy(nLoopListViewMonth.gameObject);
        }
        // Find still returns the template row, since Unity names each clone with a "(Clone)"
        // suffix; the clone is activated and placed under NongLiData.
        nLoopListViewMonth = GameObject.Instantiate(gongNongLi.transform.Find("NongLiData/ScrollViewMonth").GetComponent<LoopListView2>());
        nLoopListViewMonth.gameObject.SetActive(true);
        nLoopListViewMonth.transform.SetParent(gongNongLi.transform.Find("NongLiData"), false);
        nLoopListViewMonth.InitListView(-1, nOnGetItemByIndexForMonth);
        nLoopListViewMonth.mOnSnapNearestChanged = nOnMonthSnapTargetChanged;

        nLoopListViewMonth.mOnSnapItemFinished = OnMonthSnapItemFinished;

        // The target is one row before glzh's month, shifted by one when the leap month comes
        // earlier or is the month itself; with runYue 4 and month 6 the call targets 5 so "六" at
        // row 6 follows, and with leap 4 it targets 3 so "闰四" at row 4 follows.
        if ((runYue > 0) && (runYue < glzh.ChineseMonth))
        {
            nLoopListViewMonth.MovePanelToItemIndex(glzh.ChineseMonth + 1 - 2, 0, 9999);
            nLoopListViewMonth.MovePanelToItemIndex(glzh.ChineseMonth + 1 - 2, 0, 9999);
        }
        else if ((runYue == glzh.ChineseMonth) && glzh.IsChineseLeapMonth)
        {
            nLoopListViewMonth.MovePanelToItemIndex(glzh.ChineseMonth + 1 - 2, 0, 9999);
            nLoopListViewMonth.MovePanelToItemIndex(glzh.ChineseMonth + 1 - 2, 0, 9999);
        }
        else
        {
            nLoopListViewMonth.MovePanelToItemIndex(glzh.ChineseMonth - 2, 0, 9999);
            nLoopListViewMonth.MovePanelToItemIndex(glzh.ChineseMonth - 2, 0, 9999);
        }
    }

    /// <summary>
    /// Rebuilds the day wheel whenever the lunar month finishes snapping, as the number of days in
    /// the month sets its wrap length.
    /// </summary>
    private void OnMonthSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        //如果选择月为闰月，则返回闰月天数
        var yueIndex = nSelectedMonth2;
        // The month length is read from DbData before the wheel is built, because the day row
        // builder reads YUE_DA_XIAO as it creates rows.
        if (isRunYue)
        {
            YUE_DA_XIAO = DbData.GetRunYueDays(int.Parse(nSelectedYear));
        }
        else
        {
            YUE_DA_XIAO = DbData.GetYueDays(int.Parse(nSelectedYear), yueIndex);
        }
        if (nLoopListViewDay != null)
        {
            GameObject.Destroy(nLoopListViewDay.gameObject);
        }
        nLoopListViewDay = GameObject.Instantiate(gongNongLi.transform.Find("NongLiData/ScrollViewDay").GetComponent<LoopListView2>());
        nLoopListViewDay.gameObject.SetActive(true);
        nLoopListViewDay.transform.SetParent(gongNongLi.transform.Find("NongLiData"), false);
        nLoopListViewDay.InitListView(-1, nOnGetItemByIndexForDay);
        nLoopListViewDay.mOnSnapNearestChanged = nOnDaySnapTargetChanged;

        // Targets one day before glzh's day, so day 15 targets index 13 and 十五 at index 14
        // follows.
        nLoopListViewDay.MovePanelToItemIndex(glzh.ChineseDay - 2, 0, 9999);
        nLoopListViewDay.MovePanelToItemIndex(glzh.ChineseDay - 2, 0, 9999);
    }
    #endregion

    /// <summary>
    /// Colours the row at targetIndex with the skin colour and every other shown row black;
    /// targetIndex is a position in the shown list, not a data index.
    /// </summary>
    void OnListViewSnapTargetChanged(LoopListView2 listView, int targetIndex)
    {
        int count = listView.ShownItemCount;
        for (int i = 0; i < count; ++i)
        {
            LoopListViewItem2 item = listView.GetShownItemByIndex(i);
            Text label = item.transform.Find("TextName").GetComponent<Text>();
            if (i == targetIndex)
            {
                label.color = skinColor;
            }
            else
            {
                label.color = Color.black;
            }
        }
    }
}
