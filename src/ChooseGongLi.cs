/*
 * Builds a five-column year, month, day, hour and minute picker from the ChooseGongLi prefab,
 * where each column is an unbounded list of numbers. startYear, YearCount, title and
 * GetChaoDaiAction are read during Init. Init wires the buttons and lists, then scrolls every
 * column to the current local time through ShowToday. Each column's snap-changed callback stores
 * the snapped number as text in its selected field and highlights that item. The columns do not
 * depend on each other: the day column always offers 1 to 31, whatever the month.
 */
using SuperScrollView;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChooseGongLi
{
    /// <summary>
    /// All five are found in the prefab by Init and re-fetched on each later Init.
    /// </summary>
    public LoopListView2 mLoopListViewYear;
    public LoopListView2 mLoopListViewMonth;
    public LoopListView2 mLoopListViewDay;
    public LoopListView2 mLoopListViewHour;
    public LoopListView2 mLoopListViewMinute;

    /// <summary>
    /// Digit strings taken from the snapped item text, or from the typed year for selectedYear.
    /// They stay null until a snap or an entry sets them.
    /// </summary>
    public string selectedYear;
    public string selectedMonth;
    public string selectedDay;
    public string selectedHour;
    public string selectedMinute;

    public string SelectedRiLi = "公历";

    public UnityEngine.GameObject choiceTime;
    private Color skinColor;
    public Action GainDataAction;
    /// <summary>
    /// Its value is registered on the find button when Init runs, so assigning it later does not
    /// change that button.
    /// </summary>
    public Action GetChaoDaiAction;//切换到朝代

    /// <summary>
    /// startYear is the year shown at index 0. YearCount is the cycle length and must be above
    /// zero, because the year callback takes index % YearCount.
    /// </summary>
    public int startYear;
    public int YearCount;

    /// <summary>
    /// Copied into Title/Text by Init, so it has to be set before Init runs.
    /// </summary>
    public string title;

    public void Init(Transform transform)
    {
        // Destroys a picker left by an earlier Init, so calling Init again leaves just one
        // instance.
        if (choiceTime != null)
        {
            UnityEngine.Object.Destroy(choiceTime);
        }

        choiceTime = UnityEngine.Object.Instantiate(BDFramework.ResourceMgr.BResources.Load<GameObject>("PrefabCommon", "ChooseGongLi"));
        choiceTime.transform.SetParent(transform, false);

        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        choiceTime.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/input/Sure").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/gongli").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/find").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;
        choiceTime.transform.Find("Title/Text").GetComponent<Text>().text = this.title;

        choiceTime.transform.Find("BG").GetComponent<UIMessageButton>().AddClickEvent(()
           =>
        {
            UnityEngine.Object.Destroy(choiceTime);
        });
        

        choiceTime.transform.Find("Type/input/Sure").GetComponent<UIMessageButton>().AddClickEvent(()
          =>
        {
            // Empty input shows a toast and changes nothing. Otherwise selectedYear takes the raw
            // text immediately, and int.Parse throws FormatException if the text is not an
            // integer.
            string year = choiceTime.transform.Find("Type/input").GetComponent<InputField>().text;
            if (string.IsNullOrEmpty(year))
            {
                CommonUtil.Toast("请输入年份");
            }
            else
            {
                selectedYear = year;
                // Index year - startYear - 1 is the item one before the typed year. With startYear
                // 1900 and input 2000 the index is 99, which shows 1999.
                mLoopListViewYear.MovePanelToItemIndex(int.Parse(year) - this.startYear-1, 0);
                mLoopListViewYear.MovePanelToItemIndex(int.Parse(year) - this.startYear-1, 0);
            }
        });

        choiceTime.transform.Find("Type/find").GetComponent<UIMessageButton>().AddClickEvent(this.GetChaoDaiAction);

        // ReturnData scrolls every column back to the current time and leaves the picker open.
        choiceTime.transform.Find("Operation/ReturnData").GetComponent<UIMessageButton>().AddClickEvent(()
           =>
        {
            this.ShowToday();
            this.ShowToday();
        });
        choiceTime.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(()
           =>
        {
            // Unity defers Destroy to the end of the frame, and the selected fields belong to this
            // object, so GainDataAction can still read them.
            UnityEngine.Object.Destroy(choiceTime);

            GainDataAction();
        });

        mLoopListViewYear = choiceTime.transform.Find("TimeData/ScrollViewYear").GetComponent<LoopListView2>();
        mLoopListViewMonth = choiceTime.transform.Find("TimeData/ScrollViewMonth").GetComponent<LoopListView2>();
        mLoopListViewDay = choiceTime.transform.Find("TimeData/ScrollViewDay").GetComponent<LoopListView2>();
        mLoopListViewHour = choiceTime.transform.Find("TimeData/ScrollViewHour").GetComponent<LoopListView2>();
        mLoopListViewMinute = choiceTime.transform.Find("TimeData/ScrollViewMinute").GetComponent<LoopListView2>();

        // A count of -1 makes each list unbounded, and every callback wraps any index, negative
        // included, into its range.
        mLoopListViewYear.InitListView(-1, OnGetItemByIndexForYear);
        mLoopListViewMonth.InitListView(-1, OnGetItemByIndexForMonth);
        mLoopListViewDay.InitListView(-1, OnGetItemByIndexForDay);
        mLoopListViewHour.InitListView(-1, OnGetItemByIndexForHour);
        mLoopListViewMinute.InitListView(-1, OnGetItemByIndexForMinute);

        mLoopListViewYear.mOnSnapNearestChanged = OnYearSnapTargetChanged;
        mLoopListViewMonth.mOnSnapNearestChanged = OnMonthSnapTargetChanged;
        mLoopListViewDay.mOnSnapNearestChanged = OnDaySnapTargetChanged;
        mLoopListViewHour.mOnSnapNearestChanged = OnHourSnapTargetChanged;
        mLoopListViewMinute.mOnSnapNearestChanged = OnMinuteSnapTargetChanged;

        // Must come after InitListView, because ShowToday moves all five lists.
        this.ShowToday();
    }

    /// <summary>
    /// Moves each column so the item placed at the panel start is the one just before the current
    /// value. The month and day callbacks add 1 to the index, hence -2 for those and -1 elsewhere.
    /// In July, Month - 2 = 5, which shows 6. In January the index is -1, which wraps to 12. At
    /// hour 0 or minute 0 the index -1 wraps to 23 or 59.
    /// </summary>
    public void ShowToday()
    {
        DateTime time = DateTime.Now;

        mLoopListViewYear.MovePanelToItemIndex(time.Year - this.startYear - 1, 0);
        mLoopListViewMonth.MovePanelToItemIndex(time.Month - 2, 0);
        mLoopListViewDay.MovePanelToItemIndex(time.Day - 2, 0);
        mLoopListViewHour.MovePanelToItemIndex(time.Hour - 1, 0);
        mLoopListViewMinute.MovePanelToItemIndex(time.Minute - 1, 0);
        
    }

    /// <summary>
    /// Shows startYear + index mod YearCount. With startYear 1900 and YearCount 200, index 205
    /// shows 1905 and index -1 shows 1900 + 199 = 2099.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndexForYear(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int comingYear = this.startYear;
        int leftYearCount = this.YearCount;

        int year = 0;
        if (index >= 0)
        {
            year = index % leftYearCount;
        }
        else
        {
            // C# % keeps the dividend's sign, so this maps any negative index into 0..YearCount-1,
            // matching the forward wrap.
            year = leftYearCount + (index + 1) % leftYearCount - 1;
        }
        year = year + comingYear;

        item.transform.Find("TextName").GetComponent<Text>().text = year.ToString();

        return item;
    }

    LoopListViewItem2 OnGetItemByIndexForMonth(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        // Adding 1 makes index 0 show 1, so the 12 slots read 1 to 12, and index -1 shows 12.
        int comingMonths = 1;
        int leftMonthCount = 12;

        int month = 0;
        if (index >= 0)
        {
            month = index % leftMonthCount;
        }
        else
        {
            month = leftMonthCount + (index + 1) % leftMonthCount - 1;
        }
        month = month + comingMonths;

        item.transform.Find("TextName").GetComponent<Text>().text = month.ToString();

        return item;
    }

    LoopListViewItem2 OnGetItemByIndexForDay(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        // Always 31 slots reading 1 to 31; the chosen month does not shorten this list.
        int comingDay = 1;
        int leftDayCount = 31;

        int day = 0;
        if (index >= 0)
        {
            day = index % leftDayCount;
        }
        else
        {
            day = leftDayCount + (index + 1) % leftDayCount - 1;
        }
        day = day + comingDay;

        item.transform.Find("TextName").GetComponent<Text>().text = day.ToString();

        return item;
    }

    LoopListViewItem2 OnGetItemByIndexForHour(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        // Hours run 0 to 23 with no offset, so index 24 shows 0 again.
        int comingHour = 0;
        int leftHourCount = 24;

        int hour = 0;
        if (index >= 0)
        {
            hour = index % leftHourCount;
        }
        else
        {
            hour = leftHourCount + (index + 1) % leftHourCount - 1;
        }
        hour = hour + comingHour;

        item.transform.Find("TextName").GetComponent<Text>().text = hour.ToString();

        return item;
    }

    LoopListViewItem2 OnGetItemByIndexForMinute(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        // Minutes run 0 to 59 with no offset, and index -1 shows 59.
        int comingMinute = 0;
        int leftMinuteCount = 60;

        int minute = 0;
        if (index >= 0)
        {
            minute = index % leftMinuteCount;
        }
        else
        {
            minute = leftMinuteCount + (index + 1) % leftMinuteCount - 1;
        }
        minute = minute + comingMinute;

        item.transform.Find("TextName").GetComponent<Text>().text = minute.ToString();

        return item;
    }

    /// <summary>
    /// Ignores items missing from the shown list. Otherwise it stores the snapped number's text and
    /// recolours the shown items.
    /// </summary>
    void OnYearSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }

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

    void OnMinuteSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }

        selectedMinute = item.transform.Find("TextName").GetComponent<Text>().text;
        OnListViewSnapTargetChanged(listView, index);
    }

    /// <summary>
    /// Gives the shown item at targetIndex skinColor and every other shown item black, clearing any
    /// earlier highlight.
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
