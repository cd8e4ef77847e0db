/*
 * Builds a four-column picker from the ChooseGanZhi prefab, where each column scrolls without end
 * through names from the fixed tables below. Init wires up only the year and day columns. When the
 * year column finishes snapping, the month column is rebuilt as a fresh clone of its template.
 * That clone reads the month table chosen by the first character of selectedYear, and the day
 * column rebuilds the hour column the same way from selectedDay. Each column's snap-changed
 * callback copies the snapped item's text into its selected field and recolours the shown items.
 * GainData destroys the picker and then calls GainDataAction, which reads those fields.
 */
using SuperScrollView;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChooseGanZhi
{
    /// <summary>
    /// Year and day lists are found in the prefab during Init. Month and hour lists stay null until
    /// the first year or day snap finishes, and each later snap replaces them with a new clone.
    /// </summary>
    public LoopListView2 mLoopListViewYear;
    public LoopListView2 mLoopListViewMonth;
    public LoopListView2 mLoopListViewDay;
    public LoopListView2 mLoopListViewHour;

    /// <summary>
    /// Each holds the text of the item its column last snapped to. Each stays null until that
    /// column reports a snap, so selectedMonth and selectedHour stay null until their lists exist.
    /// </summary>
    public string selectedYear;
    public string selectedMonth;
    public string selectedDay;
    public string selectedHour;

    /// <summary>
    /// Holds 60 names grouped by first character. The year and day columns both cycle through this
    /// one table.
    /// </summary>
    private string[] YEAR_DAY_NAME = new string[]{ "癸亥","甲子","甲戌","甲申","甲午","甲辰","甲寅","乙丑","乙亥","乙酉","乙未","乙巳",
                "乙卯","丙寅","丙子","丙戌","丙申","丙午","丙辰","丁卯","丁丑","丁亥","丁酉","丁未","丁巳","戊寅","戊子","戊戌","戊申",
                "戊午","戊辰","己巳","己卯","己丑","己亥","己酉","己未","庚午","庚辰","庚寅","庚子","庚戌","庚申","辛未","辛巳","辛卯",
                "辛丑","辛亥","辛酉","壬申","壬午","壬辰","壬寅","壬子","壬戌","癸酉","癸未","癸巳","癸卯","癸丑" };
    /// <summary>
    /// Month tables of 12 entries each. OnGetItemByIndexForMonth picks one by the first character
    /// of selectedYear, with two characters mapped to each table.
    /// </summary>
    private string[] Yue_NAME_JIA_JI = new string[]{"丁丑", "丙寅", "丁卯", "戊辰", "己巳", "庚午", "辛未", "壬申", "癸酉", "甲戌", "乙亥", "丙子"};
    private string[] Yue_NAME_YI_GENG = new string[]{ "己丑", "戊寅", "己卯", "庚辰", "辛巳", "壬午", "癸未", "甲申", "乙酉", "丙戌", "丁亥", "戊子" };
    private string[] Yue_NAME_BING_XIN = new string[] { "辛丑", "庚寅", "辛卯", "壬辰", "癸巳", "甲午", "乙未", "丙申", "丁酉", "戊戌", "己亥", "庚子" };
    private string[] Yue_NAME_DING_REN = new string[] { "癸丑", "壬寅", "癸卯", "甲辰", "乙巳", "丙午", "丁未", "戊申", "己酉", "庚戌", "辛亥", "壬子" };
    private string[] Yue_NAME_WU_GUI = new string[] { "乙丑", "甲寅", "乙卯", "丙辰", "丁巳", "戊午", "己未", "庚申", "辛酉", "壬戌", "癸亥", "甲子" };

    /// <summary>
    /// Hour tables, read with an index from 0 to 11 by OnGetItemByIndexForHour and chosen by the
    /// first character of selectedDay.
    /// </summary>
    private string[] SHI_NAME_JIA_JI = new string[] { "乙亥", "甲子", "乙丑", "丙寅", "丁卯", "戊辰", "己巳", "庚午", "辛未", "壬申", "癸酉", "甲戌", "乙亥" };
    private string[] SHI_NAME_YI_GENG = new string[] { "丁亥", "丙子","丁丑", "戊寅", "己卯", "庚辰", "辛巳", "壬午", "癸未", "甲申", "乙酉", "丙戌" };
    private string[] SHI_NAME_BING_XIN = new string[] { "己亥", "戊子", "己丑", "庚寅", "辛卯", "壬辰", "癸巳", "甲午", "乙未", "丙申", "丁酉", "戊戌" };
    private string[] SHI_NAME_DING_REN = new string[] { "辛亥", "庚子", "辛丑", "壬寅", "癸卯", "甲辰", "乙巳", "丙午", "丁未", "戊申", "己酉", "庚戌" };
    private string[] SHI_NAME_WU_GUI = new string[] { "癸亥", "壬子", "癸丑", "甲寅", "乙卯", "丙辰", "丁巳", "戊午", "己未", "庚申", "辛酉", "壬戌" };

    /// <summary>
    /// Set from PlayerPrefs in Init. It tints the title and the GainData text and marks the snapped
    /// item in every column.
    /// </summary>
    private Color skinColor;
    /// <summary>
    /// Invoked with no arguments after the picker is destroyed. It must be assigned before GainData
    /// is pressed, or invoking null throws NullReferenceException.
    /// </summary>
    public Action GainDataAction;

    private GameObject choiceTime;

    /// <summary>
    /// Must run before anything else. It instantiates the prefab under transform, hooks up the
    /// three buttons and the backdrop, and initialises the year and day lists. The month and hour
    /// columns are not created here.
    /// </summary>
    public void Init(Transform transform)
    {
        choiceTime = UnityEngine.Object.Instantiate(BDFramework.ResourceMgr.BResources.Load<GameObject>("PrefabCommon", "ChooseGanZhi"));
        choiceTime.transform.SetParent(transform, false);

        // Parses a hex string from PlayerPrefs, using the default when nothing is stored.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        choiceTime.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;

        // Tapping the backdrop or ReturnData only closes the picker; GainDataAction is not called.
        choiceTime.transform.Find("BG").GetComponent<UIMessageButton>().AddClickEvent(()
           =>
        {
            UnityEngine.Object.Destroy(choiceTime);
        });

        choiceTime.transform.Find("Operation/ReturnData").GetComponent<UIMessageButton>().AddClickEvent(()
         =>
        {
            UnityEngine.Object.Destroy(choiceTime);

        });
        // Unity's Destroy takes effect at the end of the frame, and the selected fields live on
        // this object, so GainDataAction can still read them.
        choiceTime.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(()
        =>
        {
            UnityEngine.Object.Destroy(choiceTime);

            GainDataAction();
        });

        mLoopListViewYear = choiceTime.transform.Find("TimeData/ScrollViewYear").GetComponent<LoopListView2>();
        // A count of -1 gives an unbounded list, and the item callback wraps any index, negative
        // ones too, onto the table. The snap-finished handler is what creates the month column.
        mLoopListViewYear.InitListView(-1, OnGetItemByIndexForYear);
        mLoopListViewYear.mOnSnapNearestChanged = OnYearSnapTargetChanged;
        mLoopListViewYear.mOnSnapItemFinished = OnYearSnapItemFinished;

        mLoopListViewDay = choiceTime.transform.Find("TimeData/ScrollViewDay").GetComponent<LoopListView2>();
        mLoopListViewDay.InitListView(-1, OnGetItemByIndexForDay);
        mLoopListViewDay.mOnSnapNearestChanged = OnDaySnapTargetChanged;
        mLoopListViewDay.mOnSnapItemFinished = OnDaySnapItemFinished;
    }

    /// <summary>
    /// Maps a list index onto YEAR_DAY_NAME, wrapping in both directions. Index 61 gives 61 % 60 =
    /// 1, which is 甲子. Index -1 gives 60 + 0 - 1 = 59, which is 癸丑. Index -61 gives 60 + (-60 % 60)
    /// - 1 = 59 again.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndexForYear(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        // Only the flag is set; pooled items need no further one-time setup.
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int comingYear = 0;
        int leftYearCount = YEAR_DAY_NAME.Length;

        int year = 0;
        if (index >= 0)
        {
            year = index % leftYearCount;
        }
        else
        {
            // C# % keeps the sign of the dividend, so (index + 1) % count lies in -(count-1)..0.
            // Adding count - 1 then lands in 0..count-1.
            year = leftYearCount + ((index + 1) % leftYearCount) - 1;
        }
        // comingYear is 0, so no offset is added.
        year = year + comingYear;

        item.transform.Find("TextName").GetComponent<Text>().text = YEAR_DAY_NAME[year];

        return item;
    }

    /// <summary>
    /// Uses the same 12-slot wrapping as the year callback, then fills the text from the month
    /// table chosen by selectedYear's first character. Every YEAR_DAY_NAME entry starts with one of
    /// the ten characters in the cases, so a year taken from that table always matches a branch. A
    /// null or empty selectedYear throws at the index.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndexForMonth(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int comingMonth = 0;
        int leftMonthCount = 12;

        int month = 0;
        if (index >= 0)
        {
            month = index % leftMonthCount;
        }
        else
        {
            month = leftMonthCount + ((index + 1) % leftMonthCount) - 1;
        }
        month = month + comingMonth;

        // For example, selectedYear 丙午 starts with 丙, so index 0 shows Yue_NAME_BING_XIN[0], which
        // is 辛丑, and index -1 shows slot 11, which is 庚子.
        switch (selectedYear[0].ToString())
        {
            case "甲":
            case "己":
                item.transform.Find("TextName").GetComponent<Text>().text = Yue_NAME_JIA_JI[month];
                break;
            case "乙":
            case "庚":
                item.transform.Find("TextName").GetComponent<Text>().text = Yue_NAME_YI_GENG[month];
                break;
            case "丙":
            case "辛":
                item.transform.Find("TextName").GetComponent<Text>().text = Yue_NAME_BING_XIN[month];
                break;
            case "丁":
            case "壬":
                item.transform.Find("TextName").GetComponent<Text>().text = Yue_NAME_DING_REN[month];
                break;
            case "戊":
            case "癸":
                item.transform.Find("TextName").GetComponent<Text>().text = Yue_NAME_WU_GUI[month];
                break;
        }

        return item;
    }

    /// <summary>
    /// The day column shares the 60-name table and the wrapping with the year column, so both offer
    /// the same names.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndexForDay(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int comingDay = 0;
        int leftDayCount = YEAR_DAY_NAME.Length;

        int day = 0;
        if (index >= 0)
        {
            day = index % leftDayCount;
        }
        else
        {
            day = leftDayCount + ((index + 1) % leftDayCount) - 1;
        }
        day = day + comingDay;

        item.transform.Find("TextName").GetComponent<Text>().text = YEAR_DAY_NAME[day];

        return item;
    }

    /// <summary>
    /// Hour counterpart of the month callback: 12 slots, with the table chosen by selectedDay's
    /// first character. Index 13 wraps to 1, so a day starting with 癸 shows SHI_NAME_WU_GUI[1],
    /// which is 壬子.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndexForHour(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int comingHour = 0;
        int leftHourCount = 12;

        int hour = 0;
        if (index >= 0)
        {
            hour = index % leftHourCount;
        }
        else
        {
            hour = leftHourCount + ((index + 1) % leftHourCount) - 1;
        }
        hour = hour + comingHour;

        // A null or empty selectedDay throws here. Day names come from YEAR_DAY_NAME, whose first
        // characters all appear among these cases.
        switch (selectedDay[0].ToString())
        {
            case "甲":
            case "己":
                item.transform.Find("TextName").GetComponent<Text>().text = SHI_NAME_JIA_JI[hour];
                break;
            case "乙":
            case "庚":
                item.transform.Find("TextName").GetComponent<Text>().text = SHI_NAME_YI_GENG[hour];
                break;
            case "丙":
            case "辛":
                item.transform.Find("TextName").GetComponent<Text>().text = SHI_NAME_BING_XIN[hour];
                break;
            case "丁":
            case "壬":
                item.transform.Find("TextName").GetComponent<Text>().text = SHI_NAME_DING_REN[hour];
                break;
            case "戊":
            case "癸":
                item.transform.Find("TextName").GetComponent<Text>().text = SHI_NAME_WU_GUI[hour];
                break;
        }

        return item;
    }

    /// <summary>
    /// Fires when the item nearest the snap point changes. An item not found in the shown list,
    /// which gives an index below 0, is ignored.
    /// </summary>
    void OnYearSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }

        // Storing the displayed text means selectedYear holds a table name, which the month
        // callback later switches on.
        selectedYear = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }

    void OnMonthSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }

        // selectedMonth is only ever set from this cloned list, since the month column exists only
        // after a year snap finishes.
        selectedMonth = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }

    void OnDaySnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }

        // This value chooses the hour table when OnDaySnapItemFinished next rebuilds the hour
        // list.
        selectedDay = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }

    void OnHourSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }

        selectedHour = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }

    /// <summary>
    /// When the year column comes to rest, the previous month list is destroyed and the
    /// ScrollViewMonth template is cloned again. This makes every month item regenerate from the
    /// new selectedYear. The clone gets only a nearest-changed handler, so no further rebuild hangs
    /// off the month column.
    /// </summary>
    void OnYearSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        if (mLoopListViewMonth != null)
        {
            UnityEngine.Object.Destroy(mLoopListViewMonth.gameObject);
        }

        // Clones the template found in the prefab, never the previous clone.
        mLoopListViewMonth = UnityEngine.Object.Instantiate(choiceTime.transform.Find("TimeData/ScrollViewMonth").GetComponent<LoopListView2>());
        mLoopListViewMonth.gameObject.SetActive(true);
        // Passing false keeps the clone's local layout as copied from the template under TimeData.
        mLoopListViewMonth.transform.SetParent(choiceTime.transform.Find("TimeData"), false);

        mLoopListViewMonth.InitListView(-1, OnGetItemByIndexForMonth);
        mLoopListViewMonth.mOnSnapNearestChanged = OnMonthSnapTargetChanged;
    }

    /// <summary>
    /// Same rebuild as OnYearSnapItemFinished, applied to the hour column and driven by the day
    /// column through selectedDay.
    /// </summary>
    void OnDaySnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        if (mLoopListViewHour != null)
        {
            UnityEngine.Object.Destroy(mLoopListViewHour.gameObject);
        }

        mLoopListViewHour = UnityEngine.Object.Instantiate(choiceTime.transform.Find("TimeData/ScrollViewHour").GetComponent<LoopListView2>());
        mLoopListViewHour.gameObject.SetActive(true);
        mLoopListViewHour.transform.SetParent(choiceTime.transform.Find("TimeData"), false);

        mLoopListViewHour.InitListView(-1, OnGetItemByIndexForHour);
        mLoopListViewHour.mOnSnapNearestChanged = OnHourSnapTargetChanged;
    }

    /// <summary>
    /// Recolours only the items currently shown. The item at targetIndex in the shown list gets
    /// skinColor and every other one gets black, which clears the highlight left by an earlier
    /// snap.
    /// </summary>
    void OnListViewSnapTargetChanged(LoopListView2 listView, int targetIndex)
    {
        int count = listView.ShownItemCount;
        for (int i = 0; i < count; ++i)
        {
            Text item = listView.GetShownItemByIndex(i).transform.Find("TextName").GetComponent<Text>();
            if (i == targetIndex)
            {
                item.color = skinColor;
            }
            else
            {
                item.color = Color.black;
            }
        }
    }
}
