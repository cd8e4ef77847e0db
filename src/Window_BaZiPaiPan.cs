/*
 * Runs the BaZi chart entry window, which has two forms: one charts from a birth date and place,
 * and one works back from year, month, day and hour gan-zhi. Init tints the bars with the stored
 * skin colour and wires every button. The pickers write their results into UserData and relabel
 * the field that was tapped. Saving the chart form asks the server whether the ordinary chart is
 * available for that birth year, then either moves on or offers a purchase. A chain of static
 * methods, started from the date picker, lists dynasties and then era names, and moves the
 * picker's year column to the chosen era's year.
 */
using BDFramework.UI;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using System;

[UI(34, "Windows/BaZiPaiPan")]
public class Window_BaZiPaiPan : AWindow
{
	#region
	[TransformPath("StatusBar")]
	public RawImage StatusBar;
	[TransformPath("TitleBar")]
	public RawImage TitleBar;
	[TransformPath("TitleBar/back")]
	public UIMessageButton btn_back;
	[TransformPath("TitleBar/jilu")]
	public UIMessageButton btn_UserAddBaZiJiLu;
	//
	[TransformPath("PaiPan")]
	public UIMessageButton btn_PaiPan;
	[TransformPath("FanTui")]
	public UIMessageButton btn_FanTui;
	[TransformPath("Line")]
	public RawImage Line;
	[TransformPath("Founction")]
	public RawImage Founction;
	[TransformPath("Founction/paipaninfo/name")]
	public InputField paipan_name;
	//
	[TransformPath("Founction/paipaninfo/gender/man")]
	public Toggle paipan_man;
	[TransformPath("Founction/paipaninfo/brithday")]
	public Text paipan_brithday;
	[TransformPath("Founction/paipaninfo/address")]
	public Text paipan_address;
	[TransformPath("Founction/paipaninfo/cesuan")]
	public UIMessageButton btn_BaZiCeSuanBaoCun;
	//
	[TransformPath("Founction/fantuiinfo/name")]
	public InputField fantui_name;
	//
	[TransformPath("Founction/fantuiinfo/gender/man")]
	public Toggle fantui_man;
	[TransformPath("Founction/fantuiinfo/fantui")]
	public Text fantui_fantui;
	[TransformPath("Founction/fantuiinfo/cesuan")]
	public UIMessageButton btn_BaZiFanTuiBaoCun;
	#endregion
	
	/// <summary>
	/// These statics are shared by every instance. The static response handlers can only reach the
	/// window, the open picker and the dialogs through them.
	/// </summary>
	public static Window_BaZiPaiPan _thisPage;
	private static ChooseGongNongLi chooseGongLiNongLi;
	private static GameObject cdGmOb;
	private static GameObject nhlbGmOb;
	public static Color skinColor;
	public Window_BaZiPaiPan(string path) : base(path) { }
	public static GameObject chooseRiLi;
	public static int RiLiType;
	public static object chooseType;
	public static Transform ThisTransform;
	private static ChooseNongLiJieQiLi chooseNongLiJieQiLi;
	public override void Init()
	{
		_thisPage = this;
		base.Init();
		// If no SkinColor preference is saved, the default hex is used. The same colour is copied
		// into ThisTransform-parented dialogs later through skinColor.
		skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		StatusBar.color = skinColor;
		TitleBar.color = skinColor;
		btn_BaZiCeSuanBaoCun.GetComponent<RoundedRawImage>().color = skinColor;
		btn_BaZiFanTuiBaoCun.GetComponent<RoundedRawImage>().color = skinColor;
		//返回
		btn_back.AddClickEvent(() =>
		{
			CommonUtil.BackPage();
		});
		//点击排盘
		btn_PaiPan.AddClickEvent(ClickPaiPan);
		//点击反推
		btn_FanTui.AddClickEvent(ClickFanTui);
		//点击添加记录
		btn_UserAddBaZiJiLu.AddClickEvent(() =>
		{
			CommonUtil.NextPage("BaZiListPage");
		});

		//生日地址模块处理
		paipan_brithday.GetComponent<UIMessageButton>().AddClickEvent(PaiPanBrithday);
		paipan_address.GetComponent<UIMessageButton>().AddClickEvent(PaiPanPlace);
		fantui_fantui.GetComponent<UIMessageButton>().AddClickEvent(PaiPanClick);

		//保存修改
		btn_BaZiCeSuanBaoCun.AddClickEvent(BaZiCeSuanShuJu);
		btn_BaZiFanTuiBaoCun.AddClickEvent(BaZiFanTuiShuJu);
	}

