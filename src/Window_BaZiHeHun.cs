/*
 * Collects a man's and a woman's birth place and birth time, checks that the user may run the
 * match, then navigates to HeHunResult with both sets of data. Init styles the bars and opens a
 * place picker or a solar/lunar date picker from each label; the picker callbacks store longitude
 * or date in private properties and write the choice into the label. KaiShiCeSuanClick uses those
 * labels to validate input and posts the purchase check; HandleGetIsBuyBaZiHeHun then navigates
 * with the 18-field request, or opens a dialog that can buy through UserBuyBaZiHeHun.
 */
using System;
using System.Collections.Generic;
using BDFramework.ResourceMgr;
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

[UI((int) WinEnum.BaZiHeHun, "Windows/BaZiHeHun")]
public class Window_BaZiHeHun : AWindow
{
	[TransformPath("StatusBar")] public RawImage StatusBar;

	[TransformPath("TitleBar")] public RawImage TitleBar;

	[TransformPath("TitleBar/back")] public UIMessageButton btn_back;

	//男方出生信息
	[TransformPath("NanFang/place")] public UIMessageButton NanFang_place;

	[TransformPath("NanFang/brithday")] public UIMessageButton NanFang_brithday;

	/// <summary>
	/// These properties are written only by the picker callbacks in Init and read when
	/// HandleGetIsBuyBaZiHeHun builds the request.
	/// </summary>
	private int NAN_SHENG_RI_LEI_XING { get; set; } //生日类型
	private DateTimeEntity NAN_CHU_SHENG_RI_QI { get; set; } //出生时日期
	private bool NAN_SHI_FOU_RUN_YUE { get; set; } //如果日历类型为农历，农历月是否为闰月
	private double NAN_ZUO_BIAO_JING_DU { get; set; } //根据选择地点得到的坐标经度

	//女方出生信息
	[TransformPath("NvFang/place")] public UIMessageButton NvFang_place;

	[TransformPath("NvFang/brithday")] public UIMessageButton NvFang_brithday;

	private int NV_SHENG_RI_LEI_XING { get; set; } //生日类型
	private DateTimeEntity NV_CHU_SHENG_RI_QI { get; set; } //出生时日期
	private bool NV_SHI_FOU_RUN_YUE { get; set; } //如果日历类型为农历，农历月是否为闰月
	private double NV_ZUO_BIAO_JING_DU { get; set; } //根据选择地点得到的坐标经度

	[TransformPath("CeSuan")] private UIMessageButton btn_KaiShiCeSuan;

	/// <summary>
	/// Static handle read by the reply routes in ScreenView_BaZiHeHun; set at the start of Init.
	/// </summary>
	public static Window_BaZiHeHun _thisPage;

	public Window_BaZiHeHun(string path) : base(path)
	{
	}

