/*
 * Builds a popup from the ChooseGuaMing prefab with two wrapping scroll lists that share one name
 * table, and records the label each list snaps to. Init must run first: it picks the table from
 * its type argument, wires the close and confirm buttons, and only then starts both lists, whose
 * item callbacks read that table. Each snap callback stores the snapped label in selectedZhu or
 * selectedBian and recolors the visible rows so that only the snapped one uses the skin color.
 * Confirming destroys the popup and then calls GainDataAction, which can read those two fields.
 */
using BDFramework.ResourceMgr;
using SuperScrollView;
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 选择卦名
/// </summary>
public class ChooseGuaMing
{
    public LoopListView2 mLoopListViewZhu;
    public LoopListView2 mLoopListViewBian;
    /// <summary>
    /// Hold the label text of the last row each list snapped to, and stay null until the first
    /// snap.
    /// </summary>
    public string selectedZhu;
    public string selectedBian;
    /// <summary>
    /// Filled by Init; both lists index into this same array, so the two columns offer the same
    /// choices.
    /// </summary>
    private string[] GUA_NAME;
    private Color skinColor;
    /// <summary>
    /// Read when GainData is clicked, so it may be assigned after Init, but it must be set before
    /// that click or the invocation throws.
    /// </summary>
    public Action GainDataAction;
    private GameObject choiceTime;
    public void Init(Transform transform, string type)
    {
        choiceTime = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseGuaMing"));
        choiceTime.transform.SetParent(transform, false);
        // The skin color comes from the saved hex string, with a default when none is stored, and
        // tints the title, the confirm label and the snapped row.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        choiceTime.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        choiceTime.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;
        choiceTime.transform.Find("BG").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UnityEngine.Object.Destroy(choiceTime);
        });
        choiceTime.transform.Find("Operation/ReturnData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UnityEngine.Object.Destroy(choiceTime);
        });
        choiceTime.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UnityEngine.Object.Destroy(choiceTime);
            GainDataAction.Invoke();
        });

        // The table must be set before the lists start below, because their item callbacks read
        // GUA_NAME.Length; this branch gives 64 names, and any other type gives the 8-entry list.
        if (type == "卦名")
        {
            GUA_NAME = new string[]{"泽风大过",
        "乾为天","兑为泽","离为火","震为雷","巽为风","坎为水","艮为山","坤为地",
        "天山遁","天泽履","天地否","天风姤","天水讼","天火同人","天雷无妄",
        "地风升","地水师","地山谦","地天泰","地泽临","地雷复","地火明夷",
        "水风井","水地比","水雷屯","水天需","水泽节","水山蹇","水火既济",
        "火地晋","火山旅","火风鼎","火泽睽","火天大有","火雷噬嗑","火水未济",
        "山水蒙","山风蛊","山火贲","山地剥","山雷颐","山泽损","山天大畜",
        "风地观","风雷益","风山渐","风水涣","风天小畜","风火家人","风泽中孚",
        "雷火丰","雷地豫","雷风恒","雷水解","雷天大壮","雷山小过","雷泽归妹",
        "泽雷随","泽山咸","泽天夬","泽地萃","泽水困","泽火革"};
            choiceTime.transform.Find("Type/zhugua").GetComponent<Text>().text = "主卦";
            choiceTime.transform.Find("Type/biangua").GetComponent<Text>().text = "变卦";
        }
        else
        {
            GUA_NAME = new string[]{
            "坤8","乾1","兑2","离3","震4","巽5","坎6","艮7"};
            choiceTime.transform.Find("Type/zhugua").GetComponent<Text>().text = "上卦";
            choiceTime.transform.Find("Type/biangua").GetComponent<Text>().text = "下卦";
        }

        mLoopListViewZhu = choiceTime.transform.Find("TimeData/ScrollViewZhu").GetComponent<LoopListView2>();
        // An item count of -1 leaves the list unbounded, so the callbacks receive negative as well
        // as positive indexes and must wrap both onto the table.
        mLoopListViewZhu.InitListView(-1, OnGetItemByIndexForZhu);
        mLoopListViewZhu.mOnSnapNearestChanged = OnZhuSnapTargetChanged;

        mLoopListViewBian = choiceTime.transform.Find("TimeData/ScrollViewBian").GetComponent<LoopListView2>();
        mLoopListViewBian.InitListView(-1, OnGetItemByIndexForBian);
        mLoopListViewBian.mOnSnapNearestChanged = OnBainSnapTargetChanged;
    }
    LoopListViewItem2 OnGetItemByIndexForZhu(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        int count = 0;
        int MaxCount = GUA_NAME.Length;
        int mValue = 0;
        if (index >= 0)
        {
            mValue = index % MaxCount;
        }
        else
        {
            // Negative indexes wrap from the end: with 8 names, -1 gives 8 + 0 - 1 = 7, -2 gives 8
            // + (-1) - 1 = 6, and -9 gives 7 again, so the table repeats in both directions.
            mValue = MaxCount + (index + 1) % MaxCount - 1;
        }
        // count is zero, so labels are taken from the table without a shift.
        mValue += count;
        item.transform.Find("TextName").GetComponent<Text>().text = GUA_NAME[mValue];
        return item;
    }
    LoopListViewItem2 OnGetItemByIndexForBian(LoopListView2 listView, int index)
    {
        // Uses the same mapping as the Zhu callback over the same table.
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        int count = 0;
        int MaxCount = GUA_NAME.Length;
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
        item.transform.Find("TextName").GetComponent<Text>().text = GUA_NAME[mValue];
        return item;
    }
    void OnZhuSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        // A negative index means the item is not among the shown rows, so nothing is stored or
        // recolored.
        int targetIndex = listView.GetIndexInShownItemList(item);
        if (targetIndex < 0)
        {
            return;
        }
        Text selectText = item.transform.Find("TextName").GetComponent<Text>();
        selectedZhu = selectText.text;
        OnListViewSnapTargetChanged(listView, targetIndex);
    }
    void OnBainSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int targetIndex = listView.GetIndexInShownItemList(item);
        if (targetIndex < 0)
        {
            return;
        }
        Text selectText = item.transform.Find("TextName").GetComponent<Text>();
        selectedBian = selectText.text;
        OnListViewSnapTargetChanged(listView, targetIndex);
    }
    void OnListViewSnapTargetChanged(LoopListView2 listView, int targetIndex)
    {
        // Every shown row is recolored on each snap, so the previous highlight is reset to black
        // without being tracked.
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
