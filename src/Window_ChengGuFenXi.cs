/*
 * Collects a gender and a birth time, asks the server for the reading, and either caches the
 * result for the ChengGuDetail window or offers a purchase. ChuShengRiQiClick opens a calendar
 * picker and copies the chosen lunar or solar date into private fields. KaiShiCeSuanClick reads
 * the gender toggle and navigates to ChengGuDetail through BeginNavToLoadApi, posting those fields
 * to jc/GetIsBuyChengGu; on success the reply, with gender and birth time added, is stored under
 * the key the detail window reads. A refused request opens a dialog whose buy button calls
 * UserBuyChengGu, whose reply comes back through the static _thisPage to HandleUserBuyChengGu.
 */
using System;
using System.Collections.Generic;
using BDFramework;
using BDFramework.ResourceMgr;
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

#region ###################### Window_ChengGuFenXi ######################
[UI(42, "Windows/ChengGuFenXi")]
public class Window_ChengGuFenXi : AWindow
{
	#region UI变量

	[TransformPath("StatusBar")] public RawImage         StatusBar;
	[TransformPath("TitleBar")]    public RawImage         TitleBar;
	[TransformPath("TitleBar/back")]       public UIMessageButton  btn_back;
	[TransformPath("Info/gender")]       public ToggleGroup  toggle_XingBie;
	[TransformPath("Info/brithday")]       public UIMessageButton  text_ChuShengRiQi;
	[TransformPath("CeSuan")]       public UIMessageButton  btn_KaiShiCeSuan;

	#endregion

	/// <summary>
	/// Set in Init so the screen view's jc/UserBuyChengGu binding can reach the window; it holds
	/// the most recently initialised instance.
	/// </summary>
	public static Window_ChengGuFenXi _thisPage;

	public Window_ChengGuFenXi(string path) : base(path)
	{
	}

	#region 页面内的私有变量

	// 1:男 2:女
	private int XING_BIE { get; set; }

	/// <summary>
	/// These fields hold the last date chosen in the picker and are sent unchanged by
	/// KaiShiCeSuanClick; before any choice they are all 0.
	/// </summary>
	private int CHU_SHENG_NIAN { get; set; }
	private int CHU_SHENG_YUE { get; set; }
	private int CHU_SHENG_RI { get; set; }
	private int CHU_SHENG_SHI { get; set; }
	private int CHU_SHENG_FEN { get; set; }
	//- 生日类型（阳历1/农历2）
	private int SHENG_RI_LEI_XING { get; set; }
	//- 是否润月
	private bool SHI_FOU_RUN_YUE { get; set; }

	#endregion

	/// <summary>
	/// 插入绑定的代码
	/// </summary>
	public override void Init()
	{
		_thisPage = this;
		base.Init();
		StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		TitleBar.color  = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		btn_back.AddClickEvent(delegate() { CommonUtil.BackPage(); });
		text_ChuShengRiQi.AddClickEvent(ChuShengRiQiClick);
		btn_KaiShiCeSuan.AddClickEvent(KaiShiCeSuanClick);
	}
	#region 按钮事件
	
	/// <summary>
	/// 出生日期按钮
	/// </summary>
	/// <param name="_Message"></param>
	private void ChuShengRiQiClick(object _Message)
	{
		ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();
		chooseGongNongLi.GainDataAction                       = delegate()
		{
			// The lunar branch stores the integer nSelectedMonth2 and nSelectedDay2, while the
			// label shows the string forms nSelectedMonth and nSelectedDay.
			if (chooseGongNongLi.SelectedRiLi == "农历")
			{
				CHU_SHENG_NIAN = int.Parse(chooseGongNongLi.nSelectedYear);
				CHU_SHENG_YUE  = chooseGongNongLi.nSelectedMonth2;
				CHU_SHENG_RI   = chooseGongNongLi.nSelectedDay2;
				// The last character of nSelectedHour is dropped before parsing; the label still
				// shows the full string.
				CHU_SHENG_SHI  = int.Parse(chooseGongNongLi.nSelectedHour.Substring(0, chooseGongNongLi.nSelectedHour.Length - 1));
				CHU_SHENG_FEN  = int.Parse(chooseGongNongLi.nSelectedMinute);

				SHENG_RI_LEI_XING = 2;
				// Only this branch writes SHI_FOU_RUN_YUE; the solar branch leaves it unchanged.
				SHI_FOU_RUN_YUE   = chooseGongNongLi.isRunYue;
				text_ChuShengRiQi.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
				text_ChuShengRiQi.GetComponent<Text>().text = string.Format("{0}年{1}月{2}{3}时{4}分",
					chooseGongNongLi.nSelectedYear,
					chooseGongNongLi.nSelectedMonth,
					chooseGongNongLi.nSelectedDay,
					chooseGongNongLi.nSelectedHour,
					chooseGongNongLi.nSelectedMinute);
			}
			else
			{
				CHU_SHENG_NIAN = int.Parse(chooseGongNongLi.gSelectedYear);
				CHU_SHENG_YUE  = int.Parse(chooseGongNongLi.gSelectedMonth);
				CHU_SHENG_RI   = int.Parse(chooseGongNongLi.gSelectedDay);
				CHU_SHENG_SHI  = int.Parse(chooseGongNongLi.gSelectedHour);
				CHU_SHENG_FEN  = int.Parse(chooseGongNongLi.gSelectedMinute);
				
				SHENG_RI_LEI_XING = 1;
				text_ChuShengRiQi.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
				text_ChuShengRiQi.GetComponent<Text>().text = string.Format("{0}年{1}月{2}日{3}时{4}分",
					chooseGongNongLi.gSelectedYear,
					chooseGongNongLi.gSelectedMonth,
					chooseGongNongLi.gSelectedDay,
					chooseGongNongLi.gSelectedHour,
					chooseGongNongLi.gSelectedMinute);
			}
		};

		// GainDataAction is assigned before the picker is initialised with this window's
		// transform.
		chooseGongNongLi.Init(this.Transform);
	}