	//点击排盘
	private void ClickPaiPan(object _Message)
	{
		// ClickFanTui uses the opposite signs, so these two tabs switch the underline and the form
		// container between two fixed positions over 0.3 s.
		Line.transform.DOLocalMoveX(-180, 0.3f);
		Founction.transform.DOLocalMoveX(360, 0.3f);
	}

	//点击反推
	private void ClickFanTui(object _Message)
	{
		Line.transform.DOLocalMoveX(180, 0.3f);
		Founction.transform.DOLocalMoveX(-360, 0.3f);
	}

	//点击生日
	private void PaiPanBrithday(object _Message)
	{
		// The picker instance is reused across clicks, but its range, titles and callbacks are set
		// again on every click before Init.
		if (chooseGongLiNongLi == null)
		{
			chooseGongLiNongLi = new ChooseGongNongLi();
		}
		chooseGongLiNongLi.gStartYear=1;
		chooseGongLiNongLi.gYearCount = 9999;
		chooseGongLiNongLi.nStartYear = 1;
		chooseGongLiNongLi.nYearCount = 9999;
		chooseGongLiNongLi.gTitle= "公元1年—公元9999年";
		chooseGongLiNongLi.nTitle = "公元1年—公元9999年";
		chooseGongLiNongLi.BiaoZhunType = "公历";
		// The Gregorian branch parses the picker's string fields and sets SRLX to 1. The other
		// branch takes the integer year, month and day fields, sets SRLX to 2 and copies the
		// leap-month flag. Second is always 0.
		chooseGongLiNongLi.GainDataAction = () =>
		{
			if (chooseGongLiNongLi.SelectedRiLi=="公历")
			{
				UserData.instance.BaZiPaiPanData.CSRQ = new DateTimeEntity()
				{
					Year=int.Parse(chooseGongLiNongLi.gSelectedYear),
					Month = int.Parse(chooseGongLiNongLi.gSelectedMonth),
					Day = int.Parse(chooseGongLiNongLi.gSelectedDay),
					Hour=int.Parse(chooseGongLiNongLi.gSelectedHour),
					Minute= int.Parse(chooseGongLiNongLi.gSelectedMinute),
					Second =0
				}; 
				UserData.instance.BaZiPaiPanData.SRLX = 1;
				// Changing the label from its placeholder text is what lets BaZiCeSuanShuJu accept
				// the field later.
				paipan_brithday.color = CommonUtil.HexToColor("323232");
				paipan_brithday.text = chooseGongLiNongLi.gSelectedData;
			}
			else
			{
				UserData.instance.BaZiPaiPanData.CSRQ = new DateTimeEntity()
				{
					Year = chooseGongLiNongLi.nSelectedYear2,
					Month = chooseGongLiNongLi.nSelectedMonth2,
					Day = chooseGongLiNongLi.nSelectedDay2,
					Hour = int.Parse(chooseGongLiNongLi.nSelectedHour.Substring(0, chooseGongLiNongLi.nSelectedHour.Length - 1)),
					Minute = int.Parse(chooseGongLiNongLi.nSelectedMinute),
					Second = 0
				};
				UserData.instance.BaZiPaiPanData.SRLX = 2;
				UserData.instance.BaZiPaiPanData.IsRun = chooseGongLiNongLi.isRunYue;
				paipan_brithday.color = CommonUtil.HexToColor("323232");
				paipan_brithday.text = chooseGongLiNongLi.nSelectedData;
			}
		};
		// This is the entry point of the dynasty and era chain: GetAllChaoDai, then
		// HandleGetAllChaoDai, then GetNianHaoByChaoDai, then HandleNianHaoByChaoDai.
		chooseGongLiNongLi.GetChaoDaiAction = () =>
		{
			GetAllChaoDai();
		};
		chooseGongLiNongLi.Init(Transform);
		// These are published through statics so the static handlers can hide or restore this
		// picker and parent their dialogs under this window. HandleGetAllChaoDai therefore relies
		// on this method having run first.
		chooseRiLi = chooseGongLiNongLi.gongNongLi;
		RiLiType = 4;
		chooseType = chooseGongLiNongLi;
		ThisTransform = Transform;
	}
	//点击地址
	private void PaiPanPlace(object _Message)
	{
		// A new place picker is created on every click, and its callback is assigned after Init.
		var choosePlace = new ChoosePlace();
		choosePlace.Init(Transform);
		choosePlace.GainDataAction = () =>
		{
			// The longitude is stored with its sign inverted: 116.4 becomes -116.4, and -74.0
			// becomes 74.0. Latitude is stored as parsed.
			UserData.instance.BaZiPaiPanData.JD = double.Parse(choosePlace.chooseLng) < 0 ? Math.Abs(double.Parse(choosePlace.chooseLng)) : -double.Parse(choosePlace.chooseLng);
			UserData.instance.BaZiPaiPanData.WD =double.Parse(choosePlace.chooseLat);
			paipan_address.color = CommonUtil.HexToColor("323232");
			paipan_address.text = choosePlace.chooseCountry + choosePlace.chooseProvince + choosePlace.chooseCity + choosePlace.chooseCounties;
		};
	}

