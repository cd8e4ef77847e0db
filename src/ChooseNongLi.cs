/*
 * Builds and drives a lunar-calendar date and time picker made of looping scroll wheels for year,
 * month, day, hour and minute. Init clones the picker prefab under a given parent, tints it with
 * the skin colour, wires its buttons and creates the year, hour and minute wheels. The month wheel
 * is rebuilt by SetMonthList each time the year wheel finishes snapping, and the day wheel is
 * rebuilt each time the month wheel finishes snapping, so day counts follow the year → month → day
 * order. Each item callback turns an unbounded wheel index into a label, and each snap-changed
 * callback parses the centred label back into the public selected* fields for the caller to read
 * when GainDataAction fires. The starting date comes from the lunar date stored in UserData, and
 * the starting hour and minute come from the system clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BDFramework.ResourceMgr;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class ChooseNongLi
{
    /// <summary>
    /// 年
    /// </summary>
    public LoopListView2 mLoopListViewYear = null;
    /// <summary>
    /// 月
    /// </summary>
    public LoopListView2 mLoopListViewMonth = null;
    /// <summary>
    /// 日
    /// </summary>
    public LoopListView2 mLoopListViewDay = null;
    /// <summary>
    /// 时
    /// </summary>
    public LoopListView2 mLoopListViewHour = null;
    /// <summary>
    /// 分
    /// </summary>
    public LoopListView2 mLoopListViewMinute = null;
    public string SelectedRiLi="农历";//标示选择的是阴历还是阳历
    public string selectedYear;//选择阴历的年
    /// <summary>
    /// Set from the year label in OnYearSnapTargetChanged or from the typed year; SetMonthList and
    /// OnMonthSnapItemFinished read it to look up leap months and month lengths.
    /// </summary>
    public int selectedYear2;//选择阴历的年的汉字转数字
    public string selectedMonth;//选择阴历的月
    /// <summary>
    /// Ranges from 1 to 12 whether or not the month is a leap one; the leap state is kept
    /// separately in isRunYue.
    /// </summary>
    public int selectedMonth2;//选择阴历的月的汉字转数字
    public string selectedDay;//选择阴历的天
    /// <summary>
    /// Holds the whole hour label, so it carries the branch character too, e.g. "13未".
    /// </summary>
    public string selectedHour;//选择阴历的小时
    public string selectedMinute;//选择阴历的分钟
    /// <summary>
    /// The live picker instance; the BG and GainData buttons destroy it, and Init destroys any
    /// earlier one before building a new one.
    /// </summary>
    public GameObject choiceTime;//时间选择器
    /// <summary>
    /// 皮肤颜色替换
    /// </summary>
    private Color skinColor;

    /// <summary>
    /// 选择完成回调
    /// </summary>
    public Action GainDataAction;
    /// <summary>
    /// 查询黄历历代
    /// </summary>
    public Action GetChaoDaiAction;
    /// <summary>
    /// 记录某年闰几月
    /// </summary>
    private int runYue;//闰月为：0则为无闰月
    /// <summary>
    /// 记录滚轮是否闰月
    /// </summary>
    public bool isRunYue;
    #region 中国农历公历年月日召唤
    /// <summary>
    /// 年初始化
    /// </summary>
    private int theYear;
    /// <summary>
    /// 月初始化
    /// </summary>
    private int theMonth;
    /// <summary>
    /// 日初始化
    /// </summary>
    private int theDay;
    /// <summary>
    /// 月初始化  判断当前是否闰月
    /// </summary>
    private bool theMonthRun;
    #endregion
    private static Dictionary<string, int> uf;
    /// <summary>
    /// 大小月(闰月)
    /// </summary>
    private int YUE_DA_XIAO = 30;
    /// <summary>
    /// 年名称汉字数组
    /// </summary>
    private string NIAN_NAME = "零一二三四五六七八九";
    /// <summary>
    /// 月名称汉字数组
    /// </summary>
    private string YUE_NAME = "正二三四五六七八九十冬腊";
    /// <summary>
    /// 日名称汉字数组
    /// </summary>
    private string[] RI_NAME_ARRAY = new string[] { "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十", "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十", "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十", "卅一" };

    #region 农历选择器
    #region 界面初始化
    /// <summary>
    /// Must run before ShowToday or SetMonthList, because it creates the year, hour and minute
    /// wheels and sets choiceTime, which SetMonthList clones its template from.
    /// </summary>
    public void Init(Transform transform)
    {
        if (choiceTime != null)
        {
            UnityEngine.Object.Destroy(choiceTime);
        }
        //初始化时间为当前时间
        theYear = int.Parse(UserData.instance.NongLiData.NLRQ.NLN);
        // A month name missing from YUE_NAME gives IndexOf -1, so theMonth becomes 0; the same
        // rule gives theDay 0 below for an unknown day name.
        theMonth = YUE_NAME.IndexOf(UserData.instance.NongLiData.NLRQ.NLY) + 1;
        theDay = RI_NAME_ARRAY.ToList().IndexOf(UserData.instance.NongLiData.NLRQ.NLR) + 1;
        theMonthRun = UserData.instance.NongLiData.NLRQ.RYZT;
        Debug.LogError("时间选择器  农历  " + theYear + "  年  " + theMonth + "   月  " + theDay + "  日  " + theMonthRun + "  闰  ");
        choiceTime = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseNongLi"));
        choiceTime.transform.SetParent(transform, false);
        // The skin colour comes from the SkinColor preference, with a fixed hex default;
        // OnListViewSnapTargetChanged reuses it for the centred label.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        choiceTime.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/input/Sure").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/nongli").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/find").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;
        choiceTime.transform.Find("BG").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            //销毁界面
            UnityEngine.Object.Destroy(choiceTime);
            return;
        });
        // Jumps the year wheel to a typed year and rebuilds the month wheel for it.
        choiceTime.transform.Find("Type/input/Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            //输入年份
            string year = choiceTime.transform.Find("Type/input").GetComponent<InputField>().text;
            if (string.IsNullOrEmpty(year))
            {
                // An empty field only shows a toast; text that is not an integer makes int.Parse
                // throw.
                CommonUtil.Toast("请输入年份");
            }
            else
            {
                // Set directly here because SetMonthList, called below, reads selectedYear2 rather
                // than the wheel's position.
                selectedYear2 = int.Parse(year);
                // Uses the same index mapping as ShowToday: typed year 2023 gives index 2126, the
                // item labelled 2022, so 2023 is the item after it.
                mLoopListViewYear.MovePanelToItemIndex(int.Parse(year) + 104 - 1, 0f, 9999);
                mLoopListViewYear.MovePanelToItemIndex(int.Parse(year) + 104 - 1, 0f, 9999);
                SetMonthList();
            }
            return;
        });
        // The history query is left entirely to whatever GetChaoDaiAction holds when Init runs.
        choiceTime.transform.Find("Type/find").GetComponent<UIMessageButton>().AddClickEvent(GetChaoDaiAction);//查询黄历历代
        choiceTime.transform.Find("Operation/ReturnData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // Resets year, hour and minute to the initial values, then rebuilds the month wheel
            // for the current selectedYear2.
            ShowToday();
            ShowToday();
            SetMonthList();//显示当月日
            return;
        });
        choiceTime.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            //获取数据，销毁界面
            UnityEngine.Object.Destroy(choiceTime);
            // Destroys the view first; the handler reads the selected* fields, which stay on this
            // object.
            GainDataAction.Invoke();
            return;
        });

        #region 年
        // Count -1 together with the wrap-around index mapping in each item callback lets these
        // wheels scroll without an end in either direction.
        mLoopListViewYear = choiceTime.transform.Find("TimeData/ScrollViewYear").GetComponent<LoopListView2>();
        mLoopListViewYear.InitListView(-1, OnGetItemByIndexForYear);
        mLoopListViewYear.mOnSnapNearestChanged = OnYearSnapTargetChanged;//滚动回调
        // Finishing a year snap triggers SetMonthList, which in turn builds the month wheel whose
        // own snap-finish builds the day wheel.
        mLoopListViewYear.mOnSnapItemFinished = OnYearSnapItemFinished;//滚动结束的回调
        #endregion
        #region 时
        // Hour and minute wheels get no snap-finished handler, since nothing depends on them.
        mLoopListViewHour = choiceTime.transform.Find("TimeData/ScrollViewHour").GetComponent<LoopListView2>();
        mLoopListViewHour.InitListView(-1, OnGetItemByIndexForHour);
        mLoopListViewHour.mOnSnapNearestChanged = OnHourSnapTargetChanged;
        #endregion
        #region 分
        mLoopListViewMinute = choiceTime.transform.Find("TimeData/ScrollViewMinute").GetComponent<LoopListView2>();
        mLoopListViewMinute.InitListView(-1, OnGetItemByIndexForMinute);
        mLoopListViewMinute.mOnSnapNearestChanged = OnMinuteSnapTargetChanged;
        #endregion
        //显示当天的时间
        ShowToday();
    }
    /// <summary>
    /// 初始化时调用目前
    /// </summary>
    public void ShowToday()
    {
        // Each target index is one item before the wanted value. For example, year index
        // theYear+103 maps to theYear-1 in OnGetItemByIndexForYear, and at hour 0 the index -1
        // wraps to 23, so the wanted value is always the next item.
        mLoopListViewYear.MovePanelToItemIndex(theYear + 104 - 1, 0f, 9999);
        mLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0f, 9999);
        mLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0f, 9999);
    }
    #endregion

    #region 获得年月日时分item的容器
    /// <summary>
    /// 获得年item的容器
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private LoopListViewItem2 OnGetItemByIndexForYear(LoopListView2 listView, int index)
    {
        //生成滚动盒实例
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        // Labels cover years -104 to 9998: raw index 0 is year -104, and the cycle repeats every
        // 10103 indices.
        int itemTotalCount = -104;
        int itemPrefabDataTotalCount = 10103;
        // 计算真实的数据下标
        int realIndex = 0;
        // A non-negative index wraps with plain modulo.
        if (index >= 0)
        {
            realIndex = index % itemPrefabDataTotalCount;
        }
        else
        {
            // A negative index is folded into 0..N-1. With N=10103, index -1 gives 10103 + 0 - 1 =
            // 10102, the last slot, so scrolling back from 0 continues from the top of the range.
            realIndex = itemPrefabDataTotalCount + (index + 1) % itemPrefabDataTotalCount - 1;
        }
        realIndex += itemTotalCount;
        string str = realIndex.ToString();
        string year = string.Empty;
        // Writes each decimal digit as its NIAN_NAME character and a minus sign as 前. For example,
        // 2023 becomes 二零二三 and -5 becomes 前五.
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i].ToString() == "-")
            {
                year += "前";
            }
            else
            {
                year += NIAN_NAME[int.Parse(str[i].ToString())].ToString();
            }
        }
        item.gameObject.transform.Find("TextName").GetComponent<Text>().text = year;
        return item;
    }
    /// <summary>
    /// 获得月item的容器
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private LoopListViewItem2 OnGetItemByIndexForMonth(LoopListView2 listView, int index)
    {
        //生成滚动盒实例
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        // A year with a leap month gets 13 slots, with the leap month sitting at slot runYue,
        // right after the normal month of the same number.
        int itemTotalCount = runYue > 0 ? 13 : 12;
        int itemPrefabDataTotalCount = itemTotalCount;
        // 计算真实的数据下标
        int realIndex = 0;
        if (index >= 0)
        {
            realIndex = index % itemPrefabDataTotalCount;
        }
        else
        {
            realIndex = itemPrefabDataTotalCount + (index + 1) % itemPrefabDataTotalCount - 1;
        }
        // Trace with runYue=4: slots 0 to 3 show 正 to 四, slot 4 shows 闰四 using YUE_NAME[3], and
        // slots 5 to 12 shift back one to show 五 to 腊.
        bool isRun = runYue > 0 && runYue == realIndex;
        realIndex = Math.Abs(realIndex);
        item.gameObject.transform.Find("TextName").GetComponent<Text>().text = (isRun ? "闰" : string.Empty) + YUE_NAME[(runYue > 0 && runYue <= realIndex) ? realIndex - 1 : realIndex].ToString();
        return item;
    }
    /// <summary>
    /// 获得日item的容器
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private LoopListViewItem2 OnGetItemByIndexForDay(LoopListView2 listView, int index)
    {
        //生成滚动盒实例
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        // Day count comes from YUE_DA_XIAO, which OnMonthSnapItemFinished sets before this wheel
        // exists. RI_NAME_ARRAY has 31 names, so a count above 31 would index past its end.
        int itemPrefabDataTotalCount = YUE_DA_XIAO;
        // 计算真实的数据下标
        int realIndex = 0;
        if (index >= 0)
        {
            realIndex = index % itemPrefabDataTotalCount;
        }
        else
        {
            realIndex = itemPrefabDataTotalCount + (index + 1) % itemPrefabDataTotalCount - 1;
        }
        realIndex = Math.Abs(realIndex);
        item.gameObject.transform.Find("TextName").GetComponent<Text>().text = RI_NAME_ARRAY[realIndex];
        return item;
    }
    /// <summary>
    /// 获得时item的容器
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private LoopListViewItem2 OnGetItemByIndexForHour(LoopListView2 listView, int index)
    {
        //生成滚动盒实例
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        // The offset is 0, so slot n is hour n and 24 slots give hours 0 to 23.
        int itemTotalCount = 0;
        int itemPrefabDataTotalCount = 24;
        // 计算真实的数据下标
        int realIndex = 0;
        if (index >= 0)
        {
            realIndex = index % itemPrefabDataTotalCount;
        }
        else
        {
            realIndex = itemPrefabDataTotalCount + (index + 1) % itemPrefabDataTotalCount - 1;
        }
        realIndex += itemTotalCount;
        string shiChen = string.Empty;
        // Pairs each hour with its two-hour branch, where 子 covers both 23 and 0, so labels read
        // like "0子", "1丑" or "23子".
        switch (realIndex)
        {
            case 0:
            case 23:
                shiChen = "子";
                break;
            case 1:
            case 2:
                shiChen = "丑";
                break;
            case 3:
            case 4:
                shiChen = "寅";
                break;
            case 5:
            case 6:
                shiChen = "卯";
                break;
            case 7:
            case 8:
                shiChen = "辰";
                break;
            case 9:
            case 10:
                shiChen = "巳";
                break;
            case 11:
            case 12:
                shiChen = "午";
                break;
            case 13:
            case 14:
                shiChen = "未";
                break;
            case 15:
            case 16:
                shiChen = "申";
                break;
            case 17:
            case 18:
                shiChen = "酉";
                break;
            case 19:
            case 20:
                shiChen = "戌";
                break;
            case 21:
            case 22:
                shiChen = "亥";
                break;
        }
        item.gameObject.transform.Find("TextName").GetComponent<Text>().text = realIndex + shiChen;
        return item;
    }
    /// <summary>
    /// 获得分item的容器
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private LoopListViewItem2 OnGetItemByIndexForMinute(LoopListView2 listView, int index)
    {
        //生成滚动盒实例
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        int itemTotalCount = 0;
        // Sixty slots with no offset give labels "0" to "59".
        int itemPrefabDataTotalCount = 60;
        // 计算真实的数据下标
        int realIndex = 0;
        if (index >= 0)
        {
            realIndex = index % itemPrefabDataTotalCount;
        }
        else
        {
            realIndex = itemPrefabDataTotalCount + (index + 1) % itemPrefabDataTotalCount - 1;
        }
        realIndex += itemTotalCount;
        item.gameObject.transform.Find("TextName").GetComponent<Text>().text = realIndex.ToString();
        return item;
    }
    #endregion

    #region   滚动的回调方法
    private void OnYearSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        // GetIndexInShownItemList gives the item's position among the currently shown items; a
        // negative value means it is not among them, and the snap is ignored.
        int centerIndex = listView.GetIndexInShownItemList(item);

        if (centerIndex < 0)
        {
            return;
        }
        // The selection is recovered from the displayed label text, not from the index.
        string str = item.transform.Find("TextName").GetComponent<Text>().text;
        string num = string.Empty;
        for (int i = 0; i < str.Length; i++)
        {
            // Reverses the digit naming used in OnGetItemByIndexForYear: for 二零二三 each character's
            // position in NIAN_NAME gives "2023", which is parsed to 2023.
            num += NIAN_NAME.IndexOf(str[i]).ToString();
        }
        selectedYear = str;
        selectedYear2 = int.Parse(num);
        OnListViewSnapTargetChanged(listView, centerIndex);
    }
    private void OnMonthSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int centerIndex = listView.GetIndexInShownItemList(item);

        if (centerIndex < 0)
        {
            return;
        }

        string str = item.transform.Find("TextName").GetComponent<Text>().text;
        // Turns the month label back into month number 1 to 12 plus the leap flag. A label
        // matching no case leaves both values as they were.
        switch (str)
        {
            case "闰正":
                isRunYue = true;
                selectedMonth2 = 1;
                break;
            case "正":
                isRunYue = false;
                selectedMonth2 = 1;
                break;
            case "闰二":
                isRunYue = true;
                selectedMonth2 = 2;
                break;
            case "二":
                isRunYue = false;
                selectedMonth2 = 2;
                break;
            case "闰三":
                isRunYue = true;
                selectedMonth2 = 3;
                break;
            case "三":
                isRunYue = false;
                selectedMonth2 = 3;
                break;
            case "闰四":
                isRunYue = true;
                selectedMonth2 = 4;
                break;
            case "四":
                isRunYue = false;
                selectedMonth2 = 4;
                break;
            case "闰五":
                isRunYue = true;
                selectedMonth2 = 5;
                break;
            case "五":
                isRunYue = false;
                selectedMonth2 = 5;
                break;
            case "闰六":
                isRunYue = true;
                selectedMonth2 = 6;
                break;
            case "六":
                isRunYue = false;
                selectedMonth2 = 6;
                break;
            case "闰七":
                isRunYue = true;
                selectedMonth2 = 7;
                break;
            case "七":
                isRunYue = false;
                selectedMonth2 = 7;
                break;
            case "闰八":
                isRunYue = true;
                selectedMonth2 = 8;
                break;
            case "八":
                isRunYue = false;
                selectedMonth2 = 8;
                break;
            case "闰九":
                isRunYue = true;
                selectedMonth2 = 9;
                break;
            case "九":
                isRunYue = false;
                selectedMonth2 = 9;
                break;
            case "闰十":
                isRunYue = true;
                selectedMonth2 = 10;
                break;
            case "十":
                isRunYue = false;
                selectedMonth2 = 10;
                break;
            case "闰冬":
                isRunYue = true;
                selectedMonth2 = 11;
                break;
            case "冬":
                isRunYue = false;
                selectedMonth2 = 11;
                break;
            case "闰腊":
                isRunYue = true;
                selectedMonth2 = 12;
                break;
            case "腊":
                isRunYue = false;
                selectedMonth2 = 12;
                break;
        }
        selectedMonth = str;
        OnListViewSnapTargetChanged(listView, centerIndex);
    }
    private void OnDaySnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int centerIndex = listView.GetIndexInShownItemList(item);

        if (centerIndex < 0)
        {
            return;
        }
        // Stores the day name as displayed, e.g. 初五, without converting it to a number.
        string str = item.transform.Find("TextName").GetComponent<Text>().text;
        selectedDay = str;
        OnListViewSnapTargetChanged(listView, centerIndex);
    }
    private void OnHourSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int centerIndex = listView.GetIndexInShownItemList(item);

        if (centerIndex < 0)
        {
            return;
        }
        // Stores the hour label with its branch character, e.g. "13未".
        string str = item.transform.Find("TextName").GetComponent<Text>().text;
        selectedHour = str;
        OnListViewSnapTargetChanged(listView, centerIndex);
    }
    private void OnMinuteSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int centerIndex = listView.GetIndexInShownItemList(item);

        if (centerIndex < 0)
        {
            return;
        }
        // Stores the minute label as text, e.g. "7".
        string str = item.transform.Find("TextName").GetComponent<Text>().text;
        selectedMinute = str;
        OnListViewSnapTargetChanged(listView, centerIndex);
    }
    #endregion
    #region    仅仅用来实现年变化后月的变化的回调
    /// <summary>
    /// 年滚动回调
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="item"></param>
    void OnYearSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        // Rebuilds months only when a year snap finishes, not on every change while scrolling.
        SetMonthList();
    }
    /// <summary>
    /// 月滚动回调
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="item"></param>
    void OnMonthSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        // Month number and leap flag as the month wheel's label gave them: a leap month's length is
        // read from the leap bits, any other from the month table for selectedYear2.
        int month = selectedMonth2;
        if (isRunYue)
        {
            // The leap month's length comes from a per-year lookup, because its days cannot be
            // found through the 1 to 12 month number alone.
            YUE_DA_XIAO = DbData.GetRunYueDays(selectedYear2);
        }
        else
        {
            YUE_DA_XIAO = DbData.GetYueDays(selectedYear2, month);
        }
        //创建一个容器
        if (mLoopListViewDay != null)
        {
            // Replaces the day wheel with a fresh clone instead of resizing it, so the new
            // YUE_DA_XIAO takes effect when its items are created.
            UnityEngine.Object.Destroy(mLoopListViewDay.gameObject);
        }
        // Clones the ScrollViewDay template inside the prefab, while the template itself stays
        // untouched for the next rebuild.
        mLoopListViewDay = UnityEngine.Object.Instantiate(choiceTime.transform.Find("TimeData/ScrollViewDay").GetComponent<LoopListView2>());
        // A Unity clone keeps the source's active state, so it is switched on explicitly.
        mLoopListViewDay.gameObject.SetActive(true);
        mLoopListViewDay.transform.SetParent(choiceTime.transform.Find("TimeData"), false);
        mLoopListViewDay.InitListView(-1, OnGetItemByIndexForDay);
        mLoopListViewDay.mOnSnapNearestChanged = OnDaySnapTargetChanged;
        //显示当天的视时间
        mLoopListViewDay.MovePanelToItemIndex(theDay - 2, 0f, 9999);
        mLoopListViewDay.MovePanelToItemIndex(theDay - 2, 0f, 9999);
    }
    #endregion
    void OnListViewSnapTargetChanged(LoopListView2 listView, int targetIndex)
    {
        // Recolours every shown label so only the snapped item uses skinColor and the rest go back
        // to black. targetIndex is a shown-list position, the same kind of index that
        // GetShownItemByIndex takes.
        int count = listView.ShownItemCount;
        for (int i = 0; i < count; ++i)
        {
            LoopListViewItem2 item = listView.GetShownItemByIndex(i);
            Text textLabel = item.transform.Find("TextName").GetComponent<Text>();
            if (i == targetIndex)
            {
                textLabel.color = skinColor;
            }
            else
            {
                textLabel.color = Color.black;
            }
        }
    }

    /// <summary>
    /// 计算月、日
    /// </summary>
    public void SetMonthList()
    {
        // runYue must be refreshed before the month wheel is created, because
        // OnGetItemByIndexForMonth reads it to choose 12 or 13 slots.
        runYue = DbData.GetIsRunYue(selectedYear2);//每次更改滚轮数据时同步计算当前年有没有闰月
        Debug.Log(selectedYear2 + " 闰月为  " + runYue);
        //创建一个容器
        if (mLoopListViewMonth != null)
        {
            UnityEngine.Object.Destroy(mLoopListViewMonth.gameObject);
        }
        // Rebuilds the month wheel by cloning the ScrollViewMonth template in the same way as the
        // day wheel, and activates and re-parents the clone under TimeData.
        mLoopListViewMonth = UnityEngine.Object.Instantiate(choiceTime.transform.Find("TimeData/ScrollViewMonth").GetComponent<LoopListView2>());
        mLoopListViewMonth.gameObject.SetActive(true);
        mLoopListViewMonth.transform.SetParent(choiceTime.transform.Find("TimeData"), false);
        mLoopListViewMonth.InitListView(-1, OnGetItemByIndexForMonth);
        mLoopListViewMonth.mOnSnapNearestChanged = OnMonthSnapTargetChanged;//月执行回调方法数据
        // The day wheel exists only after this handler has run once, i.e. after the month wheel's
        // first snap finishes.
        mLoopListViewMonth.mOnSnapItemFinished = OnMonthSnapItemFinished;//重新计算日
        //显示当天的月视图
        if (runYue > 0 && runYue < theMonth)
        {
            // A leap month before theMonth pushes it one slot later. With runYue=4 and theMonth=6,
            // index 5 is 五 and the item after it is 六 at slot 6.
            mLoopListViewMonth.MovePanelToItemIndex(theMonth + 1 - 2, 0f, 9999);
            mLoopListViewMonth.MovePanelToItemIndex(theMonth + 1 - 2, 0f, 9999);
        }
        else if (runYue == theMonth && theMonthRun)
        {
            // When the initial date is itself the leap month, the wanted slot is runYue. With
            // theMonth=4, index 3 is 四 and the item after it is 闰四.
            mLoopListViewMonth.MovePanelToItemIndex(theMonth + 1 - 2, 0f, 9999);
            mLoopListViewMonth.MovePanelToItemIndex(theMonth + 1 - 2, 0f, 9999);
        }
        else
        {
            // Without an earlier leap month, month m is at slot m-1. For theMonth 1 the index -1
            // wraps to 腊, and 正 follows it.
            mLoopListViewMonth.MovePanelToItemIndex(theMonth - 2, 0f, 9999);
            mLoopListViewMonth.MovePanelToItemIndex(theMonth - 2, 0f, 9999);
        }
    }
    #endregion


}
