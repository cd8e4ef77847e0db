/*
 * Drives the main page's perpetual calendar and several panels. A paged horizontal list builds one
 * month page per index. After a snap, one of three handlers (Gregorian, lunar or solar-term mode)
 * reads values stored as hidden text on that page. The handler updates the year and month header,
 * resizes the view to the page's rows, requests that day's info and frames one first-row cell.
 * OnEndDrag picks the snap target from release speed and page offset. The shared toItemType flag
 * makes a snap with the flag cleared only set it again. Click handlers fill
 * UserData.instance.QiMingData and validate it before navigating; others handle signing in, skins
 * and page navigation.
 */
using System;
using System.Linq;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using LitJson;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public partial class Window_MainPage : AWindow
{
    /// <summary>
	/// 万年历
	/// </summary>
	#region 万年历

    private LoopListViewItem2 OnJieQiLiGetItemByIndex(LoopListView2 listView, int pageIndex)
    {
        // While IsInit is true the provider builds nothing and returns null, the same result as an
        // out-of-range index.
        if (IsInit)
        {
            return null;
        }

        // Each index is one month page, so the valid range is 0 to mPageCount - 1.
        if (pageIndex < 0 || pageIndex >= mPageCount)
        {
            return null;
        }

        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }

        // Index 24253 gives year 2021 (24253 / 12) and month 2 (24253 % 12 = 1, plus 1); these
        // assignments write the shared year and month members, not locals.
        year = pageIndex / 12;
        month = pageIndex % 12 + 1;
        GetJieQiLi(year, month, 1, item);

        return item;
    }

    /// <summary>
    /// 万年历滑动结束 选择日期
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="item"></param>
    private void OnSnapTargetGongLiChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        // Items outside the shown list give a negative index and are ignored.
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
            return;
        // When toItemType is false, this call only sets it back to true, so that snap changes no
        // header, size or data.
        if (toItemType)
        {
            text_ChooseYear.text = item.transform.Find("year").GetComponent<Text>().text;
            text_ChooseMonth.text = item.transform.Find("month").GetComponent<Text>().text;

            Transform transform_Days = item.transform.Find("Days");
            // Day cells fill rows of seven, and the height is 100 per row plus 60; for example, 35
            // cells give 5 rows and height 560, and integer division drops a partial row.
            int line = transform_Days.childCount / 7;
            mScrollViewRiLi.GetComponent<RectTransform>().sizeDelta = new Vector2(720, line * 100 + 60);
            // For the current month, the info request uses today's day and the cell frames are
            // left as they are. Any other month requests day 1 and rebuilds the frames below.
            if (int.Parse(text_ChooseYear.text) == DateTime.Now.Year && int.Parse(text_ChooseMonth.text) == DateTime.Now.Month)
            {
                GetMeiRiInfoData(int.Parse(text_ChooseYear.text), int.Parse(text_ChooseMonth.text), DateTime.Now.Day);
            }
            else
            {
                GetMeiRiInfoData(int.Parse(text_ChooseYear.text), int.Parse(text_ChooseMonth.text), 1);
                for (int i = 0; i < transform_Days.childCount; i++)
                {
                    // Only the first seven cells are tested, so a later cell reading 1 never gets
                    // the frame; every other cell has its sprite cleared.
                    if (i < 7 && transform_Days.GetChild(i).GetChild(0).GetComponent<Text>().text == "1")
                    {
                        transform_Days.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                    }
                    else
                    {
                        transform_Days.GetChild(i).GetComponent<Image>().sprite = null;
                    }
                }
            }
        }
        else
        {
            toItemType = true;
        }
    }

    /// <summary>
    /// 万年历滑动结束  选择日期
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="item"></param>
    private void OnSnapTargetNongLiChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
            return;
        if (toItemType)
        {
            // The page holds its values as text children named year, month and isrun; isrun must
            // read True or False for bool.Parse to succeed.
            var year = int.Parse(item.transform.Find("year").GetComponent<Text>().text);
            var month = int.Parse(item.transform.Find("month").GetComponent<Text>().text);
            var isLunarLeapMonth = bool.Parse(item.transform.Find("isrun").GetComponent<Text>().text);
            string lunarYearStr = year.ToString();
            string newStr = string.Empty;
            // The year is spelled digit by digit through NIAN_NAME, and a minus sign becomes 前;
            // for example, -206 gives 前 followed by the entries for 2, 0 and 6.
            for (int i = 0; i < lunarYearStr.Length; i++)
            {
                if (lunarYearStr[i].ToString() == "-")
                {
                    newStr += "前";
                }
                else
                {
                    newStr += NIAN_NAME[int.Parse(lunarYearStr[i].ToString())].ToString();
                }
            }
            text_ChooseYear.text = newStr;
            // YUE_NAME is zero-based, so month 1 reads YUE_NAME[0]; leap months get the 闰 prefix.
            text_ChooseMonth.text = isLunarLeapMonth ? "闰" + YUE_NAME[month - 1] : YUE_NAME[month - 1].ToString();

            Transform transform_Days = item.transform.Find("Days");
            int line = transform_Days.childCount / 7;
            mScrollViewRiLi.GetComponent<RectTransform>().sizeDelta = new Vector2(720, line * 100 + 60);

            // Day info is requested with the Gregorian date stored on the page (glyear, glmonth,
            // glday), not with the lunar values shown in the header.
            var glyear = int.Parse(item.transform.Find("glyear").GetComponent<Text>().text);
            var glmonth = int.Parse(item.transform.Find("glmonth").GetComponent<Text>().text);
            var glday = int.Parse(item.transform.Find("glday").GetComponent<Text>().text);
            GetMeiRiInfoData(glyear, glmonth, glday);
                    for (int i = 0; i < transform_Days.childCount; i++)
                    {
                        // The frame goes to the first-row cell whose first text reads 初一; all
                        // other cells are cleared.
                        if (i < 7 && transform_Days.GetChild(i).GetChild(0).GetComponent<Text>().text == "初一")
                        {
                            transform_Days.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                        }
                        else
                        {
                            transform_Days.GetChild(i).GetComponent<Image>().sprite = null;
                        }
                    }

        }
        else
        {
            toItemType = true;
        }
    }

    /// <summary>
    /// 万年历滑动结束  选择日期
    /// </summary>
    /// <param name="listView"></param>
    /// <param name="item"></param>
    private void OnSnapTargetJieQiLiChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0)
            return;
        if (toItemType)
        {
            text_ChooseYear.text = item.transform.Find("year").GetComponent<Text>().text;
            var month = int.Parse(item.transform.Find("month").GetComponent<Text>().text);
            // diZhiList is zero-based and indexed by the stored month, so month 1 shows its first
            // entry.
            text_ChooseMonth.text = diZhiList[month - 1];

            Transform transform_Days = item.transform.Find("Days");
            int line = transform_Days.childCount / 7;
            mScrollViewRiLi.GetComponent<RectTransform>().sizeDelta = new Vector2(720, line * 100 + 60);

            var glyear = int.Parse(item.transform.Find("glyear").GetComponent<Text>().text);
            var glmonth = int.Parse(item.transform.Find("glmonth").GetComponent<Text>().text);
            var glday = int.Parse(item.transform.Find("glday").GetComponent<Text>().text);
            GetMeiRiInfoData(glyear, glmonth, glday);
            for (int i = 0; i < transform_Days.childCount; i++)
            {
                // This mode tests the cell's second text child (index 1), not the first, against
                // jieqiList, and frames only a matching cell in the first row.
                if (i < 7 && jieqiList.Contains(transform_Days.GetChild(i).GetChild(1).GetComponent<Text>().text))
                {
                    transform_Days.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                }
                else
                {
                    transform_Days.GetChild(i).GetComponent<Image>().sprite = null;
                }
            }
        }
        else
        {
            toItemType = true;
        }
    }

    /// <summary>
    /// Chooses the page to snap to after a drag, from the horizontal release velocity and the
    /// position of the nearest page's left-top corner in the viewport.
    /// </summary>
    private void OnEndDrag()
    {
        // 获取当前速度
        float speedx = mScrollViewRiLi.ScrollRect.velocity.x;

        // 获取当前最近的ItemIndex
        int nearestIndex = mScrollViewRiLi.CurSnapNearestItemIndex;

        // 获取对应的ItemPrefab
        LoopListViewItem2 nearestItem = mScrollViewRiLi.GetShownItemByItemIndex(nearestIndex);

        // If the nearest page is not currently shown, pending snap data is cleared and no target
        // is set.
        if (null == nearestItem)
        {
            mScrollViewRiLi.ClearSnapData();
            return;
        }

        // 获取最近的Item居左的信息
        Vector3 nearest = mScrollViewRiLi.GetItemCornerPosInViewPort(nearestItem, ItemCornerEnum.LeftTop);
        // A release slower than 50 in either direction settles on the nearest page.
        if (Mathf.Abs(speedx) < 50)
        {
            mScrollViewRiLi.SetSnapTargetItemIndex(nearestIndex);
            return;
        }

        // 根据X速度和Item居左的关系判定最终要对齐的Item
        if (nearest.x > 0)
        {
            // The nearest page starts right of the viewport origin (x > 0): a positive velocity
            // targets the previous index, a negative one keeps the nearest.
            if (speedx > 0)
            {
                mScrollViewRiLi.SetSnapTargetItemIndex(nearestIndex - 1);
            }
            else
            {
                mScrollViewRiLi.SetSnapTargetItemIndex(nearestIndex);
            }
        }
        else if (nearest.x < 0)
        {
            // The nearest page starts left of the origin (x < 0): a positive velocity keeps it, a
            // negative one targets the next index.
            if (speedx > 0)
            {
                mScrollViewRiLi.SetSnapTargetItemIndex(nearestIndex);
            }
            else
            {
                mScrollViewRiLi.SetSnapTargetItemIndex(nearestIndex + 1);
            }
        }
        else
        {
            // The page is exactly aligned, so a fast release always moves one page: back for a
            // positive velocity, forward for a negative one.
            if (speedx > 0)
            {
                mScrollViewRiLi.SetSnapTargetItemIndex(nearestIndex - 1);
            }
            else
            {
                mScrollViewRiLi.SetSnapTargetItemIndex(nearestIndex + 1);
            }
        }
    }

    #endregion

    #region 点击事件

    #region 咨询

    /// <summary>
    /// 咨询  我的订单
    /// </summary>
    /// <param name="_Message"></param>
    private void ZiXunOrderClick(object _Message)
    {
        // The sender's name picks the order type: btn_OrderZiXun selects Immediate and any other
        // sender selects Interact. The value is kept on MasterHelper, where the request lambda
        // reads it.
        MasterHelper.OTypeId = _Message.ToString() == "btn_OrderZiXun" ? (int)MasterOrderTypeEnum.Immediate : (int)MasterOrderTypeEnum.Interact;
        BDFramework.ScreenView.ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ZiXunOrderList", () =>
        {
            MonoSingleton<HttpHelper>.instance.RequestPost(
                getUrl: "ds/GetOrders",
                string.Format("UId={0}&OTypeId={1}", UserData.instance.UserId, MasterHelper.OTypeId)
            );
        }, obj =>
        {
            // The order response goes to MasterHelper.ReceiveDsGetOrders; the handler returns 0 in
            // every case.
            MasterHelper.ReceiveDsGetOrders(obj);
            return 0;
        });
    }

    #endregion

    #region 起名

    /// <summary>
    /// 起名 性别男
    /// </summary>
    /// <param name="_Message"></param>
    private void QMXingBieNanClick(object _Message)
    {
        // Male selected: the male button takes the sprites ending in 1 and the female button those
        // ending in 2, and XB becomes 1; the female handler mirrors this with XB 2.
        btn_QM_XingBieNan.GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qm_man1");
        btn_QM_XingBieNan.transform.Find("Image").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qm_nan1");
        btn_QM_XingBieNv.GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qm_woman2");
        btn_QM_XingBieNv.transform.Find("Image").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qm_nv2");
        UserData.instance.QiMingData.XB = 1;
    }

    /// <summary>
    /// 起名 性别女
    /// </summary>
    /// <param name="_Message"></param>
    private void QMXingBieNvClick(object _Message)
    {
        btn_QM_XingBieNan.GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qm_man2");
        btn_QM_XingBieNan.transform.Find("Image").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qm_nan2");
        btn_QM_XingBieNv.GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qm_woman1");
        btn_QM_XingBieNv.transform.Find("Image").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qm_nv1");
        UserData.instance.QiMingData.XB = 2;
    }

    /// <summary>
    /// 起名 生日
    /// </summary>
    /// <param name="_Message"></param>
    private void QMShengRiClick(object _Message)
    {
        ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();
        // GainDataAction is attached before Init, so the picker has its callback when it starts
        // delivering a date.
        chooseGongNongLi.GainDataAction = () =>
        {
            // A lunar pick is converted to a Gregorian date by GongNongLiZhuanHuan, and the last
            // character of the hour text is dropped before parsing. In both branches the seconds
            // come from the current clock.
            if (chooseGongNongLi.SelectedRiLi == "农历")
            {
                var lunar = new GongNongLiZhuanHuan(int.Parse(chooseGongNongLi.nSelectedYear), chooseGongNongLi.nSelectedMonth2, chooseGongNongLi.nSelectedDay2, chooseGongNongLi.isRunYue);
                var date = lunar.Date;
                UserData.instance.QiMingData.CSRQ = new DateTimeEntity
                {
                    Year = date.Year,
                    Month = date.Month,
                    Day = date.Day,
                    Hour = int.Parse(chooseGongNongLi.nSelectedHour.Substring(0, chooseGongNongLi.nSelectedHour.Length - 1)),
                    Minute = int.Parse(chooseGongNongLi.nSelectedMinute),
                    Second = DateTime.Now.Second
                };
                btn_QM_ChuShengRiQi.GetComponent<Text>().text = UserData.instance.QiMingData.CSRQ.DTSTR_CN;
            }
            else
            {
                UserData.instance.QiMingData.CSRQ = new DateTimeEntity
                {
                    Year = int.Parse(chooseGongNongLi.gSelectedYear),
                    Month = int.Parse(chooseGongNongLi.gSelectedMonth),
                    Day = int.Parse(chooseGongNongLi.gSelectedDay),
                    Hour = int.Parse(chooseGongNongLi.gSelectedHour),
                    Minute = int.Parse(chooseGongNongLi.gSelectedMinute),
                    Second = DateTime.Now.Second
                };
                // Only the Gregorian branch resets the label color, to 323232.
                btn_QM_ChuShengRiQi.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
                btn_QM_ChuShengRiQi.GetComponent<Text>().text = UserData.instance.QiMingData.CSRQ.DTSTR_CN;
            }
        };
        chooseGongNongLi.Init(Transform);
    }

    /// <summary>
    /// 起名 开始起名
    /// </summary>
    /// <param name="_Message"></param>
    private void QMKaiShiQiMingClick(object _Message)
    {
        // With no gender chosen, the search defaults XB to 1.
        if (UserData.instance.QiMingData.XB == 0)
        {
            UserData.instance.QiMingData.XB = 1;
        }
        // The surname must match a dictionary entry; blank input and unknown characters each stop
        // with a toast before anything else is checked.
        if (!string.IsNullOrWhiteSpace(btn_QM_XingShi.text))
        {
            var xing = DbData.GetXingShiInfoByXing(btn_QM_XingShi.text);
            if (xing == null)
            {
                CommonUtil.Toast($"\"{btn_QM_XingShi.text}\"字尚未加入字典，或不是姓氏，请选择其他姓氏！");
                return;
            }
            UserData.instance.QiMingData.XS = xing;
        }
        else
        {
            CommonUtil.Toast("请输入姓氏");
            return;
        }
        // ZS is 1 for single-character names, 2 for double and 0 when neither toggle is on.
        UserData.instance.QiMingData.ZS = btn_QM_QiMingDanZi.isOn ? 1 : ((btn_QM_QiMingShuangZi.isOn) ? 2 : 0);
        // A 定字 of an earlier search does not stay when the field is cleared.
        UserData.instance.QiMingData.DZ = null;
        if (!string.IsNullOrWhiteSpace(btn_QM_QiMingDingZi.text))
        {
            // An unknown character stops here with a toast, leaving DZ null from the reset above.
            var ming = DbData.GetNameInfoByUserInput(btn_QM_QiMingDingZi.text);
            if (ming == null)
            {
                CommonUtil.Toast($"\"{btn_QM_QiMingDingZi.text}\"字尚未加入字典，或不适用起名，请选择其他字！");
                return;
            }
            UserData.instance.QiMingData.DZ = DbData.GetNameInfoByUserInput(btn_QM_QiMingDingZi.text);
        }
        // The birth date is checked last, and CSRQ keeps any earlier pick, so a date chosen once
        // satisfies later searches.
        if (UserData.instance.QiMingData.CSRQ == null)
        {
            CommonUtil.Toast("请选择出生日期");
            return;
        }
        CommonUtil.NextPage("QiMingList");
    }

    /// <summary>
    /// 起名 单字双字
    /// </summary>
    /// <param name="_Message"></param>
    private void QiMingDanShuangZiClick(bool _Message)
    {
        // Finds the first active toggle in the zishu group; shuang shows Text4 and dingzi, and dan
        // hides them. The bool argument is not used.
        var transform = Transform.Find("QiMingBan/ScrollView/Viewport/Content");
        var toggles = transform.transform.Find("zishu").GetComponent<ToggleGroup>().ActiveToggles();
        foreach (var item in toggles)
        {
            if (item.isOn)
            {
                switch (item.name)
                {
                    case "shuang":
                        transform.Find("Text4").gameObject.SetActive(true);
                        transform.Find("dingzi").gameObject.SetActive(true);
                        break;
                    case "dan":
                        transform.Find("Text4").gameObject.SetActive(false);
                        transform.Find("dingzi").gameObject.SetActive(false);
                        break;
                }
                // Only the first toggle found on is handled.
                break;
            }
        }
    }

    #endregion

    #region 我的

    /// <summary>
    /// 我的面板
    /// </summary>
    /// <param name="_Message"></param>
    private void WoDeMianBanClick(object _Message)
    {
        // Dispatch uses the sender's name, and names not listed do nothing.
        switch (_Message.ToString())
        {
            case ("btn_sign"):
                // IsSign blocks a second request; HandleUserSign sets it after a successful
                // sign-in.
                if (UserData.instance.IsSign)
                {
                    CommonUtil.Toast("今日已签到");
                }
                else
                {
                    GetUserSign();
                }
                break;
            case ("WoDe_head"):
                CommonUtil.NextPage("PersonalSetting");
                break;
            case ("btn_yuanbao"):
                CommonUtil.NextPage("WoDeYuanBao");
                break;
            case ("btn_yongjin"):
                BDFramework.ScreenView.ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("WoDeYuePage", () =>
                {
                    MonoSingleton<HttpHelper>.instance.RequestPost(
                        getUrl: "GetMyMoney",
                        string.Format("UId={0}", UserData.instance.UserId)
                    );
                }, obj =>
                {
                    // ReturnData is parsed by LitJson into UserMyMoney and stored on
                    // UserData.instance.userMyMoney.
                    ApiResult res = (ApiResult)obj;
                    UserData.instance.userMyMoney = JsonMapper.ToObject<UserMyMoney>(res.ReturnData);
                    return 0;
                });
                break;
            case ("btn_ShouCang"):
                CommonUtil.NextPage("ShouCangPage");
                break;
            case ("btn_DaShiRuZhu"):
                ToDaShiRuZhu();
                break;
            case ("btn_TuiGuang"):
                BDFramework.ScreenView.ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("TuiGuangPage", () =>
                {
                    MonoSingleton<HttpHelper>.instance.RequestPost(
                        getUrl: "tg/GetSpreadInfo",
                        string.Format("UId={0}", UserData.instance.UserId)
                    );
                }, obj =>
                {
                    ApiResult api = (ApiResult)obj;
                    // The spread info is stored through NetMessage.AddDataManager under the same
                    // route key it was requested with.
                    NetMessage.AddDataManager("tg/GetSpreadInfo", api.ReturnData);
                    return 0;
                });
                break;
            case ("btn_FanKui"):
                CommonUtil.NextPage("FeedBackPage");
                break;
            case ("btn_GengXin"):
                GetCheckVersion(2);
                break;
            case ("btn_Skin"):
                // There are 48 swatch hex codes, one clone per entry.
                string[] Colors =
                {
                    "ffb900","ff8c00","f7630c","ca5010","da3b01",
                    "ef6950","d13438","ff4343","e74856","e81123",
                    "ea005e","c30052","e3008c","bf0077","c239b3",
                    "9a0089","0078d7","0063b1","8e8cd8","6b69d6",
                    "8764b8","744da9","b146c2","881798","0099bc",
                    "2d7d9a","00b7c3","038387","00b294","018574",
                    "00cc6a","10893e","7a7574","5d5a58","68768a",
                    "515c6b","567c73","486860","498205","107c10",
                    "767676","4c4a48","69797e","4a5459","647c64",
                    "525e54","847545","7e735f",
                };
                // The dialog is parented to this window without keeping world position; each
                // swatch is a clone of its color template, activated and placed under Colors.
                var go = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "SkinDialog"));
                go.transform.SetParent(Transform, false);
                for (int i = 0; i < Colors.Length; i++)
                {
                    var item = GameObject.Instantiate(go.transform.Find("color")).transform;
                    item.gameObject.SetActive(true);
                    item.SetParent(go.transform.Find("Colors"), false);
                    item.GetComponent<RawImage>().color = CommonUtil.HexToColor(Colors[i]);
                    // The loop index is passed as the click payload and cast back, so each swatch
                    // saves its own hex under the SkinColor PlayerPrefs key before SetSkinColor
                    // applies it.
                    item.GetComponent<UIMessageButton>().AddClickEvent(o =>
                    {
                        var index = (int)o;
                        PlayerPrefs.SetString("SkinColor", Colors[index]);
                        SetSkinColor();
                    }, i);
                }
                var bg = go.transform.Find("bg").GetComponent<UIMessageButton>();
                // Existing handlers on bg and close are removed first, so each then only destroys
                // this dialog.
                bg.RemoveClickEvents();
                bg.AddClickEvent(() =>
                {
                    GameObject.Destroy(go);
                });
                var close = go.transform.Find("close").GetComponent<UIMessageButton>();
                close.RemoveClickEvents();
                close.AddClickEvent(() =>
                {
                    GameObject.Destroy(go);
                });
                break;

            case ("btn_Promise1"):
                // Both agreement pages reuse WebviewPage and differ only in the title and address
                // stored on UserData before navigating.
                UserData.instance.WebViewTitle = "用户协议";
                UserData.instance.WebViewUrl = "https://files.calendar-app.example/wnlshuoming/yonghu.html";
                CommonUtil.NextPage("WebviewPage");
                break;
            case ("btn_Promise2"):
                UserData.instance.WebViewTitle = "隐私政策";
                UserData.instance.WebViewUrl = "https://files.calendar-app.example/wnlshuoming/yinshi.html";
                CommonUtil.NextPage("WebviewPage");
                break;
            case ("btn_AboutUs"):
                CommonUtil.NextPage("AboutUs");
                break;
        }
    }

    /// <summary>
    /// 获取用户签到
    /// </summary>
    private void GetUserSign()
    {
        MonoSingleton<HttpHelper>.instance.RequestPost(
            getUrl: "UserSign",
            string.Format("UId={0}", UserData.instance.UserId)
        );
    }

    /// <summary>
    /// 处理获取用户签到
    /// </summary>
    /// <param name="data"></param>
    public void HandleUserSign(ApiResult data)
    {
        // Return code 0 is success: ReturnData holds the reward amount, which is added to Yuanbao,
        // shown on the button and shown in a SignDialog. The dialog destroys itself on click, and
        // any other code shows ReturnMessage as a toast.
        switch (data.ReturnCode)
        {
            case 0:
                UserData.instance.IsSign = true;
                var num = int.Parse(data.ReturnData);
                UserData.instance.Yuanbao += num;
                btn_yuanbao.transform.Find("Text").GetComponent<Text>().text = UserData.instance.Yuanbao.ToString();
                // The sign button is tinted e1e1e1 after success.
                btn_sign.GetComponent<RawImage>().color = CommonUtil.HexToColor("e1e1e1");
                var signDialog = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "SignDialog")) as GameObject;
                signDialog.transform.SetParent(Transform, false);
                signDialog.transform.Find("num").GetComponent<Text>().text = "本次签到奖励" + num + "元宝";
                signDialog.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    GameObject.Destroy(signDialog);
                });
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// 跳转大师入驻
    /// </summary>
    void ToDaShiRuZhu()
    {
        // IsMaster 0 opens DaShiRuZhuPage, 1 opens DaShiShenHePage and any other value opens
        // DaShiJieDanPage.
        if (UserData.instance.IsMaster == 0)
        {
            CommonUtil.NextPage("DaShiRuZhuPage");
        }
        else if (UserData.instance.IsMaster == 1)
        {
            CommonUtil.NextPage("DaShiShenHePage");
        }
        else
        {
            CommonUtil.NextPage("DaShiJieDanPage");
        }
    }

    #endregion

    #endregion
    
    /// <summary>
    /// 加载八字算命热门种类
    /// </summary>
    internal void DsGetQuestionTypes()
    {
        // One clone of typeitem is made per entry in MasterHelper.Master_HotQuestionType,
        // activated and appended under Type; existing children are not removed, so a second call
        // adds another set.
        var typeItem = Transform.Find("ZiXunMianBan/ScrollView/Viewport/Content/typeitem");
        var typeGroup = Transform.Find("ZiXunMianBan/ScrollView/Viewport/Content/Type");
        foreach (var item in MasterHelper.Master_HotQuestionType)
        {
            var go = GameObject.Instantiate(typeItem);
            go.GetChild(0).GetComponent<Image>().sprite = BResources.LoadSprite("PicZiXun", item.Icon);
            go.GetChild(1).GetComponent<Text>().text = item.Name;
            // Each click lambda captures its own loop item, so every button opens the master list
            // for its own Id and Name.
            go.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                MasterHelper.ToMasterlist(item.Id, item.Name);
            });
            go.gameObject.SetActive(true);
            go.SetParent(typeGroup, false);
        }
    }
    /// <summary>
    /// After the base teardown, the LiCaiPic and Prefab asset groups are unloaded with false as the
    /// second argument.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        BResources.UnloadAsset("LiCaiPic", false);
        BResources.UnloadAsset("Prefab", false);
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