	/// <summary>
	/// 测算按钮点击
	/// </summary>
	/// <param name="_Message"></param>
	private void KaiShiCeSuanClick(object _Message)
	{
		// Only the first toggle that is on sets XING_BIE; a name other than man or woman, or no
		// active toggle, leaves its previous value, 0 before any choice.
		IEnumerable<Toggle> Toggles = toggle_XingBie.GetComponent<ToggleGroup>().ActiveToggles();
		foreach (Toggle t in Toggles)
		{
			if (t.isOn)
			{
				switch (t.name)
				{
					case "man":
						XING_BIE = 1;
						break;
					case "woman":
						XING_BIE = 2;
						break;
				}
				break;
			}
		}
		
        (ManagerBase<ScreenViewManager,ScreenViewAttribute>.instance).MainLayer.BeginNavToLoadApi("ChengGuDetail",delegate()
        {
            // The entries are joined with & into a form body such as
            // ...&year=1990&month=5&...&second=0&srlx=1&isrun=False, since a bool formats as True
            // or False.
            var apiField = new List<string>
            {
                string.Format("Uid={0}", UserData.instance.UserId),
                //- 年月日时分秒都使用原数据，不要用规劳历法方法
                string.Format("year={0}",   CHU_SHENG_NIAN),
                string.Format("month={0}",  CHU_SHENG_YUE),
                string.Format("day={0}",    CHU_SHENG_RI),
                string.Format("hour={0}",   CHU_SHENG_SHI),
                string.Format("minute={0}", CHU_SHENG_FEN),
                "second=0",
                string.Format("srlx={0}", SHENG_RI_LEI_XING),
                string.Format("isrun={0}", SHI_FOU_RUN_YUE)
            };
            //- 请求八字
            MonoSingleton<HttpHelper>.instance.RequestPost("jc/GetIsBuyChengGu", string.Join("&", apiField), null);
        }, delegate(object result)
        {
            // ReturnCode picks the outcome: 0 caches the data and returns 0, 1 opens the purchase
            // dialog, and any other code shows the message; both failure paths return 1.
            ApiResult api = (ApiResult) result;
            switch (api.ReturnCode)
            {
                case 0:
                    ChengGuWebResult webResult = LitJson.JsonMapper.ToObject<ChengGuWebResult>(api.ReturnData);
                    // XB and GLSJ are overwritten with the values picked on this page, which
                    // ChengGuDetail reads back from the cache.
                    webResult.XB = XING_BIE;
                    webResult.GLSJ = new DateTimeEntity()
                    {
                        Year = CHU_SHENG_NIAN, Month = CHU_SHENG_YUE, Day = CHU_SHENG_RI, Hour = CHU_SHENG_SHI, Minute = CHU_SHENG_FEN, Second = 0
                    };
                    NetMessage.AddDataManager("jc/GetIsBuyChengGu", webResult);
                    return 0;
                //校验用户信息
                case 1:
                    // YuanBao buys the reading and then closes the dialog, HuiYuan opens the
                    // HuiYuanOrder page and leaves the dialog open, and tapping the dialog itself
                    // closes it.
                    GameObject vipDialog = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
                    vipDialog.transform.SetParent(Transform, false);
                    vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = api.ReturnMessage;
                    vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        UserBuyChengGu();
                        GameObject.Destroy(vipDialog);
                    });
                    vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(() => { CommonUtil.NextPage("HuiYuanOrder"); });
                    vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() => { GameObject.Destroy(vipDialog); });
                    return 1;
                default:
                    CommonUtil.Toast(api.ReturnMessage);
                    return 1;
            }
        });
        
	}

	
	//购买撑骨
	private void UserBuyChengGu()
	{
		// sbType is 1 on Android and 2 on every other platform, and zfType is always 0; the reply
		// arrives at HandleUserBuyChengGu through the screen view binding, not through a callback
		// here.
		int sbType = Application.platform == RuntimePlatform.Android ? 1 : 2;
		MonoSingleton<HttpHelper>.instance.RequestPost("jc/UserBuyChengGu",
			string.Format("Uid={0}&zfType={1}&sbType={2}",UserData.instance.UserId,0, sbType));
	}

	//购买撑骨返回
	public void HandleUserBuyChengGu(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				CommonUtil.Toast(data.ReturnMessage);
				// On success ReturnData is parsed as an integer and becomes the Yuanbao balance; a
				// non-numeric value makes int.Parse throw after the toast has been shown.
				UserData.instance.Yuanbao = int.Parse(data.ReturnData);
				break;
			default:
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}
	

	#endregion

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

#endregion
