/*
 * Builds a date and time picker popup from the ChooseJieQiLi prefab, with wrapping scroll lists
 * for year, month, day, hour and minute, and keeps the label each list snaps to in the selected
 * fields. Init reads the starting year, month and day from UserData, starts every list except day,
 * and positions them through ShowToday. The day list is rebuilt each time a month snap finishes,
 * because its length comes from DbData for the selected year and month, so year and month must be
 * selected before a day list exists. The GainData button destroys the popup and calls
 * GainDataAction, which can read the stored selections.
 */
using BDFramework.ResourceMgr;
using SuperScrollView;
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 选节气里
/// </summary>
public class ChooseJieQiLi
{
    public LoopListView2 mLoopListViewYear;
    public LoopListView2 mLoopListViewMonth;
    public LoopListView2 mLoopListViewDay;
    public LoopListView2 mLoopListViewHour;
    public LoopListView2 mLoopListViewMinute;
    public string selectedYear;
    public string selectedMonth;
    public string selectedDay;
    public string selectedHour;
    public string selectedMinute;
    /// <summary>
    /// Starting year, month and day parsed in Init; ShowToday and the day-list rebuild scroll back
    /// to these values.
    /// </summary>
    private int theYear;
    private int theMonth;
    private int theDay;
    /// <summary>
    /// Day count for the selected month, set before each day-list rebuild; OnGetItemByIndexForDay
    /// uses it as the wrap length, so a zero value makes its modulo throw DivideByZeroException.
    /// </summary>
    public int days;
    public GameObject choiceTime;
    /// <summary>
    /// Twelve characters, one appended to each month label by position, with month 1 taking the
    /// first.
    /// </summary>
    private string YUE_NAME = "寅卯辰巳午未申酉戌亥子丑";
    private Color skinColor;
    public Action GainDataAction;
    public Action GetChaoDaiAction;
    public void Init(Transform transform)
    {
        // Calling Init again removes the previous popup before a new one is created.
        if (choiceTime != null)
        {
            GameObject.Destroy(choiceTime);
        }
        // int.Parse throws FormatException if any stored part is not a plain integer.
        theYear = int.Parse(UserData.instance.JieQiLiData.JQLSJ.JQN);
        theMonth = int.Parse(UserData.instance.JieQiLiData.JQLSJ.JQY);
        theDay = int.Parse(UserData.instance.JieQiLiData.JQLSJ.JQR);
        choiceTime = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseJieQiLi"));
        choiceTime.transform.SetParent(transform, false);
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        choiceTime.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/input/Sure").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/jieqili").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Type/find").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;
        choiceTime.transform.Find("BG").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UnityEngine.Object.Destroy(choiceTime);
        });
        choiceTime.transform.Find("Type/input/Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            string year = choiceTime.transform.Find("Type/input").GetComponent<InputField>().text;
            // An empty field only shows a toast. Otherwise the text becomes selectedYear at once
            // and the year list moves to index year - 2, the same offset ShowToday uses;
            // non-numeric text makes int.Parse throw.
            if (string.IsNullOrEmpty(year))
            {
                CommonUtil.Toast("请输入年份");
            }
            else
            {
               selectedYear= year;
               mLoopListViewYear.MovePanelToItemIndex(int.Parse(year) - 2, 0, 9999);
               mLoopListViewYear.MovePanelToItemIndex(int.Parse(year) - 2, 0, 9999);
            }
        });
        // The delegate's current value is passed here, so GetChaoDaiAction must be assigned before
        // Init; assigning it later does not reach this button.
        choiceTime.transform.Find("Type/find").GetComponent<UIMessageButton>().AddClickEvent(GetChaoDaiAction);
        choiceTime.transform.Find("Operation/ReturnData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // ReturnData resets the lists to the start values without closing the popup; the day
            // list is not moved here.
            ShowToday();
            ShowToday();
        });
        choiceTime.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // The popup is destroyed first, then GainDataAction runs; it is read at click time and
            // must be set by then.
            UnityEngine.Object.Destroy(choiceTime);
            GainDataAction.Invoke();
        });
        mLoopListViewYear = choiceTime.transform.Find("TimeData/ScrollViewYear").GetComponent<LoopListView2>();
        mLoopListViewYear.InitListView(-1, OnGetItemByIndexForYear);
        mLoopListViewYear.mOnSnapNearestChanged = OnYearSnapTargetChanged;

        mLoopListViewMonth = choiceTime.transform.Find("TimeData/ScrollViewMonth").GetComponent<LoopListView2>();
        mLoopListViewMonth.InitListView(-1, OnGetItemByIndexForMonth);
        mLoopListViewMonth.mOnSnapNearestChanged = OnMonthSnapTargetChanged;
        // Only the month list has a finished-snap callback, and that callback builds the day list.
        mLoopListViewMonth.mOnSnapItemFinished = OnMonthSnapItemFinished;

        mLoopListViewHour = choiceTime.transform.Find("TimeData/ScrollViewHour").GetComponent<LoopListView2>();
        mLoopListViewHour.InitListView(-1, OnGetItemByIndexForHour);
        mLoopListViewHour.mOnSnapNearestChanged = OnHourSnapTargetChanged;

        mLoopListViewMinute = choiceTime.transform.Find("TimeData/ScrollViewMinute").GetComponent<LoopListView2>();
        mLoopListViewMinute.InitListView(-1, OnGetItemByIndexForMinute);
        mLoopListViewMinute.mOnSnapNearestChanged = OnMinuteSnapTargetChanged;
        // Runs only after the year, month, hour and minute lists exist, because ShowToday
        // dereferences each of them.
        ShowToday();
    }
    public void ShowToday()
    {
        DateTime now = DateTime.Now;
        // Each target index is one below the value it displays. Hour and minute add nothing, so
        // now.Hour - 1 displays the hour before the current one. For example, 14 gives index 13,
        // which shows "13".
        mLoopListViewYear.MovePanelToItemIndex(theYear - 2, 0, 9999);
        // Year and month come from the values read in Init rather than the clock. For example,
        // month 5 targets index 3, which carries the label 4.
        mLoopListViewMonth.MovePanelToItemIndex(theMonth - 2, 0, 9999);
        mLoopListViewHour.MovePanelToItemIndex(now.Hour - 1, 0, 9999);
        mLoopListViewMinute.MovePanelToItemIndex(now.Minute - 1, 0, 9999);
    }
    LoopListViewItem2 OnGetItemByIndexForYear(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        // count 1 shifts labels up by one, so index 0 shows 1 and index 2022 shows 2023; the list
        // wraps after 9999 values.
        int count = 1;
        int MaxCount = 9999;
        int mValue = 0;
        if (index >= 0)
        {
            mValue = index % MaxCount;
        }
        else
        {
            mValue = MaxCount + (index + 1) % MaxCount - 1;
        }
        mValue += count;
        item.transform.Find("TextName").GetComponent<Text>().text = mValue.ToString();
        return item;
    }
    LoopListViewItem2 OnGetItemByIndexForMonth(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        int count = 1;
        int MaxCount = 12;
        int mValue = 0;
        if (index >= 0)
        {
            mValue = index % MaxCount;
        }
        else
        {
            mValue = MaxCount + (index + 1) % MaxCount - 1;
        }
        mValue += count;
        // Labels join the number 1 to 12 with its character. Index 0 gives 1 plus the first
        // character, and index -1 wraps to 12 plus the last.
        item.transform.Find("TextName").GetComponent<Text>().text = mValue + YUE_NAME[mValue - 1].ToString();
        return item;
    }
    LoopListViewItem2 OnGetItemByIndexForDay(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        int count = 1;
        // days is read on every item request; the list is rebuilt whenever the month changes, so
        // the length stays consistent within one list.
        int MaxCount = days;
        int mValue = 0;
        if (index >= 0)
        {
            mValue = index % MaxCount;
        }
        else
        {
            mValue = MaxCount + (index + 1) % MaxCount - 1;
        }
        mValue += count;
        item.transform.Find("TextName").GetComponent<Text>().text = mValue.ToString();
        return item;
    }
    LoopListViewItem2 OnGetItemByIndexForHour(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        // count is zero, so hours show 0 to 23 and each index equals its label.
        int count = 0;
        int MaxCount = 24;
        int mValue = 0;
        if (index >= 0)
        {
            mValue = index % MaxCount;
        }
        else
        {
            mValue = MaxCount + (index + 1) % MaxCount - 1;
        }
        mValue += count;
        item.transform.Find("TextName").GetComponent<Text>().text = mValue.ToString();
        return item;
    }
    LoopListViewItem2 OnGetItemByIndexForMinute(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        // Minutes show 0 to 59, and each index equals its label.
        int count = 0;
        int MaxCount = 60;
        int mValue = 0;
        if (index >= 0)
        {
            mValue = index % MaxCount;
        }
        else
        {
            mValue = MaxCount + (index + 1) % MaxCount - 1;
        }
        mValue += count;
        item.transform.Find("TextName").GetComponent<Text>().text = mValue.ToString();
        return item;
    }
    void OnYearSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int targetIndex = listView.GetIndexInShownItemList(item);
        if (targetIndex < 0)
        {
            return;
        }
        Text selectText = item.transform.Find("TextName").GetComponent<Text>();
        selectedYear = selectText.text;
        OnListViewSnapTargetChanged(listView, targetIndex);
    }
    void OnMonthSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int targetIndex = listView.GetIndexInShownItemList(item);
        if (targetIndex < 0)
        {
            return;
        }
        Text selectText = item.transform.Find("TextName").GetComponent<Text>();
        string old = selectText.text;
        // Drops the one trailing character added from YUE_NAME and keeps the number, so 12 plus
        // its character becomes 12, which OnMonthSnapItemFinished parses.
        selectedMonth = old.Substring(0, old.Length - 1);
        OnListViewSnapTargetChanged(listView, targetIndex);
    }
    void OnDaySnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        // Attached only to day-list clones, in OnMonthSnapItemFinished.
        int targetIndex = listView.GetIndexInShownItemList(item);
        if (targetIndex < 0)
        {
            return;
        }
        Text selectText = item.transform.Find("TextName").GetComponent<Text>();
        selectedDay = selectText.text;
        OnListViewSnapTargetChanged(listView, targetIndex);
    }
    void OnHourSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int targetIndex = listView.GetIndexInShownItemList(item);
        if (targetIndex < 0)
        {
            return;
        }
        Text selectText = item.transform.Find("TextName").GetComponent<Text>();
        selectedHour = selectText.text;
        OnListViewSnapTargetChanged(listView, targetIndex);
    }
    void OnMinuteSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int targetIndex = listView.GetIndexInShownItemList(item);
        if (targetIndex < 0)
        {
            return;
        }
        Text selectText = item.transform.Find("TextName").GetComponent<Text>();
        selectedMinute = selectText.text;
        OnListViewSnapTargetChanged(listView, targetIndex);
    }
    void OnMonthSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        // selectedYear and selectedMonth must already hold numeric strings from earlier snaps or
        // the Sure button; int.Parse throws on null or other text.
        days = DbData.GetJieQiLiYueDays(int.Parse(selectedYear), int.Parse(selectedMonth));
        if (mLoopListViewDay != null)
        {
            // The previous clone is destroyed so that only one day list sits under TimeData.
            GameObject.Destroy(mLoopListViewDay.gameObject);
        }
        // The prefab's ScrollViewDay is used as a template: a copy is made, activated and
        // parented, so each month change starts a fresh list with the new day count.
        mLoopListViewDay = UnityEngine.Object.Instantiate(choiceTime.transform.Find("TimeData/ScrollViewDay").GetComponent<LoopListView2>());
        mLoopListViewDay.gameObject.SetActive(true);
        mLoopListViewDay.transform.SetParent(choiceTime.transform.Find("TimeData"), false);
        mLoopListViewDay.InitListView(-1, OnGetItemByIndexForDay);
        mLoopListViewDay.mOnSnapNearestChanged = OnDaySnapTargetChanged;
        // Targets index theDay - 2, whose label is theDay - 1, the same offset used for year and
        // month.
        mLoopListViewDay.MovePanelToItemIndex(theDay - 2, 0, 9999);
        mLoopListViewDay.MovePanelToItemIndex(theDay - 2, 0, 9999);
    }
    void OnListViewSnapTargetChanged(LoopListView2 listView, int targetIndex)
    {
        // Recolors every shown row, so the previous highlight returns to black without being
        // tracked.
        int count = listView.ShownItemCount;
        for (int i = 0; i < count; i++)
        {
            LoopListViewItem2 item = listView.GetShownItemByIndex(i);
            Text t = item.transform.Find("TextName").GetComponent<Text>();
            if (i == targetIndex)
            {
                t.color = skinColor;
            }
            else
            {
                t.color = Color.black;
            }
        }
    }
}
