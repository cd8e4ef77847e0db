/*
 * Builds a popup of looping scroll lists for choosing one of the nine DA_YUN_NAME entries, one of
 * the 24 ZUO_XIANG_NAME entries and a year, and reports the choice through GainDataAction. Init
 * creates the panel and wires the first two lists. Each time the first list finishes snapping, a
 * fresh year list is cloned from the ScrollViewNian template, with years starting at the
 * LIU_NIAN_NAME value at selectedYun's position. Snap callbacks copy the centred item's text into
 * selectedYun, selectedXiang or selectedNain and recolour the shown items.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using SuperScrollView;
using System;

/// <summary>
/// 选择运年月
/// </summary>
public class ChooseYunXiangNian
{
	private string[] DA_YUN_NAME = new string[] { "坎一运", "坤二运", "震三运", "巽四运", "中五运", "乾六运", "兑七运", "艮八运", "离九运" };

	private string[] ZUO_XIANG_NAME = new string[] { "坐午向子", "坐丁向癸", "坐未向丑", "坐坤向艮", "坐申向寅", "坐庚向甲", "坐酉向卯", "坐辛向乙", "坐戌向辰", "坐乾向巽", "坐亥向巳", "坐壬向丙", "坐子向午", "坐癸向丁", "坐丑向未", "坐艮向坤", "坐寅向申", "坐甲向庚", "坐卯向酉", "坐乙向辛", "坐辰向戌", "坐巽向乾", "坐巳向亥", "坐丙向壬" };

	/// <summary>
	/// Parallel to DA_YUN_NAME: OnGetItemByIndexForNian indexes it by DA_YUN_NAME position, so both
	/// arrays need the same order and length.
	/// </summary>
	private int[] LIU_NIAN_NAME = new int[] { 1864, 1884, 1904, 1924, 1944, 1964, 1984, 2004, 2024 };


	/// <summary>
	/// 运年月ListView
	/// </summary>
	public LoopListView2 mLoopListViewYun;
	/// <summary>
	/// 运年月ListView
	/// </summary>
	public LoopListView2 mLoopListViewXiang;
	/// <summary>
	/// 运年月ListView
	/// </summary>
	public LoopListView2 mLoopListViewNian;
	/// <summary>
	/// 选择运
	/// </summary>
	public string selectedYun;
	/// <summary>
	/// 选择向
	/// </summary>
	public string selectedXiang;
	/// <summary>
	/// 选择年
	/// </summary>
	public string selectedNain;

	// 馆所颜色
	private Color skinColor;
	/// <summary>
	/// 选择的时间
	/// </summary>
	public Action GainDataAction;
	// 运年月选择界面
	private GameObject choiceTime;

	public ChooseYunXiangNian()
	{

	}

	public void Init(Transform transform)
	{
		// The popup is parented to the caller's Transform and is destroyed by any of the three
		// buttons wired below.
		choiceTime = GameObject.Instantiate(BDFramework.ResourceMgr.BResources.Load<GameObject>("PrefabCommon", "ChooseYunXiangNian"));
		choiceTime.transform.SetParent(transform, false);

		skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

		choiceTime.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
		choiceTime.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;

		// 隐藏列表
		choiceTime.transform.Find("BG").GetComponent<UIMessageButton>().AddClickEvent(() =>
		{
			// Tapping the background closes the popup without invoking GainDataAction.
			GameObject.Destroy(choiceTime);
		});

		// 返回设置
		choiceTime.transform.Find("Operation/ReturnData").GetComponent<UIMessageButton>().AddClickEvent(() =>
		{
			GameObject.Destroy(choiceTime);
		});

		// 获取运年月
		choiceTime.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
		{
			// The selected fields live on this object, so they stay readable after the popup is
			// destroyed.
			GameObject.Destroy(choiceTime);
			GainDataAction();
		});

		mLoopListViewYun = choiceTime.transform.Find("TimeData/ScrollViewYun").GetComponent<LoopListView2>();
		// Passed -1 as the item count; the callbacks below map any index, negative ones included,
		// onto the name arrays.
		mLoopListViewYun.InitListView(-1, OnGetItemByIndexForYun);
		mLoopListViewYun.mOnSnapNearestChanged = OnYunSnapTargetChanged;
		// Only this list has a snap-finished handler, since its value decides which years the year
		// list shows.
		mLoopListViewYun.mOnSnapItemFinished = OnYunSnapItemFinished;

		mLoopListViewXiang = choiceTime.transform.Find("TimeData/ScrollViewXiang").GetComponent<LoopListView2>();
		mLoopListViewXiang.InitListView(-1, OnGetItemByIndexForXiang);
		mLoopListViewXiang.mOnSnapNearestChanged = OnXiangSnapTargetChanged;

		// Starts the first list at index 6 of DA_YUN_NAME.
		mLoopListViewYun.MovePanelToItemIndex(6, 0, 9999);
	}

	/// <summary>
	/// 运
	/// </summary>
	/// <param name="listView"></param>
	/// <param name="index"></param>
	/// <returns></returns>
	private LoopListViewItem2 OnGetItemByIndexForYun(LoopListView2 listView, int index)
	{
		LoopListViewItem2 item = listView.NewListViewItem("Item");

		if (!item.IsInitHandlerCalled)
		{
			item.IsInitHandlerCalled = true;
		}

		int startValue = 0;
		int maxValue = 9;
		int tmpIndex;

		if (index >= 0)
		{
			tmpIndex = index % maxValue;
		}
		else
		{
			// Wraps negative indices backwards: for index -1, 9 + (0 % 9) - 1 gives 8, the last
			// name; for -9, 9 + (-8) - 1 gives 0.
			tmpIndex = (maxValue + ((index + 1) % maxValue)) - 1;
		}

		tmpIndex += startValue;

		item.transform.Find("TextName").GetComponent<Text>().text = DA_YUN_NAME[tmpIndex];

		return item;
	}

	/// <summary>
	/// 向
	/// </summary>
	/// <param name="listView"></param>
	/// <param name="index"></param>
	/// <returns></returns>
	private LoopListViewItem2 OnGetItemByIndexForXiang(LoopListView2 listView, int index)
	{
		LoopListViewItem2 item = listView.NewListViewItem("Item");

		if (!item.IsInitHandlerCalled)
		{
			item.IsInitHandlerCalled = true;
		}

		int startValue = 0;
		int maxValue = 24;
		int tmpIndex;

		if (index >= 0)
		{
			tmpIndex = index % maxValue;
		}
		else
		{
			// Same wrap over 24 entries: index -2 gives 24 + (-1) - 1 = 22.
			tmpIndex = (maxValue + ((index + 1) % maxValue)) - 1;
		}

		tmpIndex += startValue;

		item.transform.Find("TextName").GetComponent<Text>().text = ZUO_XIANG_NAME[tmpIndex];

		return item;
	}
	/// <summary>
	/// 年
	/// </summary>
	/// <param name="listView"></param>
	/// <param name="index"></param>
	/// <returns></returns>
	private LoopListViewItem2 OnGetItemByIndexForNian(LoopListView2 listView, int index)
	{
		LoopListViewItem2 item = listView.NewListViewItem("Item");

		if (!item.IsInitHandlerCalled)
		{
			item.IsInitHandlerCalled = true;
		}

		// If selectedYun is the third name, the start is 1904, so index 5 shows 1909 and index 25
		// wraps to 1909 again.
		int startValue = LIU_NIAN_NAME[DA_YUN_NAME.ToList().IndexOf(selectedYun)];
		int maxValue = 20;
		int tmpIndex;

		if (index >= 0)
		{
			tmpIndex = index % maxValue;
		}
		else
		{
			tmpIndex = (maxValue + ((index + 1) % maxValue)) - 1;
		}

		tmpIndex += startValue;

		item.transform.Find("TextName").GetComponent<Text>().text = tmpIndex.ToString();

		return item;
	}

	private void OnYunSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
	{
		int index = listView.GetIndexInShownItemList(item);

		if (index < 0)
		{
			return;
		}

		// The displayed text becomes the selection, and OnGetItemByIndexForNian looks it up again
		// in DA_YUN_NAME.
		selectedYun = item.transform.Find("TextName").GetComponent<Text>().text;

		OnListViewSnapTargetChanged(listView, index);
	}

	private void OnXiangSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
	{
		int index = listView.GetIndexInShownItemList(item);

		if (index < 0)
		{
			return;
		}

		selectedXiang = item.transform.Find("TextName").GetComponent<Text>().text;

		OnListViewSnapTargetChanged(listView, index);
	}

	private void OnNianSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
	{
		int index = listView.GetIndexInShownItemList(item);

		if (index < 0)
		{
			return;
		}

		selectedNain = item.transform.Find("TextName").GetComponent<Text>().text;

		OnListViewSnapTargetChanged(listView, index);
	}

	private void OnYunSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
	{
		if (mLoopListViewNian != null)
		{
			// Removes the year list built after the previous snap so only one copy exists under
			// TimeData.
			UnityEngine.GameObject.Destroy(mLoopListViewNian.gameObject);
		}

		// Clones the template, which stays untouched so it can be cloned again after the next
		// snap.
		mLoopListViewNian = GameObject.Instantiate(choiceTime.transform.Find("TimeData/ScrollViewNian").GetComponent<LoopListView2>());
		mLoopListViewNian.gameObject.SetActive(true);
		mLoopListViewNian.transform.SetParent(choiceTime.transform.Find("TimeData"), false);
		mLoopListViewNian.InitListView(-1, OnGetItemByIndexForNian);
		mLoopListViewNian.mOnSnapNearestChanged = OnNianSnapTargetChanged;
	}

	private void OnListViewSnapTargetChanged(LoopListView2 listView, int targetIndex)
	{
		// Only the item at targetIndex gets the skin colour; every other shown item is reset to
		// black.
		int count = listView.ShownItemCount;
		for (int i = 0; i < count; ++i)
		{
			Text name = listView.GetShownItemByIndex(i).transform.Find("TextName").GetComponent<Text>();
			if (i == targetIndex)
			{
				name.color = skinColor;
			}
			else
			{
				name.color = Color.black;
			}
		}
	}
}