	//点击反推干支
	private void PaiPanClick(object _Message)
	{
		var chooseGanZhi = new ChooseGanZhi();
		chooseGanZhi.Init(Transform);
		chooseGanZhi.GainDataAction = () =>
		{
			// The four selections are stored as the year, month, day and hour pillars of the
			// reverse-lookup data.
			UserData.instance.BaZiFanTuiData.MLBZ = new BaZiShuJuModel {NGZ=chooseGanZhi.selectedYear ,YGZ= chooseGanZhi.selectedMonth,RGZ= chooseGanZhi.selectedDay,SGZ= chooseGanZhi.selectedHour };
			fantui_fantui.color = CommonUtil.HexToColor("323232");
			fantui_fantui.text = chooseGanZhi.selectedYear + "年" + chooseGanZhi.selectedMonth + "月" + chooseGanZhi.selectedDay + "日" + chooseGanZhi.selectedHour + "时";
		};
	}

	//点击保存排盘
	private void BaZiCeSuanShuJu(object _Message)
	{
		if (string.IsNullOrEmpty(paipan_name.text))
		{
			CommonUtil.Toast("请输入姓名");
			return;
		}

		// A label that still shows its placeholder means the picker's callback never ran, so CSRQ
		// or the place has not been set.
		if (paipan_brithday.text== "请选择日期")
		{
			CommonUtil.Toast("请选择日期");
			return;
		}

		if (paipan_address.text == "请选择地址")
		{
			CommonUtil.Toast("请选择地址");
			return;
		}
		// The gender is 1 when the man toggle is on and 2 otherwise. IsXBZ is set before the
		// server check, which reads CSRQ.Year.
		UserData.instance.BaZiPaiPanData.XB = paipan_man.isOn? 1:2;
		UserData.instance.BaZiPaiPanData.XM = paipan_name.text;
		UserData.instance.BaZiPaiPanData.IsXBZ = true;
		GetIsBuyPuTongPan();
	}

	//点击保存反推
	private void BaZiFanTuiShuJu(object _Message)
	{
		if (string.IsNullOrEmpty(fantui_name.text))
		{
			CommonUtil.Toast("请输入姓名");
			return;
		}

		// The reverse form checks only the name and the gan-zhi label. It then moves on without
		// any server request.
		if (fantui_fantui.text == "请选择日期")
		{
			CommonUtil.Toast("请选择日期");
			return;
		}
		UserData.instance.BaZiFanTuiData.XM = fantui_name.text;
		UserData.instance.BaZiFanTuiData.XB =fantui_man.isOn ? 1 : 2;
		CommonUtil.NextPage("BaZiFanTui");
	}

	//获取超代
	public static void GetAllChaoDai()
	{
		// The form body is empty and no callback is passed, so the reply is handled by
		// HandleGetAllChaoDai.
		MonoSingleton<HttpHelper>.instance.RequestPost("jc/GetAllChaoDai", string.Empty, null);
	}