	public override void Init()
	{
		_thisPage = this;
		base.Init();
		// One skin color, from the SkinColor preference with e81123 as fallback, is applied to
		// both bars and the start button.
		var color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		StatusBar.color = color;
		TitleBar.color = color;
		btn_KaiShiCeSuan.GetComponent<RoundedRawImage>().color = color;
		btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });
		btn_KaiShiCeSuan.GetComponent<UIMessageButton>().AddClickEvent(KaiShiCeSuanClick, null);
		//省市街——男
		NanFang_place.AddClickEvent(() =>
		{
			// A new picker is created on every click; its GainDataAction is assigned right after
			// Init and fills the male longitude and label.
			var choosePlace = new ChoosePlace();
			choosePlace.Init(this.Transform);
			choosePlace.GainDataAction = () =>
			{
				var lng = double.Parse(choosePlace.chooseLng);
				// The longitude's sign is flipped: 116.4 is stored as -116.4 and -73.9 as 73.9;
				// double.Parse throws on a non-numeric chooseLng.
				NAN_ZUO_BIAO_JING_DU = lng < 0 ? Math.Abs(lng) : -(lng);
				// Writing the place into the label also replaces the 请选择地址 placeholder that
				// KaiShiCeSuanClick tests.
				NanFang_place.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
				NanFang_place.GetComponent<Text>().text =
					$"{choosePlace.chooseCountry}{choosePlace.chooseProvince}{choosePlace.chooseCity}{choosePlace.chooseCounties}";
			};
		});

		//公农历——男
		NanFang_brithday.AddClickEvent(() =>
		{
			var chooseGongNongLi = new ChooseGongNongLi();
			chooseGongNongLi.GainDataAction = () =>
			{
				if (chooseGongNongLi.SelectedRiLi == "农历")
				{
					NAN_SHENG_RI_LEI_XING = 1;
					NAN_SHI_FOU_RUN_YUE = chooseGongNongLi.isRunYue;
					// A lunar pick builds a GongNongLiZhuanHuan from year, month, day and the leap
					// flag, and only its Date's year, month and day are kept.
					var newTime = new GongNongLiZhuanHuan(int.Parse(chooseGongNongLi.nSelectedYear),
						chooseGongNongLi.nSelectedMonth2, chooseGongNongLi.nSelectedDay2
						, chooseGongNongLi.isRunYue);

					// The lunar hour string loses its last character before int.Parse while
					// minutes are parsed whole; Second comes from the clock, so the same pick can
					// send different Nm values.
					NAN_CHU_SHENG_RI_QI = new DateTimeEntity()
					{
						Year = newTime.Date.Year, Month = newTime.Date.Month, Day = newTime.Date.Day,
							Hour = int.Parse(chooseGongNongLi.nSelectedHour.Substring(0, chooseGongNongLi.nSelectedHour.Length - 1)),
							Minute = int.Parse(chooseGongNongLi.nSelectedMinute), Second = DateTime.Now.Second
					};
					NanFang_brithday.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
					NanFang_brithday.GetComponent<Text>().text = NAN_CHU_SHENG_RI_QI.DTSTR_CN;
				}
				else
				{
					// A solar pick parses every field straight from the picker strings, again with
					// Second from DateTime.Now.
					NAN_SHENG_RI_LEI_XING = 1;
					NAN_CHU_SHENG_RI_QI = new DateTimeEntity()
					{
						Year = int.Parse(chooseGongNongLi.gSelectedYear), Month = int.Parse(chooseGongNongLi.gSelectedMonth),
							Day = int.Parse(chooseGongNongLi.gSelectedDay),
							Hour = int.Parse(chooseGongNongLi.gSelectedHour),
							Minute = int.Parse(chooseGongNongLi.gSelectedMinute), Second = DateTime.Now.Second
					};
					NanFang_brithday.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
					NanFang_brithday.GetComponent<Text>().text = NAN_CHU_SHENG_RI_QI.DTSTR_CN;
				}
			};
			chooseGongNongLi.Init(this.Transform);
		});


		//省市街——女
		NvFang_place.AddClickEvent(() =>
		{
			// The female pickers mirror the male ones and write only the NV_ properties and NvFang
			// labels.
			var choosePlace = new ChoosePlace();
			choosePlace.Init(this.Transform);
			choosePlace.GainDataAction = () =>
			{
				var lng = double.Parse(choosePlace.chooseLng);
				NV_ZUO_BIAO_JING_DU = lng < 0 ? Math.Abs(lng) : -(lng);
				NvFang_place.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
				NvFang_place.GetComponent<Text>().text =
					$"{choosePlace.chooseCountry}{choosePlace.chooseProvince}{choosePlace.chooseCity}{choosePlace.chooseCounties}";
			};
		});

		//公农历——女
		NvFang_brithday.AddClickEvent(() =>
		{
			var chooseGongNongLi = new ChooseGongNongLi();
			chooseGongNongLi.GainDataAction = () =>
			{
				if (chooseGongNongLi.SelectedRiLi == "农历")
				{
					NV_SHENG_RI_LEI_XING = 1;
					NV_SHI_FOU_RUN_YUE = chooseGongNongLi.isRunYue;
					var newTime = new GongNongLiZhuanHuan(int.Parse(chooseGongNongLi.nSelectedYear),
						chooseGongNongLi.nSelectedMonth2, chooseGongNongLi.nSelectedDay2
						, chooseGongNongLi.isRunYue);

					NV_CHU_SHENG_RI_QI = new DateTimeEntity()
					{
						Year = newTime.Date.Year, Month = newTime.Date.Month, Day = newTime.Date.Day,
							Hour = int.Parse(chooseGongNongLi.nSelectedHour.Substring(0, chooseGongNongLi.nSelectedHour.Length - 1)),
							Minute = int.Parse(chooseGongNongLi.nSelectedMinute), Second = DateTime.Now.Second
					};
					NvFang_brithday.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
					NvFang_brithday.GetComponent<Text>().text = NV_CHU_SHENG_RI_QI.DTSTR_CN;
				}
				else
				{
					NV_SHENG_RI_LEI_XING = 1;
					NV_CHU_SHENG_RI_QI = new DateTimeEntity()
					{
						Year = int.Parse(chooseGongNongLi.gSelectedYear), Month = int.Parse(chooseGongNongLi.gSelectedMonth),
							Day = int.Parse(chooseGongNongLi.gSelectedDay),
							Hour = int.Parse(chooseGongNongLi.gSelectedHour),
							Minute = int.Parse(chooseGongNongLi.gSelectedMinute), Second = DateTime.Now.Second
					};
					NvFang_brithday.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
					NvFang_brithday.GetComponent<Text>().text = NV_CHU_SHENG_RI_QI.DTSTR_CN;
				}
			};
			chooseGongNongLi.Init(this.Transform);
		});
	}

	private void KaiShiCeSuanClick(object _Message)
	{
		// The labels act as the chosen flags: a label still equal to its placeholder stops with a
		// toast, tested in the order male place, male date, female place, female date.
		if (NanFang_place.GetComponent<Text>().text == "请选择地址")
		{
			CommonUtil.Toast("请选择男方地址");
			return;
		}

		if (NanFang_brithday.GetComponent<Text>().text == "请选择日期")
		{
			CommonUtil.Toast("请选择男方日期");
			return;
		}

		if (NvFang_place.GetComponent<Text>().text == "请选择地址")
		{
			CommonUtil.Toast("请选择女方地址");
			return;
		}

		if (NvFang_brithday.GetComponent<Text>().text == "请选择日期")
		{
			CommonUtil.Toast("请选择女方日期");
			return;
		}

		// Only the user id is sent; the birth data goes out later, once the reply allows it.
		MonoSingleton<HttpHelper>.instance.RequestPost("bz/GetIsBuyBaZiHeHun",
			string.Format("Uid={0}", UserData.instance.UserId), null);
	}

	public void HandleGetIsBuyBaZiHeHun(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				// BeginNavToLoadApi gets the page name, an action that posts the match request,
				// and a callback that stores the reply under bz/GetBaZiHeHun and returns 0.
				ManagerBase<ScreenViewManager, ScreenViewAttribute>.instance.MainLayer.BeginNavToLoadApi("HeHunResult",
					() =>
					{
						// Keys starting with n or N carry the man's data and v or V the woman's;
						// bools interpolate as True or False, so a leap-month pick gives
						// nisrun=True. The date properties are only set by the callbacks that also
						// replace the labels, so this relies on the placeholder checks having
						// passed.
						var param = new List<string>()
						{
							$"nsrlx={NAN_SHENG_RI_LEI_XING}",
							$"nisrun={NAN_SHI_FOU_RUN_YUE}",
							$"Nn={NAN_CHU_SHENG_RI_QI.Year}",
							$"Ny={NAN_CHU_SHENG_RI_QI.Month}",
							$"Nr={NAN_CHU_SHENG_RI_QI.Day}",
							$"Ns={NAN_CHU_SHENG_RI_QI.Hour}",
							$"Nf={NAN_CHU_SHENG_RI_QI.Minute}",
							$"Nm={NAN_CHU_SHENG_RI_QI.Second}",
							$"Njd={NAN_ZUO_BIAO_JING_DU}",
							$"vsrlx={NV_SHENG_RI_LEI_XING}",
							$"visrun={NV_SHI_FOU_RUN_YUE}",
							$"Vn={NV_CHU_SHENG_RI_QI.Year}",
							$"Vy={NV_CHU_SHENG_RI_QI.Month}",
							$"Vr={NV_CHU_SHENG_RI_QI.Day}",
							$"Vs={NV_CHU_SHENG_RI_QI.Hour}",
							$"Vf={NV_CHU_SHENG_RI_QI.Minute}",
							$"Vm={NV_CHU_SHENG_RI_QI.Second}",
							$"Vjd={NV_ZUO_BIAO_JING_DU}"
						};
						// The 18 pairs are joined with &, giving nsrlx=1&nisrun=False&Nn=1990 and
						// so on.
						MonoSingleton<HttpHelper>.instance.RequestPost("bz/GetBaZiHeHun", string.Join("&", param), null);
					}, result =>
					{
						NetMessage.AddDataManager("bz/GetBaZiHeHun", result);
						return 0;
					});
				break;
			case 1:
				// 1 opens a VipDialog under this window showing ReturnMessage: YuanBao buys and
				// closes it, HuiYuan opens HuiYuanOrder and leaves it open, and a click on the
				// dialog root closes it.
				GameObject vipDialog =
					UnityEngine.Object.Instantiate(
						BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
				vipDialog.transform.SetParent(this.Transform, false);
				vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = data.ReturnMessage;
				vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>()
					.AddClickEvent(() =>
					{
						// Buying only updates the balance in HandleUserBuyBaZiHeHun; navigation
						// needs a new check from KaiShiCeSuanClick.
						UserBuyBaZiHeHun();
						UnityEngine.Object.Destroy(vipDialog);
					});
				vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>()
					.AddClickEvent(() => { CommonUtil.NextPage("HuiYuanOrder"); });
				vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() => { UnityEngine.Object.Destroy(vipDialog); });
				break;
			default:
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}

	private void UserBuyBaZiHeHun()
	{
		// sbType is 1 on Android and 2 on any other platform; zfType is always sent as 0.
		int platformType = Application.platform == RuntimePlatform.Android ? 1 : 2;
		MonoSingleton<HttpHelper>.instance.RequestPost("bz/UserBuyBaZiHeHun",
			string.Format("uid={0}&zfType={1}&sbType={2}", UserData.instance.UserId, 0, platformType), null);
	}

	public void HandleUserBuyBaZiHeHun(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				CommonUtil.Toast($"{data.ReturnMessage}");
				// ReturnData holds the new Yuanbao balance; int.Parse throws if it is not an
				// integer.
				UserData.instance.Yuanbao = int.Parse(data.ReturnData);
				break;
			default:
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}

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
