/*
 * Shows a swipeable almanac where each horizontal list item is one Gregorian day, and item index i
 * means 0001-01-01 plus i days. FirstLoadData sets up the LoopListView2 and jumps to the stored
 * date. OnGetItemByIndex then moves the shared pair thisDataTime and nlliPage to each requested
 * index and asks the server for that day through GetLaoHuangLi. HandleLaoHuangLi fills an item's
 * Top and Bottom sections from the decoded reply and from DbData lookups, and rebinds each
 * section's click to a detail dialog built in the shared CommonDialog or ShiChenDialog. The title
 * picker, the today button and snap changes move the list or relabel the year-month title, and
 * OnEndDrag keeps a swipe to a single page.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SuperScrollView;
using BDFramework.UI;
using BDFramework.ResourceMgr;
using LitJson;

/// <summary>
/// 处理老黄历逻辑
/// </summary>
[UI(4, "Windows/LaoHuangLiPage")]
public class Window_LaoHuangLiPage : AWindow
{
	#region 组件	
	/// <summary>
	/// 顶部栏
	/// </summary>
	[TransformPath("TitleBar/back")]
	public UIMessageButton btn_back;
	/// <summary>
	/// 筛选左侧时间
	/// </summary>
	[TransformPath("TitleBar/title")]
	public UIMessageButton btn_title;
	/// <summary>
	/// 时间显示
	/// </summary>
	[TransformPath("TitleBar/title")]
	public Text text_title;
	/// <summary>
	/// 定位至今天
	/// </summary>
	[TransformPath("TitleBar/today")]
	public UIMessageButton btn_today;
	/// <summary>
	/// 滚动布局组件
	/// </summary>
	[TransformPath("ScrollView/Viewport/Content/ScrollViewHuangLi")]
	public LoopListView2 ScrollViewHuangLi;
	/// <summary>
	/// 八字排盘按钮
	/// </summary>
	[TransformPath("ScrollView/Viewport/Content/BaZiPaiPan")]
	public UIMessageButton BaZiPaiPan;
	/// <summary>
	/// 全天时辰弹窗
	/// </summary>
	[TransformPath("ShiChenDialog")]
	public UIMessageButton ShiChenDialog;
	/// <summary>
	/// 全天时辰
	/// </summary>
	[TransformPath("ShiChenDialog/ShiChen")]
	public GridLayoutGroup DialogShiChen;
	/// <summary>
	/// 公共弹窗
	/// </summary>
	[TransformPath("CommonDialog")]
	public UIMessageButton CommonDialog;
	/// <summary>
	/// 黄历标题
	/// </summary>
	[TransformPath("CommonDialog/BG/title")]
	public Text YiJiTitle;
	/// <summary>
	/// 公共弹窗内容
	/// </summary>
	[TransformPath("CommonDialog/ScrollView/Viewport/Content")]
	public VerticalLayoutGroup CommonContent;
	/// <summary>
	/// 公共弹窗单项
	/// </summary>
	[TransformPath("CommonDialog/ScrollView/Viewport/item")]
	public VerticalLayoutGroup CommonItem;
	#endregion

	/// <summary>
	/// 节假日标识颜色
	/// </summary>
	Color32 TE_SHU_RI_ZI_ZHU_TI = new Color32(232, 17, 35, 255);
	/// <summary>
	/// 普通日子主题色
	/// </summary>
	Color32 PU_TONG_RI_ZI_ZHU_TI = new Color32(22, 115, 48, 255);
	/// <summary>
	/// 星期数据
	/// </summary>
	string[] XING_QI_SHU_JU = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
    /// <summary>
    /// 总数
    /// </summary>
    private int mPageCount = 0;
	/// <summary>
	/// 是否初始化完成
	/// </summary>
	private bool IsInit = false;
	/// <summary>
	/// 当前加载位子
	/// </summary>
	private int nlliPage;
	/// <summary>
	/// 是否乱动
	/// </summary>
	bool toItemType = false;
	/// <summary>
	/// 当前日期数据
	/// </summary>
	DateTime thisDataTime = UserData.instance.HuangLiDataTime;
	/// <summary>
	/// 节假日数据
	/// </summary>
	string[] TE_SHU_JIE_RI_SHU_JU = { "元旦", "除夕", "春节", "清明节", "劳动节", "端午节", "中秋节", "国庆节" };
	/// <summary>
	/// 十二时辰干
	/// </summary>
	string SHI_CHEN_GAN_NAME = "子丑寅卯辰巳午未申酉戌亥";

	/// <summary>
	/// 静态页面实例
	/// </summary>
	public static Window_LaoHuangLiPage _thisPage;

	/// <summary>
	/// Only forwards the prefab path to AWindow; all setup happens later in Init and FirstLoadData.
	/// </summary>
	public Window_LaoHuangLiPage(string path) : base(path)
	{
	}

	public override void FirstLoadData()
	{
		// Loads the reply held under the same route that GetLaoHuangLi posts to. It must be
		// assigned before InitListView, because the very first item built is drawn from this
		// stored reply instead of from a new request.
		datalhlData = NetMessage.GetDataManager<ApiResult>("rl/GetHuangLiInfo", false);
		var initParam = LoopListViewInitParam.CopyDefaultInitParam();
		// A very large snap velocity threshold lets snapping start while the list is still moving
		// fast. Together with OnEndDrag choosing the target, this keeps each swipe on one day.
		initParam.mSnapVecThreshold = 99999;
		// Page count is the days from 0001-01-01 to 9999-12-31, which is 3652058, so valid item
		// indexes run from 0 to 3652057.
		mPageCount = new DateTime(9999, 12, 31).Subtract(new DateTime(1, 1, 1)).Days;
		//监听
		ScrollViewHuangLi.mOnEndDragAction = OnEndDrag;
		// Both listeners are hooked before InitListView, so drags and snap changes are handled
		// from the first frame the list shows.
		ScrollViewHuangLi.mOnSnapNearestChanged = OnSnapTargetGongLiChanged;
		// While IsInit is true, OnGetItemByIndex returns null, so InitListView builds no pages.
		// Pages are first requested by the MovePanelToItemIndex call below, after IsInit is reset.
		IsInit = true;
		// Index of the stored date. For example, 2000-01-01 gives 730119, and the list opens on
		// that item.
		nlliPage = thisDataTime.Subtract(new DateTime(1, 1, 1)).Days;
		// The last argument 0 is the start index. Nothing is built yet because of IsInit, and the
		// real starting page comes from the jump to nlliPage.
		ScrollViewHuangLi.InitListView(mPageCount, OnGetItemByIndex, initParam, 0);
		IsInit = false;
		// The jump uses offset 0. It triggers the first OnGetItemByIndex calls, and the first of
		// those renders datalhlData.
		ScrollViewHuangLi.MovePanelToItemIndex(nlliPage, 0.0f, 1);
		base.FirstLoadData();
	}

	public override void Init()
	{
		//定义初始对象
		_thisPage = this;
		// _thisPage is set just before this line, so other code can reach this page through the
		// static field as soon as Init runs.
		base.Init();
		//顶部栏-->返回上级
		btn_back.AddClickEvent(() =>
		{
			// Leaves the page through the shared page stack helper; nothing here is saved or
			// cleared first.
			CommonUtil.BackPage();
		});
		//顶部筛选日期-->显示
		text_title.text = thisDataTime.Year + "年" + thisDataTime.Month + "月";
		//顶部筛选日期-->修改
		btn_title.AddClickEvent(() =>
		{
			// A new picker is built on every click. It covers years 1 to 9999 in Gregorian mode,
			// matching the range of the list itself.
			var chooseGongLiNongLi = new ChooseGongNongLi();
			chooseGongLiNongLi.gStartYear = 1; chooseGongLiNongLi.gYearCount = 9999;
            chooseGongLiNongLi.nStartYear = 1; chooseGongLiNongLi.nYearCount = 9999;
            chooseGongLiNongLi.gTitle = "公元1年—公元9999年";
            chooseGongLiNongLi.nTitle = "公元1年—公元9999年";
			chooseGongLiNongLi.BiaoZhunType="公历";
			// The picker is attached under this page's Transform.
			chooseGongLiNongLi.Init(Transform);
			// Runs when the user confirms a date. The picker exposes its choice as year, month and
			// day strings.
			chooseGongLiNongLi.GainDataAction = () =>
			{
				text_title.text = chooseGongLiNongLi.gSelectedYear + "年" + chooseGongLiNongLi.gSelectedMonth + "月";
				// int.Parse throws on a non-numeric string, and the DateTime constructor throws on
				// an impossible day. Either happens after the title text changes but before
				// thisDataTime or nlliPage change.
				thisDataTime = new DateTime(int.Parse(chooseGongLiNongLi.gSelectedYear), int.Parse(chooseGongLiNongLi.gSelectedMonth), int.Parse(chooseGongLiNongLi.gSelectedDay));
				// With toItemType false, OnSnapTargetGongLiChanged skips the snap caused by this
				// jump, so the title set from the picker is not overwritten.
				toItemType = false;
				// nlliPage must stay the day index of thisDataTime, because OnGetItemByIndex steps
				// new dates from that pair. For example, 2000-01-02 gives 730120.
				nlliPage = thisDataTime.Subtract(new DateTime(1, 1, 1)).Days;
				ScrollViewHuangLi.MovePanelToItemIndex(nlliPage, 0.0f, 1);
			};
		});
		//顶部到今天
		btn_today.AddClickEvent(() =>
		{
			// DateTime.Now carries a time of day, but Subtract(...).Days drops the partial day, so
			// the index is still today's page.
			thisDataTime = DateTime.Now;
			text_title.text = thisDataTime.Year + "年" + thisDataTime.Month + "月";
			// The same reset as the picker path: skip one snap relabel, keep the date and index
			// matched, then jump with no offset.
			toItemType = false;
			nlliPage = thisDataTime.Subtract(new DateTime(1, 1, 1)).Days;
			ScrollViewHuangLi.MovePanelToItemIndex(nlliPage, 0.0f, 1);
		});
		//八字排盘跳转
		BaZiPaiPan.AddClickEvent(() =>
		{
			// Opens the four-pillar page by name, the same target the bazi block in each day item
			// uses.
			CommonUtil.NextPage("BaZiPaiPan");
		});
	}
	/// <summary>
	/// 初始化主体
	/// </summary>
	/// <param name="IsTSRQ">是否特殊日期</param>
	void InitZhuTi(bool IsTSRQ, Transform hlInfoTRF)
	{
		// Picks one of two palettes: red for weekends and listed holidays, green otherwise. Each
		// element set in one branch is also set in the other, so a recycled item never keeps
		// colors or icons from a previous day.
		if (IsTSRQ) //特殊日期
		{
			hlInfoTRF.Find("Top/yangli").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Top/nongli").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			// Icons come from the PicCommon sprite set; the red and green variants differ only in
			// their sprite names.
			hlInfoTRF.Find("Top/icon3").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "lhl_red");
			hlInfoTRF.Find("Top/jieqinum").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/huangheidao/title").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/erbaxiu/title").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/yishi/icon").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "yir");
			hlInfoTRF.Find("Bottom/jishi/icon").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "jir");
			hlInfoTRF.Find("Bottom/bazi/icon").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "almanac_con_imgr");
			hlInfoTRF.Find("Bottom/bazi/title").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/richong/title").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/taishen/title").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/pengzu/title").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/shiershen/title").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/jishen/title").GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
		}
		else
		{
			hlInfoTRF.Find("Top/yangli").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Top/nongli").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Top/icon3").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "lhl_green");
			hlInfoTRF.Find("Top/jieqinum").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/huangheidao/title").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/erbaxiu/title").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/yishi/icon").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "yig");
			hlInfoTRF.Find("Bottom/jishi/icon").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "jig");
			hlInfoTRF.Find("Bottom/bazi/icon").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "almanac_con_imgg");
			hlInfoTRF.Find("Bottom/bazi/title").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/richong/title").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/taishen/title").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/pengzu/title").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/shiershen/title").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
			hlInfoTRF.Find("Bottom/jishen/title").GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
		}
	}

	/// <summary>
    /// 根据序列号拼包
    /// </summary>
    private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
    {
        // Returns nothing while InitListView runs, so no page is built before thisDataTime and
        // nlliPage are ready.
        if (IsInit) return null;

        // Indexes outside the list's bounds get no item.
        if (pageIndex < 0 || pageIndex >= mPageCount)
        {
            return null;
        }

        // Items are recycled by the list, so everything HandleLaoHuangLi writes must overwrite or
        // reset what a previous day left in the same item.
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        // The flag is only set here; no one-time setup is done per item.
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
		// Only the first item built is filled from the stored datalhlData, with no request. After
		// that nowPages is 1 and this branch is never taken again.
		if (nowPages == 0)
		{
			nowPages++;
			HandleLaoHuangLi(new KeyValuePair<Transform, ApiResult>(item.transform, datalhlData));

			return item;
		}
		// The requested index already matches thisDataTime, so no stepping is needed before the
		// request.
		if (nlliPage == pageIndex)
		{
			Debug.LogError("---------等--------不动←-------"+thisDataTime.Year + "--------"+thisDataTime.Month + "--------"+thisDataTime.Day);
			nlliPage = pageIndex;
			Debug.LogError("准备加载" + thisDataTime.Year + " --- " + thisDataTime.Month + " --- " + thisDataTime.Day);
			GetLaoHuangLi(thisDataTime, item);
		
			return item;
		}
		else if(nlliPage < pageIndex)
		{
			//+
			for (int i = 0; i < (pageIndex - nlliPage); i++)
			{
				// Steps thisDataTime forward by the gap, one day at a time. For example, nlliPage
				// 730119 (2000-01-01) and pageIndex 730121 take two AddDays(1) steps to
				// 2000-01-03, and nlliPage becomes 730121. Because the list also asks for
				// neighbouring items, the pair ends at whichever index was requested last.
				thisDataTime = thisDataTime.AddDays(1);
			}
			Debug.LogError("---------加--------向左←-------"+thisDataTime.Year + "--------"+thisDataTime.Month + "--------"+thisDataTime.Day);
			nlliPage = pageIndex;
		}
		else
		{
			//-
			for (int i = 0; i < (nlliPage - pageIndex); i++)
			{
				// Steps backward by the gap. pageIndex is at least 0 after the range check, so
				// stepping never goes past 0001-01-01, where AddDays would throw.
				thisDataTime = thisDataTime.AddDays(-1);
			}
			Debug.LogError("---------减--------向右→-------"+thisDataTime.Year + "--------"+thisDataTime.Month + "--------"+thisDataTime.Day);
			nlliPage = pageIndex;
		}
		Debug.LogError("准备加载" + thisDataTime.Year + " --- " + thisDataTime.Month + " --- " + thisDataTime.Day);
		// Sends the request for the computed day. The item is returned at once and filled later by
		// HandleLaoHuangLi when the reply for its transform arrives.
		GetLaoHuangLi(thisDataTime, item);

        return item;
	}
	#region 网络操作
	/// <summary>
	/// 网络--黄历数据
	/// </summary>
	private ApiResult datalhlData;
	/// <summary>
	/// Posts a form body with the user id and the plain integer date parts, for example
	/// year=2000&amp;month=1&amp;day=2 with no zero padding. The item's transform travels with the
	/// request. HandleLaoHuangLi takes a Transform paired with an ApiResult, so a reply can be
	/// drawn into the item that asked for it.
	/// </summary>
	void GetLaoHuangLi(DateTime dateTime, LoopListViewItem2 item)
	{
		MonoSingleton<HttpHelper>.instance.RequestPost("rl/GetHuangLiInfo", string.Format("Uid={0}&year={1}&month={2}&day={3}", UserData.instance.UserId, dateTime.Year, dateTime.Month, dateTime.Day), item.transform);
	}
	/// <summary>
	/// 处理老黄历数据
	/// </summary>
	/// <param name="keyValuePair"></param>
	public void HandleLaoHuangLi(KeyValuePair<Transform, ApiResult> keyValuePair)
	{
		// Key is the item root whose Top and Bottom children are filled. Value is the server reply
		// for that item's day.
		Transform basicsTRF = keyValuePair.Key;
		ApiResult apiResult = keyValuePair.Value;
		// ReturnCode 0 renders the day, 3 opens the main page's VIP dialog, and any other code
		// shows ReturnMessage as a toast and leaves the item as it was.
		switch (apiResult.ReturnCode)
		{
			case 0:
				// ReturnData is JSON for one day. XQ later indexes XING_QI_SHU_JU, so it must be 0
				// to 6.
				var lhlData = JsonMapper.ToObject<LaoHuangLiCalendar>(apiResult.ReturnData); //数据

                var IsTSRQ = false;
				// XQ 0 and 6 index 星期日 and 星期六, so weekends use the red palette. JQJR turns a day
				// red only when it exactly equals an entry in TE_SHU_JIE_RI_SHU_JU.
				if (lhlData.XQ == 0 || lhlData.XQ == 6 || TE_SHU_JIE_RI_SHU_JU.Contains(lhlData.JQJR))
					IsTSRQ = true;
				else
					IsTSRQ = false;
				//初始化主体
				InitZhuTi(IsTSRQ, basicsTRF);
				// Top holds the date header. Each text below is overwritten for every reply, and
				// the lunar month gets a 闰 prefix only when RYZT is true.
				var Top = basicsTRF.Find("Top");
				//干支
				Top.Find("ganzhi").GetComponent<Text>().text = lhlData.BZSJ.NGZ + lhlData.SXN + "年";
				//负九
				Top.Find("fujiu").GetComponent<Text>().text = lhlData.SJSF;
				//周几  (int)XQ
				Top.Find("week").GetComponent<Text>().text = XING_QI_SHU_JU[lhlData.XQ];
				//阳历日
				Top.Find("yangli").GetComponent<Text>().text = lhlData.GLSJ.Day.ToString();
				//农历 月  日
				Top.Find("nongli").GetComponent<Text>().text = (lhlData.NLSJ.RYZT ? "闰" : string.Empty) + lhlData.NLSJ.NLY + "月" + lhlData.NLSJ.NLR;
				//请日
				string chongri = DbData.GetHongShaRi(((char)lhlData.BZSJ.YGZ[1]).ToString(), ((char)lhlData.BZSJ.RGZ[1]).ToString()) ? "红沙日" : DbData.GetJueYanHuoRi(((char)lhlData.BZSJ.YGZ[1]).ToString(), lhlData.BZSJ.RGZ) ? "绝烟火日" : DbData.GetShangShuoRi(((char)lhlData.BZSJ.NGZ[0]).ToString(), lhlData.BZSJ.RGZ) ? "上朔日" : DbData.GetShiEDaBaiRi(lhlData.BZSJ.NGZ, lhlData.BZSJ.RGZ) ? "十恶大败日" : DbData.GetSiFeiRi(((char)lhlData.BZSJ.YGZ[1]).ToString(), lhlData.BZSJ.RGZ) ? "四废日" : DbData.GetYangGongShiSanJi(((char)lhlData.BZSJ.YGZ[1]).ToString(), lhlData.NLSJ.NLR) ? "杨公十三忌" : DbData.GetSuiPoYuePo(((char)lhlData.BZSJ.NGZ[1]).ToString(), ((char)lhlData.BZSJ.RGZ[1]).ToString()) ? "日值岁破" : DbData.GetSuiPoYuePo(((char)lhlData.BZSJ.YGZ[1]).ToString(), ((char)lhlData.BZSJ.RGZ[1]).ToString()) ? "日值月破" : string.Empty;
				// The label is the first DbData check that passes, in the order 红沙日, 绝烟火日, 上朔日,
				// 十恶大败日, 四废日, 杨公十三忌, 日值岁破, 日值月破. Later checks are skipped once one matches, and
				// the label is empty when none match. The checks read character [1] of YGZ, RGZ
				// and NGZ and character [0] of NGZ, so those strings need at least two characters.
				// The color tag wraps the label even when it is empty.
				Top.Find("chongri").GetComponent<Text>().text = string.Format("<color=#E20C0C>{0}</color> ",chongri);
				//七十二物候
				Top.Find("wuhou").GetComponent<Text>().text = "七十二物候 " + lhlData.QSEWH;
				//节气时间
				Top.Find("jieqinum").GetComponent<Text>().text = lhlData.JQTS;
				//置闰法
				Top.Find("zhirunfa").GetComponent<Text>().text = "置闰法：" + lhlData.ZRF;
				//拆补法
				Top.Find("chaibufa").GetComponent<Text>().text = "拆补法：" + lhlData.CBF;
				//茅山法
				Top.Find("maoshanfa").GetComponent<Text>().text = "茅山法：" + lhlData.MSF;
				//国家法定假期
				var guoJiaFaDingJIaRis = DbData.GetGuoJiaFaDingJIaRi(lhlData.GLSJ.Year.ToString(), lhlData.GLSJ.Month.ToString());
				// Looks for an entry whose year, month and day all equal this day. The result is
				// null when the month has no matching entry.
				var guoJiaFaDingJIaRi = guoJiaFaDingJIaRis.Find((F) =>
				{ return
					F.JRN == lhlData.GLSJ.Year && F.JRY == lhlData.GLSJ.Month && F.JRR == lhlData.GLSJ.Day;
				});
				// The marker is hidden first because the item may be recycled from a holiday. It
				// is shown again only when a matching entry exists.
				Top.Find("xiu").gameObject.SetActive(false);
				if (guoJiaFaDingJIaRi != null)
				{
					Top.Find("xiu").gameObject.SetActive(true);
					// JRZT 1 shows the 班 sprite; any other value shows 休.
					if (guoJiaFaDingJIaRi.JRZT == 1) //班
						Top.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "lhl_ban");
					else  //休
						Top.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "lhl_xiu");
				}
				//请日跳转
				Top.Find("chongri").GetComponent<UIMessageButton>().RemoveClickEvents();
				// Old handlers are removed on the line above before adding, so a recycled item
				// opens only this day's page. The closure captures chongri, and its switch labels
				// must match the strings in the chain above. An empty label falls to default and
				// does nothing.
				Top.Find("chongri").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					if (chongri != null)
					{
						switch (chongri)
						{
							case "红沙日":
								UserData.instance.WebViewTitle = "红沙日";
								UserData.instance.WebViewUrl = "http://files.example/Template/AppWeb/hongsha.html";
								// Each case sets both WebViewTitle and WebViewUrl on the shared
								// UserData before opening the web view page, which runs from those
								// two values.
								CommonUtil.NextPage("WebviewPage");
								break;
							case "绝烟火日":
								UserData.instance.WebViewTitle = "绝烟火日";
								UserData.instance.WebViewUrl = "http://files.example/Template/AppWeb/jueyan.html";
								CommonUtil.NextPage("WebviewPage");
								break;
							case "上朔日":
								UserData.instance.WebViewTitle = "上朔日";
								UserData.instance.WebViewUrl = "http://files.example/Template/AppWeb/shangshuo.html";
								CommonUtil.NextPage("WebviewPage");
								break;
							case "十恶大败日":
								UserData.instance.WebViewTitle = "十恶大败日";
								UserData.instance.WebViewUrl = "http://files.example/Template/AppWeb/dabai.html";
								CommonUtil.NextPage("WebviewPage");
								break;
							case "四废日":
								UserData.instance.WebViewTitle = "四废日";
								UserData.instance.WebViewUrl = "http://files.example/Template/AppWeb/sifei.html";
								CommonUtil.NextPage("WebviewPage");
								break;
							case "杨公十三忌":
								UserData.instance.WebViewTitle = "杨公十三忌";
								UserData.instance.WebViewUrl = "http://files.example/Template/AppWeb/yanggong.html";
								CommonUtil.NextPage("WebviewPage");
								break;
							case "日值岁破":
								UserData.instance.WebViewTitle = "日值岁破";
								UserData.instance.WebViewUrl = "http://files.example/Template/AppWeb/suipo.html";
								CommonUtil.NextPage("WebviewPage");
								break;
							case "日值月破":
								UserData.instance.WebViewTitle = "日值月破";
								UserData.instance.WebViewUrl = "http://files.example/Template/AppWeb/yuepo.html";
								CommonUtil.NextPage("WebviewPage");
								break;
							default: return;
						};
					}
				});
				// The icon is made active before the switch, and the default case hides it again
				// when JQJR is neither a listed festival nor a solar term.
				Top.Find("jieqi").gameObject.SetActive(true);
				var jieqiIconRTR = Top.Find("jieqi").GetComponent<Image>();
				// Stays empty unless a case assigns a page address.
				var jieqiUrl = string.Empty;
				switch (lhlData.JQJR)
				{
					case "春节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_cj");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/chunjie.html";
						break;
					case "元宵节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_yx");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/yuanxiao.html";
						break;
					case "二月二":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_ryr");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/eryueer.html";
						break;
					case "劳动节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_51");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/laodongJie.html";
						break;
					case "端午节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_dw");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/duanwu.html";
						break;
					case "七夕":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_qx");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/qixi.html";
						break;
					case "中元节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_zy");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/zhongyuan.html";
						break;
					case "中秋节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_zq");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/zhongqiu.html";
						break;
					case "国庆节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_gq");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/guoqing.html";
						break;
					case "重阳节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_cy");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/chongyang.html";
						break;
					case "元旦":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_yd");
						// The value "0" marks a festival that has an icon but no page; the click
						// handler checks for it.
						jieqiUrl = "0";
						break;
					case "腊八节":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_lb");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/laba.html";
						break;
					case "小年":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_xn");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/xiaonian.html";
						break;
					case "除夕":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_cx");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/chuxi.html";
						break;
					case "冬至":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_dz");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/dongzhi.html";
						break;
					case "小寒":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_xh");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/xiaohan.html";
						break;
					case "大寒":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_dh");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/dahan.html";
						break;
					case "立春":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_lc");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/lichun.html";
						break;
					case "雨水":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_ys");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/yushui.html";
						break;
					case "惊蛰":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_jz");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/jingzhe.html";
						break;
					case "春分":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_cf");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/chunfen.html";
						break;
					case "清明":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_qm");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/qingming.html";
						break;
					case "谷雨":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_gy");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/guyu.html";
						break;
					case "立夏":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_lx");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/lixia.html";
						break;
					case "小满":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_xm");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/xiaoman.html";
						break;
					case "芒种":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_mz");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/mangzhong.html";
						break;
					case "夏至":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_xz");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/xiazhi.html";
						break;
					case "小暑":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_xs");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/xiaoshu.html";
						break;
					case "大暑":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_ds");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/dashu.html";
						break;
					case "立秋":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_lq");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/liqiu.html";
						break;
					case "处暑":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_cs");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/chushu.html";
						break;
					case "白露":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_bl");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/bailu.html";
						break;
					case "秋分":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_qf");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/qiufen.html";
						break;
					case "寒露":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_hl");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/hanlu.html";
						break;
					case "霜降":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_sj");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/shuangjiang.html";
						break;
					case "立冬":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_ld");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/lidong.html";
						break;
					case "小雪":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_xx");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/xiaoxue.html";
						break;
					case "大雪":
						jieqiIconRTR.sprite = BResources.LoadSprite("PicCommon", "solarterm_dx");
						jieqiUrl = "http://files.example/files/Unity/AppWeb/daxue.html";
						break;
					default:
						// Any JQJR not listed, including an empty one, clears the sprite and hides
						// the icon, so the old icon of a recycled item cannot stay visible.
						jieqiIconRTR.sprite = null;
						Top.Find("jieqi").gameObject.SetActive(false);
						break;
				};
				Top.Find("jieqi").GetComponent<UIMessageButton>().RemoveClickEvents();
				Top.Find("jieqi").GetComponent<UIMessageButton>().AddClickEvent(()=>
				{
					// Skips only the "0" marker. In the default case the URL is empty, but the
					// icon is hidden, so it cannot be clicked.
					if (jieqiUrl != "0")
					{
						UserData.instance.WebViewTitle = "节气节日";
						UserData.instance.WebViewUrl = jieqiUrl;
						CommonUtil.NextPage("WebviewPage");
					}
				});
				// Bottom holds the detail rows. Each row below follows the same pattern: look up,
				// write text, remove old clicks, bind a dialog for this day.
				var Bottom = basicsTRF.Find("Bottom");
				//黄黑道
				var huangheidao = DbData.GetHuangHeiDao(((char)lhlData.BZSJ.YGZ[1]).ToString(), ((char)lhlData.BZSJ.RGZ[1]).ToString());
				Bottom.Find("huangheidao/Text").GetComponent<Text>().text = huangheidao.xs;
				Bottom.Find("huangheidao").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("huangheidao").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					ShowHuangHeiDialog(huangheidao);
				});
				//黄历宿
				var erBaXiu = DbData.GetErBaXiu(lhlData.BZSJ.RGZ[1].ToString(), lhlData.XQ.ToString());
				// The 28-mansion entry is looked up from the day branch together with XQ passed as
				// a digit string.
				Bottom.Find("erbaxiu/Text").GetComponent<Text>().text = erBaXiu.xx;
				Bottom.Find("erbaxiu").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("erbaxiu").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					ShowErBaXiuDialog(erBaXiu);
				});
				//黄历宜忌
				var yiJiContent = DbData.GetDayYiJi(((char)lhlData.BZSJ.YGZ[1]).ToString(), lhlData.BZSJ.RGZ);
				// ys and js are comma-separated lists, shown here as raw text and split into items
				// by ShowYiJiDialog.
				Bottom.Find("yishi/Text").GetComponent<Text>().text = yiJiContent.ys;
				Bottom.Find("jishi/Text").GetComponent<Text>().text = yiJiContent.js;
				Bottom.Find("yishi").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("yishi").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					// The second argument, "ys" or "js", tells the dialog which of the two lists
					// to expand.
					ShowYiJiDialog(yiJiContent, "ys");
				});
				Bottom.Find("jishi").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("jishi").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					ShowYiJiDialog(yiJiContent, "js");
				});

				//八字
				Bottom.Find("bazi/title/ngz").GetComponent<Text>().text = lhlData.BZSJ.NGZ;
				// The year, month, day and hour pillars come straight from the reply; only the
				// click leads to the four-pillar page.
				Bottom.Find("bazi/title/ygz").GetComponent<Text>().text = lhlData.BZSJ.YGZ;
				Bottom.Find("bazi/title/rgz").GetComponent<Text>().text = lhlData.BZSJ.RGZ;
				Bottom.Find("bazi/title/sgz").GetComponent<Text>().text = lhlData.BZSJ.SGZ;
				Bottom.Find("bazi").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("bazi").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					CommonUtil.NextPage("BaZiPaiPan");
				});

				//日冲
				var riChong = DbData.GetRiChong(lhlData.BZSJ.RGZ[1].ToString());
				// rc goes in the row title and cx in its body, and the dialog later joins both as
				// its heading.
				Bottom.Find("richong/title").GetComponent<Text>().text = riChong.rc;
				Bottom.Find("richong/Text").GetComponent<Text>().text = riChong.cx;
				Bottom.Find("richong").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("richong").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					ShowRiChongDialog(riChong);
				});
				//胎神
				var taiShen = DbData.GetTaiShen(lhlData.BZSJ.RGZ);
				// The fetal-spirit entry is looked up from the whole day pillar, not a single
				// character.
				Bottom.Find("taishen/Text").GetComponent<Text>().text = taiShen.ts;
				Bottom.Find("taishen").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("taishen").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					ShowTaiShenDialog(taiShen);
				});
				//十二神
				var shiErSHen = DbData.GetShiErShen(lhlData.BZSJ.YGZ[1].ToString(), lhlData.BZSJ.RGZ[1].ToString());
				// The twelve-god name gets a 日 suffix in the row. Its nr text is also reused as
				// the third entry of the 彭祖 dialog.
				Bottom.Find("shiershen/Text1").GetComponent<Text>().text = shiErSHen.zw + "日";
				Bottom.Find("shiershen/Text2").GetComponent<Text>().text = shiErSHen.nr;
				Bottom.Find("shiershen").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("shiershen").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					ShowShiErShenDialog(shiErSHen);
				});
				//彭祖白机
				var tianGan = DbData.GetPengZuBaiJi(lhlData.BZSJ.RGZ[0].ToString());
				// GetPengZuBaiJi is called twice: once with the day stem RGZ[0] and once with the
				// day branch RGZ[1].
				var diZhi = DbData.GetPengZuBaiJi(lhlData.BZSJ.RGZ[1].ToString());
				Bottom.Find("pengzu/Text1").GetComponent<Text>().text = tianGan.bj;
				Bottom.Find("pengzu/Text2").GetComponent<Text>().text = diZhi.bj;
				Bottom.Find("pengzu").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("pengzu").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					ShowPengZuDialog(tianGan, diZhi, shiErSHen);
				});
				//吉神方位
				var jishenfangwei = DbData.GetJiShenFangWei(lhlData.BZSJ.RGZ[0].ToString());
				// All four direction fields come from one lookup keyed by the day stem.
				Bottom.Find("jishen/Text1").GetComponent<Text>().text = "喜神" + jishenfangwei.xsfw + " 财神" + jishenfangwei.csfw;
				Bottom.Find("jishen/Text2").GetComponent<Text>().text = "贵神" + jishenfangwei.gsfw + " 福神" + jishenfangwei.fsfw;
				//时辰宜忌，从第二个开始
				for (int i = 1; i < Bottom.Find("shichen").childCount; i++)
				{
					// Removes every hour entry except child 0. Object.Destroy takes effect at the
					// end of the frame, so childCount does not shrink during the loop and
					// GetChild(i) reaches each old clone. New clones are made from the child named
					// "1", so that template must be child 0 to survive this loop.
					UnityEngine.Object.Destroy(Bottom.Find("shichen").GetChild(i).gameObject);
				}
				foreach (var itme in lhlData.QTJS)
				{
					// One clone is made per QTJS entry and activated, then parented with
					// worldPositionStays false so it takes the grid's layout.
					var shichenTRF = UnityEngine.Object.Instantiate(Bottom.Find("shichen/1"));
					shichenTRF.gameObject.SetActive(true);
					shichenTRF.SetParent(Bottom.Find("shichen"), false);
					var gan = itme.Value;
					// gan[1], the second character of the entry, is used as the branch for the
					// good-or-bad lookup.
					var jiXiong = DbData.GetShiChenJiXiong(lhlData.BZSJ.RGZ, gan[1].ToString());
					shichenTRF.GetComponent<Text>().text = gan + jiXiong.jx;
					// Highlights only on today's page, and only the entry whose branch index
					// equals the current two-hour period. For example, at 13:xx ShiChenZhuanHuan
					// gives 7, which is 未 in SHI_CHEN_GAN_NAME. The highlight uses the same
					// palette as the rest of the day.
					if (lhlData.GLSJ.Year == System.DateTime.Now.Year)
						if (lhlData.GLSJ.Month == System.DateTime.Now.Month)
							if (lhlData.GLSJ.Day == System.DateTime.Now.Day)
								if (SHI_CHEN_GAN_NAME.ToList().IndexOf((char)gan[1]) == ShiChenZhuanHuan(System.DateTime.Now.Hour))
								{
									if (IsTSRQ)
										shichenTRF.GetComponent<Text>().color = TE_SHU_RI_ZI_ZHU_TI;
									else
										shichenTRF.GetComponent<Text>().color = PU_TONG_RI_ZI_ZHU_TI;
								}
				}

				// Old handlers are removed first, as with the other rows.
				Bottom.Find("shichen").GetComponent<UIMessageButton>().RemoveClickEvents();
				Bottom.Find("shichen").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					// The dialog receives the day pillar and the hour pillar as strings; its later
					// lookups read RGZ[0] and the whole RGZ.
					ShowShiErShiChenDialog(lhlData.BZSJ.RGZ, lhlData.BZSJ.SGZ);
				});
				break;
			case 3:
				// Code 3 shows the main page's VIP dialog over this page's Transform with the
				// server's message.
				Window_MainPage._thisPage.ShowVipDialog(this.Transform, apiResult.ReturnMessage, 3);
				break;
			default:
				CommonUtil.Toast(apiResult.ReturnMessage);
				break;
		}
	}
	#endregion
	#region 筛选数据变换
	/// <summary>
	/// Counts built items only to single out the first one; it goes from 0 to 1 once and is never
	/// reset.
	/// </summary>
	int nowPages = 0;
	/// <summary>
	/// 根据滑动位置拿日期
	/// </summary>
	private void OnSnapTargetGongLiChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        // A negative index means the item is not among the items currently shown, so the title is
        // left alone.
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
        {
            return;
        }

        //日历标题	
		if (toItemType)
		{
			// Converts the snapped index back to a date. For example, ItemIndex 730119 gives
			// 0001-01-01 plus 730119 days, which is 2000-01-01, and the title reads 2000年1月.
			DateTime snapDate = new DateTime(1, 1, 1).AddDays(item.ItemIndex);
			text_title.text = snapDate.Year + "年" + snapDate.Month + "月";
		}
		else
		{
			// The first snap after a programmatic jump only re-arms the flag. Later snaps caused
			// by swiping relabel the title.
			toItemType = true;
		}
	}
		
    /// <summary>
    /// 阻止跳跃
    /// </summary>
    private void OnEndDrag()
    {
        // Only horizontal speed matters because the pages scroll sideways. Its sign gives the
        // direction of the swipe.
        float moveSpeed = ScrollViewHuangLi.ScrollRect.velocity.x;
        int minDistanceIndex = ScrollViewHuangLi.CurSnapNearestItemIndex;
        LoopListViewItem2 minDistanceItem = ScrollViewHuangLi.GetShownItemByItemIndex(minDistanceIndex);
        // If the nearest item is not currently shown, pending snap data is cleared and no target
        // is set.
        if (minDistanceItem == null)
        {
            ScrollViewHuangLi.ClearSnapData();
            return;
        }
        // Drags slower than 50 units per second settle on the nearest item.
        if (Mathf.Abs(moveSpeed) < 50)
        {
            ScrollViewHuangLi.SetSnapTargetItemIndex(minDistanceIndex);
            return;
        }
        // Corner position of the nearest item in viewport coordinates. Its x sign, together with
        // the velocity sign, picks a target at most one index away.
        Vector3 curDistance = ScrollViewHuangLi.GetItemCornerPosInViewPort(minDistanceItem, ItemCornerEnum.LeftBottom);
        // Left corner right of the viewport origin: positive velocity targets the previous index,
        // and negative velocity keeps the nearest.
        if (curDistance.x > 0)
        {
            if (moveSpeed > 0)
            {
                ScrollViewHuangLi.SetSnapTargetItemIndex(minDistanceIndex - 1);
            }
            else
            {
                ScrollViewHuangLi.SetSnapTargetItemIndex(minDistanceIndex);
            }
        }
        else if (curDistance.x < 0)
        {
            // Left corner left of the origin: positive velocity keeps the nearest, and negative
            // velocity targets the next index.
            if (moveSpeed > 0)
            {
                ScrollViewHuangLi.SetSnapTargetItemIndex(minDistanceIndex);
            }
            else
            {
                ScrollViewHuangLi.SetSnapTargetItemIndex(minDistanceIndex + 1);
            }
        }
        else
        {
            // Corner exactly at the origin: the target moves one index in the direction of the
            // velocity sign.
            if (moveSpeed > 0)
            {
                ScrollViewHuangLi.SetSnapTargetItemIndex(minDistanceIndex - 1);
            }
            else
            {
                ScrollViewHuangLi.SetSnapTargetItemIndex(minDistanceIndex + 1);
            }
        }
    }
	#endregion

	#region 弹窗解析
	//黄道黑道弹窗
	void ShowHuangHeiDialog(HuangHeiDao huangHeiDao)
	{
		// CommonDialog is one shared popup for every detail dialog, so each Show method resets its
		// title and contents before filling them.
		YiJiTitle.text = "黄道黑道";
		//清楚节点下的挂件
		for (int i = 0; i < CommonContent.transform.childCount; i++)
		{
			// Clears items left by an earlier dialog. Destroy is deferred to the end of the frame,
			// so counting upward still visits every child.
			UnityEngine.Object.Destroy(CommonContent.transform.GetChild(i).gameObject);
		}
		//释放关闭弹窗
		CommonDialog.AddClickEvent(() =>
		{
			// Clicking the dialog root hides it; the contents stay until the next dialog clears
			// them.
			CommonDialog.gameObject.SetActive(false);
		});
		//创建单项
		var itemTRF = UnityEngine.Object.Instantiate(CommonItem).transform;
		itemTRF.gameObject.SetActive(true);
		itemTRF.SetParent(CommonContent.transform, false);
		itemTRF.Find("title").GetComponent<Text>().text = huangHeiDao.xs;
		itemTRF.Find("detail").GetComponent<Text>().text = huangHeiDao.js;
		// The dialog is shown only after its single entry is filled.
		CommonDialog.gameObject.SetActive(true);
	}
	//二十八宿弹窗
	void ShowErBaXiuDialog(ErBaXiu erBaXiu)
	{
		YiJiTitle.text = "廿八宿";
		//清楚节点下的挂件
		for (int i = 0; i < CommonContent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(CommonContent.transform.GetChild(i).gameObject);
		}
		//释放关闭弹窗
		CommonDialog.AddClickEvent(() =>
		{
			CommonDialog.gameObject.SetActive(false);
		});
		//创建单项
		var itemTRF = UnityEngine.Object.Instantiate(CommonItem).transform;
		itemTRF.gameObject.SetActive(true);
		itemTRF.SetParent(CommonContent.transform, false);
		itemTRF.Find("title").GetComponent<Text>().text = erBaXiu.xx;
		itemTRF.Find("detail").GetComponent<Text>().text = erBaXiu.js;
		CommonDialog.gameObject.SetActive(true);
	}
	//黄历宜忌弹窗
	void ShowYiJiDialog(YiJiContent yiJiContent, string type)
	{
		// Splits the chosen list on commas, dropping empty parts, so "祭祀,,嫁娶" gives two entries.
		var jsqsOry = type == "ys" ? yiJiContent.ys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : yiJiContent.js.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		// The title follows the same type switch: "ys" gives 今日宜 and anything else gives 今日忌.
		YiJiTitle.text = type == "ys" ? "今日宜" : "今日忌";
		//清楚节点下的挂件
		for (int i = 0; i < CommonContent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(CommonContent.transform.GetChild(i).gameObject);
		}
		//弹起弹窗
		CommonDialog.gameObject.SetActive(true);
		//释放关闭弹窗
		CommonDialog.AddClickEvent(() =>
		{
			CommonDialog.gameObject.SetActive(false);
		});
		//创建单项
		var jsqsZuHe = DbData.GetYiJiJieShi("'" + string.Join("','", jsqsOry.Select(s => s.Replace("'", "''")).ToArray()) + "'");
		foreach (var itme in jsqsZuHe)
		{
			var itemTRF = UnityEngine.Object.Instantiate(CommonItem).transform;
			itemTRF.gameObject.SetActive(true);
			itemTRF.SetParent(CommonContent.transform, false);
			itemTRF.Find("title").GetComponent<Text>().text = itme.Key;
			// Each entry's layout is rebuilt right after its text is set, and the content is
			// rebuilt after the loop. This makes variable-height entries measure correctly in the
			// same frame instead of on the next layout pass.
			itemTRF.Find("detail").GetComponent<Text>().text = itme.Value;
			//重置此节点刷新
			UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(itemTRF.GetComponent<RectTransform>());
		}
		//重置主体样式
		UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(CommonContent.GetComponent<RectTransform>());
	}
	//黄历日冲弹窗
	void ShowRiChongDialog(RiChong riChong)
	{
		YiJiTitle.text = "正冲";
		//清楚节点下的挂件
		for (int i = 0; i < CommonContent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(CommonContent.transform.GetChild(i).gameObject);
		}
		//释放关闭弹窗
		CommonDialog.AddClickEvent(() =>
		{
			CommonDialog.gameObject.SetActive(false);
		});
		//创建单项
		var itemTRF = UnityEngine.Object.Instantiate(CommonItem).transform;
		itemTRF.gameObject.SetActive(true);
		itemTRF.SetParent(CommonContent.transform, false);
		// The heading joins the 冲 text and its 煞 text with two spaces, and js fills the detail.
		itemTRF.Find("title").GetComponent<Text>().text = riChong.rc + "  " + riChong.cx;
		itemTRF.Find("detail").GetComponent<Text>().text = riChong.js;
		CommonDialog.gameObject.SetActive(true);
	}
	//黄历彭祖弹窗
	void ShowPengZuDialog(PengZuBaiJi tianGanBaiJi, PengZuBaiJi diZhiBaiJi, ShiErShen shiErShen)
	{
		YiJiTitle.text = "彭祖百忌";
		//清楚节点下的挂件
		for (int i = 0; i < CommonContent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(CommonContent.transform.GetChild(i).gameObject);
		}
		//释放关闭弹窗
		CommonDialog.AddClickEvent(() =>
		{
			CommonDialog.gameObject.SetActive(false);
		});
		//创建单项
		var itemTRF1 = UnityEngine.Object.Instantiate(CommonItem).transform;
		itemTRF1.gameObject.SetActive(true);
		itemTRF1.SetParent(CommonContent.transform, false);
		// Entries appear in a fixed order: day-stem taboo, day-branch taboo, then the twelve-god
		// text.
		itemTRF1.Find("title").GetComponent<Text>().text = tianGanBaiJi.bj;
		itemTRF1.Find("detail").GetComponent<Text>().text = tianGanBaiJi.js;
		var itemTRF2 = UnityEngine.Object.Instantiate(CommonItem).transform;
		itemTRF2.gameObject.SetActive(true);
		itemTRF2.SetParent(CommonContent.transform, false);
		itemTRF2.Find("title").GetComponent<Text>().text = diZhiBaiJi.bj;
		itemTRF2.Find("detail").GetComponent<Text>().text = diZhiBaiJi.js;
		var itemTRF3 = UnityEngine.Object.Instantiate(CommonItem).transform;
		itemTRF3.gameObject.SetActive(true);
		itemTRF3.SetParent(CommonContent.transform, false);
		itemTRF3.Find("title").GetComponent<Text>().text = shiErShen.nr;
		itemTRF3.Find("detail").GetComponent<Text>().text = shiErShen.js;
		CommonDialog.gameObject.SetActive(true);
	}
	//黄历获取日胎神弹窗
	void ShowTaiShenDialog(TaiShen taiShen)
	{
		YiJiTitle.text = "今日胎神";
		//清楚节点下的挂件
		for (int i = 0; i < CommonContent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(CommonContent.transform.GetChild(i).gameObject);
		}
		//释放关闭弹窗
		CommonDialog.AddClickEvent(() =>
		{
			CommonDialog.gameObject.SetActive(false);
		});
		//创建单项
		var itemTRF = UnityEngine.Object.Instantiate(CommonItem).transform;
		itemTRF.gameObject.SetActive(true);
		itemTRF.SetParent(CommonContent.transform, false);
		itemTRF.Find("title").GetComponent<Text>().text = taiShen.ts;
		itemTRF.Find("detail").GetComponent<Text>().text = taiShen.js;
		CommonDialog.gameObject.SetActive(true);
	}
	//获取十二神弹窗
	void ShowShiErShenDialog(ShiErShen shiErShen)
	{
		YiJiTitle.text = "十二神";
		//清楚节点下的挂件
		for (int i = 0; i < CommonContent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(CommonContent.transform.GetChild(i).gameObject);
		}
		//释放关闭弹窗
		CommonDialog.AddClickEvent(() =>
		{
			CommonDialog.gameObject.SetActive(false);
		});
		//创建单项
		var itemTRF = UnityEngine.Object.Instantiate(CommonItem).transform;
		itemTRF.gameObject.SetActive(true);
		itemTRF.SetParent(CommonContent.transform, false);
		// The entry shows the god's name zw with its description xq.
		itemTRF.Find("title").GetComponent<Text>().text = shiErShen.zw;
		itemTRF.Find("detail").GetComponent<Text>().text = shiErShen.xq;
		CommonDialog.gameObject.SetActive(true);
	}
	//获取十二时辰详细
	void ShowShiErShiChenDialog(string RGZ,string SGZ)
	{
		// The hour dialog is shown first and then filled; it has its own grid DialogShiChen
		// instead of CommonContent.
		ShiChenDialog.gameObject.SetActive(true);
		ShiChenDialog.AddClickEvent(() =>
		{
			// Closing hides the dialog and destroys all twelve hour buttons, so each opening
			// builds a fresh set and handlers do not pile up on old buttons.
			ShiChenDialog.gameObject.SetActive(false);
			//清楚节点下的挂件
			for (int i = 0; i < DialogShiChen.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(DialogShiChen.transform.GetChild(i).gameObject);
			}
		});
		// The detail text fields are found once here. Both the click handlers and the initial
		// highlight write into these same fields.
		var content = ShiChenDialog.transform.Find("ScrollView/Viewport/Content");
		var time1 = content.Find("time").GetComponent<Text>();
		var time2 = content.Find("time/text").GetComponent<Text>();
		var xingshen = content.Find("xingshen/text").GetComponent<Text>();
		var wuxing = content.Find("wuxing/text").GetComponent<Text>();
		var shengxiao = content.Find("shengxiao/text").GetComponent<Text>();
		var jixiang = content.Find("jixiang/text").GetComponent<Text>();
		var qiguan = content.Find("qiguan/text").GetComponent<Text>();
		var yi = content.Find("yi/text").GetComponent<Text>();
		var ji = content.Find("ji/text").GetComponent<Text>();
		var yantiao = content.Find("yantiao/text").GetComponent<Text>();
		var erming = content.Find("erming/text").GetComponent<Text>();
		var erre = content.Find("erre/text").GetComponent<Text>();
		var mianre = content.Find("mianre/text").GetComponent<Text>();
		var rouchan = content.Find("rouchan/text").GetComponent<Text>();
		var xinjing = content.Find("xinjing/text").GetComponent<Text>();
		var penti = content.Find("penti/text").GetComponent<Text>();
		var yiliu = content.Find("yiliu/text").GetComponent<Text>();
		var fuming = content.Find("fuming/text").GetComponent<Text>();
		var huoyi = content.Find("huoyi/text").GetComponent<Text>();
		var quanfei = content.Find("quanfei/text").GetComponent<Text>();
		var quezao = content.Find("quezao/text").GetComponent<Text>();


		// Builds one button per character of SHI_CHEN_GAN_NAME, twelve in all, labelled with that
		// branch.
		for (int i = 0; i < SHI_CHEN_GAN_NAME.Length; i++)
		{
			var itemTRF = UnityEngine.Object.Instantiate(ShiChenDialog.transform.Find("item"));
			itemTRF.gameObject.SetActive(true);
			itemTRF.SetParent(DialogShiChen.transform, false);
			var bnet = itemTRF.Find("Text").GetComponent<Text>();
			bnet.text = SHI_CHEN_GAN_NAME[i].ToString();
			// The index i is passed as the click argument rather than captured, because a for-loop
			// variable captured directly would be shared by every closure and read 12.
			itemTRF.GetComponent<UIMessageButton>().AddClickEvent((obj)=>
			{
				int index = (int)obj;
				// Fills the details for the clicked branch and restyles all buttons so that only
				// the clicked one looks selected.
				for (int j = 0; j < DialogShiChen.transform.childCount; j++)
				{
					if (index == j)
					{
						var jiXiong = DbData.GetShiChenJiXiong(RGZ,SHI_CHEN_GAN_NAME[j].ToString());
						var neiRlong = DbData.GetShiChenNeiRong(SHI_CHEN_GAN_NAME[j].ToString());
						time1.text = SHI_CHEN_GAN_NAME[j] + "时：";
						time2.text = neiRlong.sj + "(" + jiXiong.jx + ")";
						if (jiXiong.jx=="吉")
						{
							xingshen.text = jiXiong.xs+"黄道";
						}
						else
						{
							xingshen.text = jiXiong.xs + "黑道";
						}
						// GanZhiDayString gets the day stem RGZ[0] and twice the branch index. For
						// example, j = 3 passes 6.
						wuxing.text= wuxing.text = NativeData.GetJxwx(NativeData.GanZhiDayString(RGZ[0].ToString(), 2 * j));
						shengxiao.text = neiRlong.sx;
						jixiang.text = neiRlong.jx;
						qiguan.text = neiRlong.qg;
						yi.text = neiRlong.ys;
						ji.text = neiRlong.js;
						yantiao.text = neiRlong.yt;
						erming.text = neiRlong.em;
						erre.text = neiRlong.er;
						mianre.text = neiRlong.mr;
						rouchan.text = neiRlong.rc;
						xinjing.text = neiRlong.xj;
						penti.text = neiRlong.pt;
						yiliu.text = neiRlong.yl;
						fuming.text = neiRlong.fm;
						huoyi.text = neiRlong.hy;
						quanfei.text = neiRlong.qf;
						quezao.text = neiRlong.qz;
						//颜色
						DialogShiChen.transform.GetChild(j).Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
						DialogShiChen.transform.GetChild(j).GetComponent<RawImage>().color = CommonUtil.HexToColor("e81123");
					}
					else
					{
						DialogShiChen.transform.GetChild(j).Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("323232");
						DialogShiChen.transform.GetChild(j).GetComponent<RawImage>().color = CommonUtil.HexToColor("ffffff");
					}
				}
			},i);
		}
		// Runs right after the twelve buttons are parented and preselects the current two-hour
		// period, so the dialog opens on the present hour.
		for (int i = 0; i < DialogShiChen.transform.childCount; i++)
		{
			// Every character of SHI_CHEN_GAN_NAME is distinct, so this IndexOf returns i. The
			// test simply compares i with the current period from ShiChenZhuanHuan.
			if (SHI_CHEN_GAN_NAME.ToList().IndexOf((char)SHI_CHEN_GAN_NAME[i]) == ShiChenZhuanHuan(System.DateTime.Now.Hour))
			{
				var jiXiong = DbData.GetShiChenJiXiong(RGZ, SHI_CHEN_GAN_NAME[i].ToString());
				var neiRlong = DbData.GetShiChenNeiRong(SHI_CHEN_GAN_NAME[i].ToString());
				time1.text = SHI_CHEN_GAN_NAME[i] + "时：";
				// Unlike the click path, the initial view wraps the good-or-bad mark in a red
				// color tag.
				time2.text = neiRlong.sj + "<color=#ff0000>  (" + jiXiong.jx + ")</color>";
				if (jiXiong.jx == "吉")
				{
					xingshen.text = jiXiong.xs + "黄道";
				}
				else
				{
					xingshen.text = jiXiong.xs + "黑道";
				}
				// The same input as the click path: day stem plus twice the branch index.
				wuxing.text = NativeData.GetJxwx(NativeData.GanZhiDayString(RGZ[0].ToString(), 2 * i));
				shengxiao.text = neiRlong.sx;
				jixiang.text = neiRlong.jx;
				qiguan.text = neiRlong.qg;
				yi.text = neiRlong.ys;
				ji.text = neiRlong.js;
				yantiao.text = neiRlong.yt;
				erming.text = neiRlong.em;
				erre.text = neiRlong.er;
				mianre.text = neiRlong.mr;
				rouchan.text = neiRlong.rc;
				xinjing.text = neiRlong.xj;
				penti.text = neiRlong.pt;
				yiliu.text = neiRlong.yl;
				fuming.text = neiRlong.fm;
				huoyi.text = neiRlong.hy;
				quanfei.text = neiRlong.qf;
				quezao.text = neiRlong.qz;
				//颜色
				DialogShiChen.transform.GetChild(i).Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
				DialogShiChen.transform.GetChild(i).GetComponent<RawImage>().color = CommonUtil.HexToColor("e81123");
			}
			else
			{
				DialogShiChen.transform.GetChild(i).Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("323232");
				DialogShiChen.transform.GetChild(i).GetComponent<RawImage>().color = CommonUtil.HexToColor("ffffff");
			}
		}
	}
	/// <summary>
	/// Maps a clock hour to a branch index that matches SHI_CHEN_GAN_NAME. Hours 23 and 0 give 0,
	/// and each later pair of hours (2k-1, 2k) gives k. For example, 9 gives 5 and 22 gives 11. Any
	/// hour outside 0 to 23 also gives 0.
	/// </summary>
	int ShiChenZhuanHuan(int Hour)
	{
		// 0 is the starting value, which the switch overwrites for every hour from 1 to 22.
		int shiChen = 0;
		switch (Hour)
		{
			case 23:
			case 0:
				shiChen = 0;
				break;
			case 1:
			case 2:
				shiChen = 1;
				break;
			case 3:
			case 4:
				shiChen = 2;
				break;
			case 5:
			case 6:
				shiChen = 3;
				break;
			case 7:
			case 8:
				shiChen = 4;
				break;
			case 9:
			case 10:
				shiChen = 5;
				break;
			case 11:
			case 12:
				shiChen = 6;
				break;
			case 13:
			case 14:
				shiChen = 7;
				break;
			case 15:
			case 16:
				shiChen = 8;
				break;
			case 17:
			case 18:
				shiChen = 9;
				break;
			case 19:
			case 20:
				shiChen = 10;
				break;
			case 21:
			case 22:
				shiChen = 11;
				break;
		}
		return shiChen;
	}
	#endregion

	/// <summary>
	/// Destroy, Close and Update only pass through to AWindow; this page adds no teardown or
	/// per-frame work of its own.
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