	//超代回调
	public static void HandleGetAllChaoDai(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				// The date picker is hidden while the dynasty list is open. Cancel and the error
				// branch show it again.
				chooseRiLi.SetActive(false);
				// Any earlier dynasty list is destroyed first, so only one copy is open at a time.
				if (cdGmOb != null) UnityEngine.Object.Destroy(cdGmOb);
				cdGmOb = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseChaoDai"));
				cdGmOb.transform.SetParent(ThisTransform, false);
				cdGmOb.transform.Find("Title").GetComponent<RawImage>().color= skinColor;
				cdGmOb.transform.Find("Operation/Sure").GetComponent<Text>().color = skinColor;
				// ReturnData is read as a JSON array of strings, one per dynasty. An empty array
				// produces an empty list.
				List<string> CDData = JsonMapper.ToObject<List<string>>(data.ReturnData);
				Transform CDItem = cdGmOb.transform.Find("ScrollView/Viewport/Item");
				Transform CDContent = cdGmOb.transform.Find("ScrollView/Viewport/Content");
				foreach (var item in CDData)
				{
					// For each name, the hidden template Item is cloned, activated and placed into
					// Content.
					Transform CDLB = UnityEngine.Object.Instantiate(CDItem).transform;
					CDLB.gameObject.SetActive(true);
					CDLB.SetParent(CDContent, false);
					CDLB.Find("Label").GetComponent<Text>().text = item;
				}
				// Sure sends the label of the first toggle that is on. If none is on, an empty
				// string is sent. The list is only hidden, not destroyed, so the era dialog's
				// background can show it again.
				cdGmOb.transform.Find("Operation/Sure").GetComponent<UIMessageButton>().AddClickEvent(()=> 
				{	
					string ChaoDai = string.Empty;
					var ChooseObjs = CDContent.GetComponent<ToggleGroup>().ActiveToggles();
					foreach (var item in ChooseObjs)
					{
						if (item.isOn) 
						{  
							ChaoDai = item.transform.Find("Label").GetComponent<Text>().text;break; }// 获取Toggle这个item的text
					}
					GetNianHaoByChaoDai(ChaoDai);
					cdGmOb.SetActive(false);
				});
				cdGmOb.transform.Find("Operation/Cancel").GetComponent<UIMessageButton>().AddClickEvent(()=> 
				{
					UnityEngine.Object.Destroy(cdGmOb);
					chooseRiLi.SetActive(true);
				});
				break;
			default:
				// On any non-zero code the picker comes back and the server message is shown.
				chooseRiLi.SetActive(true);
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}

	//获取年号
	public static void GetNianHaoByChaoDai(string CD)
	{
		// The body is form-encoded with the user id and the chosen dynasty name.
		MonoSingleton<HttpHelper>.instance.RequestPost("jc/GetNianHaoByChaoDai", string.Format("Uid={0}&CD={1}", UserData.instance.UserId, CD), null);
	}

	//获取年号回调
	public static void HandleNianHaoByChaoDai(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				// ReturnData is read as a list of era records, and each record carries its own NC
				// entries.
				List<AllNianHaoShuJuModel> NHData = JsonMapper.ToObject<List<AllNianHaoShuJuModel>>(data.ReturnData);
				if (nhlbGmOb!=null) UnityEngine.Object.Destroy(nhlbGmOb);
				nhlbGmOb = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChaoDaiDialog"));
				nhlbGmOb.transform.SetParent(ThisTransform, false);
				// The dialog slides to x = 0, and its background becomes clickable only after the
				// 0.3 s tween finishes.
				nhlbGmOb.transform.DOLocalMoveX(0,0.3f).OnComplete(()=> 
				{
					nhlbGmOb.transform.Find("BG").gameObject.SetActive(true);
				});
				// Tapping the background closes the era list. It shows the dynasty list again,
				// slides the dialog to x = 800, and destroys it when the tween completes.
				nhlbGmOb.transform.Find("BG").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					nhlbGmOb.transform.Find("BG").gameObject.SetActive(false);
					cdGmOb.SetActive(true);
					nhlbGmOb.transform.DOLocalMoveX(800, 0.3f).OnComplete(()=> 
					{
						UnityEngine.Object.Destroy(nhlbGmOb);
					});
				});
				Transform Item = nhlbGmOb.transform.Find("ScrollView/Viewport/Item");
				Transform Content = nhlbGmOb.transform.Find("ScrollView/Viewport/Content");
				// One row is made per NC entry, not per era, so an era with three NC entries gives
				// three rows with the same NH.
				foreach (var itemData in NHData)
				{
					foreach (var ncItem in itemData.NC)
					{
						Transform ws = UnityEngine.Object.Instantiate(Item).transform;
						ws.gameObject.SetActive(true);
						ws.SetParent(Content, false);
						ws.Find("NianHao").GetComponent<Text>().text = itemData.NH;
						ws.Find("NianShu").GetComponent<Text>().text = ncItem.NC;
						ws.Find("GongLiNian").GetComponent<Text>().text = "公元" + ncItem.GLN.ToString() + "年";
						// The description joins CD with CH and HD, and only non-empty parts get a
						// leading dash. For example, CD "A", an empty CH and HD "B" give "A-B".
						ws.Find("JieShao").GetComponent<Text>().text = string.Format("{0}{1}{2}",!string.IsNullOrEmpty(itemData.CD) ? itemData.CD :string.Empty,!string.IsNullOrEmpty(itemData.CH) ? "-"+ itemData.CH : string.Empty,!string.IsNullOrEmpty(itemData.HD) ? "-"+itemData.HD : string.Empty);
						// Picking a row closes both lists, restores the picker and moves its year
						// column to GLN.
						ws.GetComponent<UIMessageButton>().AddClickEvent(() => 
						{
							UnityEngine.Object.Destroy(cdGmOb);
							UnityEngine.Object.Destroy(nhlbGmOb);
							chooseRiLi.SetActive(true);
							// Types 1, 2 and 4 mean chooseType holds a ChooseGongNongLi, and
							// type 3 means it holds a ChooseNongLiJieQiLi. The cast below depends
							// on PaiPanBrithday having set both values together.
							if (RiLiType == 1 || RiLiType == 2 || RiLiType == 4)
							{
								chooseGongLiNongLi = (ChooseGongNongLi)chooseType;
								if (chooseGongLiNongLi.SelectedRiLi == "公历")
								{
									chooseGongLiNongLi.gSelectedYear = ncItem.GLN.ToString();
									// With gStartYear set to 1 by PaiPanBrithday, the year 618
									// gives index 618 - 1 - 1 = 616.
									chooseGongLiNongLi.gLoopListViewYear.MovePanelToItemIndex(ncItem.GLN - chooseGongLiNongLi.gStartYear - 1, 0, 9999);
									chooseGongLiNongLi.gLoopListViewYear.MovePanelToItemIndex(ncItem.GLN - chooseGongLiNongLi.gStartYear - 1, 0, 9999);
								}
								else if (chooseGongLiNongLi.SelectedRiLi == "农历")
								{
									chooseGongLiNongLi.nSelectedYear2 = ncItem.GLN;
									chooseGongLiNongLi.nLoopListViewYear.MovePanelToItemIndex(ncItem.GLN - chooseGongLiNongLi.nStartYear - 1, 0, 9999);
									chooseGongLiNongLi.nLoopListViewYear.MovePanelToItemIndex(ncItem.GLN - chooseGongLiNongLi.nStartYear - 1, 0, 9999);
								}
							}

							if (RiLiType == 3)
							{
								chooseNongLiJieQiLi = (ChooseNongLiJieQiLi)chooseType;
								if (chooseNongLiJieQiLi.SelectedRiLi == "节气历")
								{
									chooseNongLiJieQiLi.jSelectedYear = ncItem.GLN.ToString();
									// This branch uses a fixed offset of 2, so the year 618 also
									// gives index 616.
									chooseNongLiJieQiLi.jLoopListViewYear.MovePanelToItemIndex(ncItem.GLN - 2, 0, 9999);
									chooseNongLiJieQiLi.jLoopListViewYear.MovePanelToItemIndex(ncItem.GLN - 2, 0, 9999);
								}
								else if (chooseNongLiJieQiLi.SelectedRiLi == "农历")
								{
									chooseNongLiJieQiLi.nSelectedYear2 = ncItem.GLN ;
									chooseNongLiJieQiLi.nLoopListViewYear.MovePanelToItemIndex(ncItem.GLN - 2, 0, 9999);
									chooseNongLiJieQiLi.nLoopListViewYear.MovePanelToItemIndex(ncItem.GLN - 2, 0, 9999);
								}
							}
						});
					}
				}
				break;
			// Code 3 shows a purchase dialog. YuanBao buys through GouMaiChaNianHao, HuiYuan opens
			// the membership order page, and tapping the dialog root closes it.
			case 3:
				GameObject vipDialog = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
				vipDialog.transform.SetParent(ThisTransform, false);
				vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = data.ReturnMessage;
				vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() => 
				{
					GouMaiChaNianHao();
					UnityEngine.Object.Destroy(vipDialog);
				});
				vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(()=> 
				{
					CommonUtil.NextPage("HuiYuanOrder");
				});
				vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() => 
				{
					UnityEngine.Object.Destroy(vipDialog);
				});
				break;
			default:
				chooseRiLi.SetActive(true);
				// On other codes the picker is restored and the dynasty list is destroyed, which
				// ends the chain.
				UnityEngine.Object.Destroy(cdGmOb);
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}

	//购买超期皇书
	public static void GouMaiChaNianHao()
	{
		// The device type is 1 on Android and 2 on every other platform. zfType is always sent as
		// 0.
		var sbType = Application.platform==RuntimePlatform.Android? 1:2;//设备类型
		MonoSingleton<HttpHelper>.instance.RequestPost("jc/GouMaiChaNianHao", string.Format("uid={0}&zfType={1}&sbType={2}", UserData.instance.UserId, 0, sbType), null);
	}

	public static void HandleGouMaiChaNianHao(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				CommonUtil.Toast(data.ReturnMessage);
				// On success ReturnData is parsed as an integer and replaces the stored Yuanbao
				// balance.
				UserData.instance.Yuanbao = int.Parse(data.ReturnData);
				break;
			default:
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}



	//是否购买普通盘
	public void GetIsBuyPuTongPan()
	{
		// The birth year sent here comes from the CSRQ that the date picker's callback set.
		MonoSingleton<HttpHelper>.instance.RequestPost("bz/GetIsBuyPuTongPan", string.Format("Uid={0}&year={1}", UserData.instance.UserId,UserData.instance.BaZiPaiPanData.CSRQ.Year), null);
	}

	//是否购买普通盘回调
	public void HandleGetIsBuyPuTongPan(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			// Code 0 opens the chart page, and code 1 offers a purchase. Unlike the era dialog,
			// this dialog is parented to this instance's Transform rather than ThisTransform.
			case 0:
				CommonUtil.NextPage("XianTianMingPan");
				break;
			case 1:
				GameObject vipDialog = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
				vipDialog.transform.SetParent(Transform, false);
				vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = data.ReturnMessage;
				vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					GouMaiPuTongPan();
					UnityEngine.Object.Destroy(vipDialog);
				});
				vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					CommonUtil.NextPage("HuiYuanOrder");
				});
				vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() =>
				{
					UnityEngine.Object.Destroy(vipDialog);
				});
				break;
			default:
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}

	//购买普通盘
	public void GouMaiPuTongPan()
	{
		var sbType = Application.platform == RuntimePlatform.Android ? 1 : 2;//设备类型
		MonoSingleton<HttpHelper>.instance.RequestPost("bz/UserGouMaiPuTongPan", string.Format("Uid={0}&zfType={1}&sbType={2}", UserData.instance.UserId, 0, sbType), null);
	}

	//购买普通盘回调
	public void HandleGouMaiPuTongPan(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				CommonUtil.Toast(data.ReturnMessage);
				// ReturnData is taken as the new integer Yuanbao balance. Any other code shows
				// only the message.
				UserData.instance.Yuanbao = int.Parse(data.ReturnData);
				break;
			default:
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}

	/// <summary>
	/// Destroy, Close and Update add nothing to the base window behaviour.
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
