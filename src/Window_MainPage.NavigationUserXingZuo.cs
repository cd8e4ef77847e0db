/*
 * Drives the main window's bottom navigation, skin colouring, profile display, version-check
 * popup, star-sign picker and fortune stars, and the calendar settings menu. A tab click swaps
 * which of five panels is active and recolours the five tab icons. Every tab except the calendar
 * one sends a user whose IsLogin preference is 0 to the login page instead. Request methods post
 * through the HttpHelper singleton, and the Handle methods take an ApiResult, branch on ReturnCode
 * and write into UserData.instance and the UI. Shared state includes skinColor, checkVersionFlag,
 * xingZuoBean and the calendar scroll fields.
 */
using System;
using System.Linq;
using BDFramework;
using BDFramework.UI;
using BDFramework.Mgr;
using UnityEngine;
using BDFramework.ResourceMgr;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using System.IO;
using SuperScrollView;
using BDFramework.Net;
/// <summary>
/// 界面功能:主界面
/// </summary>
public partial class Window_MainPage : AWindow {
    /// <summary>
    /// 导航栏切换
    /// </summary>
    void NavigationBarClick(object _Message) {
        // nColor is the grey used for every unselected tab icon; the selected icon gets skinColor,
        // which SetSkinColor assigns from the stored preference.
        Color nColor = CommonUtil.HexToColor("C0C0C0");
        switch (_Message.ToString()) {
            case "btn_shouye":
                // If the IsLogin preference is 0, or missing, which reads as 0, the click only
                // opens LoginRegisterPage and leaves the flag, icons and panels unchanged.
                if (PlayerPrefs.GetInt("IsLogin", 0) == 0) {
                    CommonUtil.NextPage("LoginRegisterPage");
                } else {
                    // Each branch follows the same pattern. It records the tab in NavigationFlag,
                    // colours its icon with skinColor and the other four grey, then activates its
                    // panel and deactivates the other four, so exactly one panel stays visible.
                    UserData.instance.NavigationFlag = "btn_shouye";
                    icon_shouye_color.color = skinColor;
                    icon_wannianli_color.color = nColor;
                    icon_zixun_color.color = nColor;
                    icon_qiming_color.color = nColor;
                    icon_wode_color.color = nColor;
                    ShouYeMianBan.gameObject.SetActive(true);
                    WanNianLiBan.gameObject.SetActive(false);
                    ZiXunMianBan.gameObject.SetActive(false);
                    QiMingBan.gameObject.SetActive(false);
                    WoDeMianBan.gameObject.SetActive(false);
                }
                break;
            // The calendar tab switches without any login check.
            case "btn_wannianli":
                UserData.instance.NavigationFlag = "btn_wannianli";
                icon_wannianli_color.color = skinColor;
                icon_shouye_color.color = nColor;
                icon_zixun_color.color = nColor;
                icon_qiming_color.color = nColor;
                icon_wode_color.color = nColor;
                WanNianLiBan.gameObject.SetActive(true);
                ShouYeMianBan.gameObject.SetActive(false);
                ZiXunMianBan.gameObject.SetActive(false);
                QiMingBan.gameObject.SetActive(false);
                WoDeMianBan.gameObject.SetActive(false);
                break;
            case "btn_zixun":
                if (PlayerPrefs.GetInt("IsLogin", 0) == 0) {
                    CommonUtil.NextPage("LoginRegisterPage");
                } else {
                    // This tab switches only when OnlineSocket returns true. On false nothing
                    // changes, so NavigationFlag still holds the previous tab when the check at
                    // the end of the method runs.
                    if (NetMessageProcessing.instance.OnlineSocket()) {
                        UserData.instance.NavigationFlag = "btn_zixun";
                        icon_zixun_color.color = skinColor;
                        icon_shouye_color.color = nColor;
                        icon_wannianli_color.color = nColor;
                        icon_qiming_color.color = nColor;
                        icon_wode_color.color = nColor;
                        ZiXunMianBan.gameObject.SetActive(true);
                        ShouYeMianBan.gameObject.SetActive(false);
                        WanNianLiBan.gameObject.SetActive(false);
                        QiMingBan.gameObject.SetActive(false);
                        WoDeMianBan.gameObject.SetActive(false);
                    }
                }
                break;
            case "btn_qiming":
                if (PlayerPrefs.GetInt("IsLogin", 0) == 0) {
                    CommonUtil.NextPage("LoginRegisterPage");
                } else {
                    UserData.instance.NavigationFlag = "btn_qiming";
                    icon_qiming_color.color = skinColor;
                    icon_shouye_color.color = nColor;
                    icon_wannianli_color.color = nColor;
                    icon_zixun_color.color = nColor;
                    icon_wode_color.color = nColor;
                    QiMingBan.gameObject.SetActive(true);
                    ShouYeMianBan.gameObject.SetActive(false);
                    WanNianLiBan.gameObject.SetActive(false);
                    ZiXunMianBan.gameObject.SetActive(false);
                    WoDeMianBan.gameObject.SetActive(false);
                }
                break;
            case "btn_wode":
                if (PlayerPrefs.GetInt("IsLogin", 0) == 0) {
                    CommonUtil.NextPage("LoginRegisterPage");
                } else {
                    UserData.instance.NavigationFlag = "btn_wode";
                    // Profile data is requested every time this tab is opened, before its panel is
                    // shown; the profile widgets are filled by HandleUserInfo.
                    GetUserInfo();
                    icon_wode_color.color = skinColor;
                    icon_shouye_color.color = nColor;
                    icon_wannianli_color.color = nColor;
                    icon_zixun_color.color = nColor;
                    icon_qiming_color.color = nColor;
                    WoDeMianBan.gameObject.SetActive(true);
                    ShouYeMianBan.gameObject.SetActive(false);
                    WanNianLiBan.gameObject.SetActive(false);
                    ZiXunMianBan.gameObject.SetActive(false);
                    QiMingBan.gameObject.SetActive(false);
                }
                break;
        }
        // This runs after every click, including one redirected to login. Example: a user with
        // MasterId 0 leaving btn_zixun for btn_wannianli has the connection disposed, while a user
        // with any non-zero MasterId keeps it on every tab.
        if (UserData.instance.NavigationFlag != "btn_zixun" && UserData.instance.MasterId == 0) {
            ConnecteManager.instance.Dispose(true);
        }
    }
    //设置皮肤色
    void SetSkinColor() {
        // The SkinColor preference holds a hex string, with a fixed default when unset. It is
        // applied to the status and title bars of all five panels, the icon_wode_color tab icon, a
        // calendar setting icon and the start button's RoundedRawImage.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        WoDe_StatusBar.color = skinColor;
        WoDe_TitleBar.color = skinColor;
        icon_wode_color.color = skinColor;
        WanNianLi_StatusBar.color = skinColor;
        WanNianLi_TitleBar.color = skinColor;
        Wnl_Set_function.color = skinColor;
        ZiXun_StatusBar.color = skinColor;
        ZiXun_TitleBar.color = skinColor;
        QiMing_StatusBar.color = skinColor;
        QiMing_TitleBar.color = skinColor;
        btn_QM_KaiShiQiMing.GetComponent<RoundedRawImage>().color = skinColor;
        ShouYe_StatusBar.color = skinColor;
        ShouYe_TitleBar.color = skinColor;
    }
    //获取用户信息
    void GetUserInfo() {
        // The request carries only UId, read from the UserId preference.
        MonoSingleton<HttpHelper>.instance.RequestPost("GetUserInfo", $"UId={PlayerPrefs.GetInt("UserId")}", null);
    }

    public void HandleUserInfo(ApiResult data) {
        switch (data.ReturnCode) {
            case 0:
                // Every field of the bean is copied into the UserData singleton before any UI
                // update, so the code below reads UserData rather than the bean.
                UserInfoBean userInfoBean = JsonMapper.ToObject<UserInfoBean>(data.ReturnData);
                UserData.instance.UserId = userInfoBean.UserId;
                UserData.instance.NickName = userInfoBean.NickName;
                UserData.instance.Telephone = userInfoBean.Telephone;
                UserData.instance.HeadIcon = userInfoBean.HeadIcon;
                UserData.instance.Gender = userInfoBean.Gender;
                UserData.instance.Yuanbao = userInfoBean.Yuanbao;
                UserData.instance.Commission = userInfoBean.Commission;
                UserData.instance.MemberNumber1 = userInfoBean.MemberNumber1;
                UserData.instance.MemberNumber2 = userInfoBean.MemberNumber2;
                UserData.instance.IsVip = userInfoBean.IsVip;
                UserData.instance.IsSign = userInfoBean.IsSign;
                UserData.instance.IsMaster = userInfoBean.IsMaster;
                UserData.instance.Grade = userInfoBean.Grade;
                UserData.instance.MasterId = userInfoBean.MasterId;
                UserData.instance.IsBindQQ = userInfoBean.IsBindQQ;
                UserData.instance.IsBindWx = userInfoBean.IsBindWx;
                UserData.instance.IsOrderTakingHd = userInfoBean.IsOrderTakingHd;
                UserData.instance.IsOrderTakingJs = userInfoBean.IsOrderTakingJs;
                // The same head image is drawn into both the calendar panel header and the profile
                // panel.
                CommonUtil.ShowHead(UserData.instance.HeadIcon, UserData.instance.UserId.ToString(), WanNianLi_HeadIcon.GetComponent<RoundedRawImage>());
                CommonUtil.ShowHead(UserData.instance.HeadIcon, UserData.instance.UserId.ToString(), WoDe_head.GetComponent<RoundedRawImage>());
                WoDe_name.text = UserData.instance.NickName;
                // This visibility is provisional: every branch of the VIP and grade block below
                // activates img_vip again.
                img_vip.gameObject.SetActive(UserData.instance.IsVip);
                btn_yuanbao.transform.Find("Text").GetComponent<Text>().text = UserData.instance.Yuanbao.ToString();
                btn_yongjin.transform.Find("Text").GetComponent<Text>().text = UserData.instance.Commission.ToString();
                string shenqing = string.Empty;
                // IsMaster selects the label on btn_DaShiRuZhu: 0 gives the apply text, 1 the
                // under-review text, and any other value the order-taking text plus an unread
                // badge.
                if (UserData.instance.IsMaster == 0) {
                    shenqing = "老师入驻";
                } else if (UserData.instance.IsMaster == 1) {
                    shenqing = "老师审核";
                } else {
                    shenqing = "老师接单";
                    // Sums UnreadNumber over chat room keys in the Master plate that this user did
                    // not create. For example, keys with 2 and 3 unread give a badge of 5, while a
                    // sum of 0 hides the badge. The badge is child 3 of the button, with its Text
                    // as that child's first child, so the prefab hierarchy must keep that order.
                    int UnreadCount = NetMessage.chatRoomMessageKeys.FindAll(n => n.Plate == "Master" && n.CreateUserId != UserData.instance.UserId).Sum(n => n.UnreadNumber);
                    if (UnreadCount > 0) {
                        btn_DaShiRuZhu.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = UnreadCount.ToString();
                        btn_DaShiRuZhu.transform.GetChild(3).gameObject.SetActive(true);
                    } else {
                        btn_DaShiRuZhu.transform.GetChild(3).gameObject.SetActive(false);
                    }
                }

                // Users with a positive MasterId are reconnected here if the connection is down.
                // This matches the rule at the end of NavigationBarClick that keeps their
                // connection alive.
                if (UserData.instance.MasterId > 0 && !ConnecteManager.instance.connected) {
                    NetMessageProcessing.instance.OnlineSocket();
                }
                btn_DaShiRuZhu.transform.Find("Text").GetComponent<Text>().text = shenqing;

                // IsSign true tints the button light grey, false leaves it plain white.
                btn_sign.GetComponent<RawImage>().color = UserData.instance.IsSign ? CommonUtil.HexToColor("f1f1f1") : CommonUtil.HexToColor("ffffff");
                // A VIP with Grade 0 shows only the vip sprite. A VIP with any other Grade shows
                // the grade sprite in img_rank and vip in img_vip. A non-VIP shows the grade
                // sprite in img_vip. Grade sprites are looked up in PicRank by the number's text,
                // so Grade 3 needs a sprite named 3.
                if (UserData.instance.IsVip) {
                    if (UserData.instance.Grade == 0) {//vip
                        img_vip.sprite = BResources.LoadSprite("PicRank", "vip");
                        img_vip.SetNativeSize();
                        img_vip.gameObject.SetActive(true);
                    } else {
                        img_rank.sprite = BResources.LoadSprite("PicRank", UserData.instance.Grade.ToString());
                        img_rank.SetNativeSize();
                        img_rank.gameObject.SetActive(true);
                        img_vip.sprite = BResources.LoadSprite("PicRank", "vip");
                        img_vip.SetNativeSize();
                        img_vip.gameObject.SetActive(true);
                    }
                } else {
                    img_vip.sprite = BResources.LoadSprite("PicRank", UserData.instance.Grade.ToString());
                    img_vip.SetNativeSize();
                    img_vip.gameObject.SetActive(true);
                }
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }
    void GetCheckVersion(int flag) {
        // checkVersionFlag is stored before posting so HandleCheckVersion can decide whether to
        // toast when no update exists. The post sends the user id, platform, app version and the
        // project's version code.
        checkVersionFlag = flag;
        MonoSingleton<HttpHelper>.instance.RequestPost("CheckVersion", $"UId={PlayerPrefs.GetInt("UserId")}&Device={Application.platform}&Version={Application.version}&Code={MonoSingleton<ProjectSetting>.instance.VersionCode}", null);
    }
    /// <summary>
    /// 检查版本
    /// </summary>
    public void HandleCheckVersion(ApiResult data) {
        // ReturnCode 0 builds an update popup, and 1 toasts only when the check started with flag
        // 2. Any other code is ignored without a message.
        switch (data.ReturnCode) {
            case 0:
                CheckUpdataBean checkUpdataBean = JsonMapper.ToObject<CheckUpdataBean>(data.ReturnData);
                GameObject popupWindow = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "BigUpdateTip"));
                // worldPositionStays false keeps the prefab's own layout relative to the window.
                popupWindow.transform.SetParent(Transform, false);
                // Each Explain entry clones the hidden template Text under Popup/content and fills
                // it as Sort, a list comma, then Content. The clone is activated and appended, so
                // lines appear in array order; an empty array adds no lines.
                for (int i = 0; i < checkUpdataBean.Explain.Length; i++) {
                    Transform nTransform = GameObject.Instantiate(popupWindow.transform.Find("Popup/content/Text"));
                    nTransform.GetComponent<Text>().text = checkUpdataBean.Explain[i].Sort + "、" + checkUpdataBean.Explain[i].Content;
                    nTransform.gameObject.SetActive(true);
                    nTransform.SetParent(popupWindow.transform.Find("Popup/content"), false);
                }

                // A compulsory update activates only onlysure, whose handler opens the Download
                // URL and does not destroy the popup. Otherwise, cancel destroys the popup and
                // sure opens the URL while leaving it in place.
                if (checkUpdataBean.IsCompel) {
                    UIMessageButton sureButton = popupWindow.transform.Find("Popup/option/onlysure").GetComponent<UIMessageButton>();
                    sureButton.gameObject.SetActive(true);
                    sureButton.AddClickEvent(() => {
                        Application.OpenURL(checkUpdataBean.Download);
                    });
                } else {
                    popupWindow.transform.Find("Popup/option/cancel").GetComponent<UIMessageButton>().AddClickEvent(() => {
                        GameObject.Destroy(popupWindow);
                    });
                    popupWindow.transform.Find("Popup/option/sure").GetComponent<UIMessageButton>().AddClickEvent(() => {
                        Application.OpenURL(checkUpdataBean.Download);
                    });
                }
                break;
            case 1:
                if (checkVersionFlag == 2) {
                    CommonUtil.Toast("当前为最新版本");
                }
                break;
        }
    }
    /// <summary>
    /// 板块管理
    /// </summary>
    private void ClickBanKuaiGuanLi(object _Message) {
        // UnLoadWindows(1) runs before NextPage opens the ShouYeGuanLi page.
        UIManager.instance.UnLoadWindows(1);
        CommonUtil.NextPage("ShouYeGuanLi");
    }
    /// <summary>
    /// 设置星座
    /// </summary>
    private void ClickSetXingZuo(object _Message) {
        // Builds a picker from xingZuoBean.result, which must already be loaded. Each entry clones
        // the hidden XZItem template into the XingZuo container and fills the icon, a PicXingZuo
        // sprite named by astroid, plus the name and date.
        GameObject xingZuoDialog = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "XingZuoDialog"));
        xingZuoDialog.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        Transform XZItem = xingZuoDialog.transform.Find("XZItem");
        Transform xzContent = xingZuoDialog.transform.Find("XingZuo");
        for (int i = 0; i < xingZuoBean.result.Length; i++) {
            Transform xzItem = GameObject.Instantiate(XZItem);
            xzItem.gameObject.SetActive(true);
            xzItem.SetParent(xzContent, false);
            xzItem.Find("icon").GetComponent<Image>().sprite = BResources.LoadSprite("PicXingZuo", xingZuoBean.result[i].astroid.ToString());
            xzItem.Find("name").GetComponent<Text>().text = xingZuoBean.result[i].astroname;
            xzItem.Find("date").GetComponent<Text>().text = xingZuoBean.result[i].date;
        }
        Transform sureTransform = xingZuoDialog.transform.Find("Operation/Sure");
        sureTransform.GetComponent<Text>().color = skinColor;
        sureTransform.GetComponent<UIMessageButton>().AddClickEvent(() => {
            // Child index i is also the index into xingZuoBean.result, so the container must hold
            // only the clones added above, in the same order. Every child whose Toggle is on is
            // applied: the choice is saved as XingZuoChoose, fortune data is requested and the
            // home panel icon and name are updated. With none on, nothing is saved, and the dialog
            // is destroyed either way.
            for (int i = 0; i < xzContent.childCount; i++) {
                if (xzContent.GetChild(i).GetComponent<Toggle>().isOn) {
                    PlayerPrefs.SetInt("XingZuoChoose", xingZuoBean.result[i].astroid);
                    GetShiErXingZuoData(xingZuoBean.result[i].astroid);
                    ShouYe_XingZuo.transform.Find("XingZuoIcon").GetComponent<Image>().sprite = BResources.LoadSprite("PicXingZuo", xingZuoBean.result[i].astroid.ToString());
                    ShouYe_XingZuo.transform.Find("XingZuoName").GetComponent<Text>().text = xingZuoBean.result[i].astroname;
                }
            }
            GameObject.Destroy(xingZuoDialog);
        });
        xingZuoDialog.transform.Find("Operation/Cancel").GetComponent<UIMessageButton>().AddClickEvent(() => {
            GameObject.Destroy(xingZuoDialog);
        });
        // The dialog is parented only after its items and handlers are set up, with
        // worldPositionStays false to keep the prefab layout.
        xingZuoDialog.transform.SetParent(Transform, false);
    }
    /// <summary>
    /// 星座详情
    /// </summary>
    private void ClickXingZuoDetail(object _Message) {
        UserData.instance.WebViewTitle = "星座运势";
        // XingZuoChoose defaults to 2 when never saved, and values 1 to 12 each select one page.
        // Any other value leaves WebViewUrl holding whatever it had before WebviewPage opens.
        switch (PlayerPrefs.GetInt("XingZuoChoose", 2)) {
            case 1:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Aries.html";
                break;
            case 2:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Taurus.html";
                break;
            case 3:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Gemini.html";
                break;
            case 4:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Cancer.html";
                break;
            case 5:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Leo.html";
                break;
            case 6:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Virgo.html";
                break;
            case 7:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Libra.html";
                break;
            case 8:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Scorpio.html";
                break;
            case 9:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Sagittarius.html";
                break;
            case 10:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Capricorn.html";
                break;
            case 11:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Aquarius.html";
                break;
            case 12:
                UserData.instance.WebViewUrl = "http://files.almanac.example/files/BaiBaoXiang/ShengXiaoXingZuo/Pisces.html";
                break;
        }
        CommonUtil.NextPage("WebviewPage");
    }

    void GetShiErXingZuoData(int xingzuo) {
        // Astroid is the same id that ClickSetXingZuo saves as XingZuoChoose and uses for sprite
        // names.
        MonoSingleton<HttpHelper>.instance.RequestPost("jc/GetShiErXingZuoData", $"Astroid={xingzuo}", null);
    }

    public void HandleShiErXingZuoData(ApiResult data) {
        switch (data.ReturnCode) {
            case 0:
                // The five ratings arrive as numeric strings. double.Parse throws on a string that
                // is not a number, and nothing here catches it.
                XingZuoYunShi xingZuoYunShi = JsonMapper.ToObject<XingZuoYunShi>(data.ReturnData);

                //星座
                Transform caiFu = ShouYe_XingZuo.transform.Find("CaiFu");
                // Each row lights its first N star children, where N is the rating rounded half
                // away from zero. In a row of 5 children, "3.5" rounds to 4, so children 0 to 3
                // get xingxing_liang and child 4 gets xingxing_hui, while "2.4" lights 2. A rating
                // above the child count lights every star, and 0 or below lights none.
                for (int j = 0; j < caiFu.childCount; j++) {
                    if (j < Math.Round(double.Parse(xingZuoYunShi.CFYS), MidpointRounding.AwayFromZero)) {
                        caiFu.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_liang");
                    } else {
                        caiFu.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_hui");
                    }
                }

                // Same lighting rule for the ShiYe row, driven by SYYS.
                Transform shiYe = ShouYe_XingZuo.transform.Find("ShiYe");
                for (int j = 0; j < shiYe.childCount; j++) {
                    if (j < Math.Round(double.Parse(xingZuoYunShi.SYYS), MidpointRounding.AwayFromZero)) {
                        shiYe.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_liang");
                    } else {
                        shiYe.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_hui");
                    }
                }

                // Same rule for the AiQing row, driven by AQYS.
                Transform aiQing = ShouYe_XingZuo.transform.Find("AiQing");
                for (int j = 0; j < aiQing.childCount; j++) {
                    if (j < Math.Round(double.Parse(xingZuoYunShi.AQYS), MidpointRounding.AwayFromZero)) {
                        aiQing.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_liang");
                    } else {
                        aiQing.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_hui");
                    }
                }

                // Same rule for the JianKang row, driven by JKYS.
                Transform jianKang = ShouYe_XingZuo.transform.Find("JianKang");
                for (int j = 0; j < jianKang.childCount; j++) {
                    if (j < Math.Round(double.Parse(xingZuoYunShi.JKYS), MidpointRounding.AwayFromZero)) {
                        jianKang.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_liang");
                    } else {
                        jianKang.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_hui");
                    }
                }

                // Same rule for the ZongHe row, driven by ZHYS; the rows are independent, so one
                // row's rating never affects another.
                Transform zongHe = ShouYe_XingZuo.transform.Find("ZongHe");
                for (int j = 0; j < zongHe.childCount; j++) {
                    if (j < Math.Round(double.Parse(xingZuoYunShi.ZHYS), MidpointRounding.AwayFromZero)) {
                        zongHe.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_liang");
                    } else {
                        zongHe.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xingxing_hui");
                    }
                }
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }
    /// <summary>
    /// 显示设置界面
    /// </summary>
    private void WanNianLiSetClick(object _Message) {
        // Opens the settings dialog; clicking the dialog itself closes it again.
        WanNianLi_SetDialog.gameObject.SetActive(true);
        // Handlers are cleared before being added because this method runs on every settings click
        // and would otherwise stack duplicate handlers.
        WanNianLi_SetDialog.RemoveClickEvents();
        WanNianLi_SetDialog.AddClickEvent(() => {
            WanNianLi_SetDialog.gameObject.SetActive(false);
        });
        // 公历
        Wnl_Set_gongli.RemoveClickEvents();
        Wnl_Set_gongli.AddClickEvent(() => {
            // The title text doubles as the current-mode marker, so choosing the mode already
            // shown only closes the dialog.
            if (WanNianLi_Title.text != "公历日历") {
                // The current calendar view is the first child of ScrollViewContent. Unity's
                // Destroy takes effect at frame end, so the new view is placed at sibling index 0
                // explicitly and the detail rows are re-indexed below.
                GameObject.Destroy(ScrollViewContent.transform.GetChild(0).gameObject);
                btn_ChooseHoliday.gameObject.SetActive(true);
                WanNianLi_Title.text = "公历日历";
                text_ChooseYear.text = System.DateTime.Now.Year.ToString();
                text_ChooseMonth.text = System.DateTime.Now.Month.ToString();

                mScrollViewRiLi = GameObject.Instantiate<LoopListView2>(ScrollViewRiLi);
                mScrollViewRiLi.gameObject.SetActive(true);
                mScrollViewRiLi.transform.SetParent(ScrollViewContent.transform, false);
                mScrollViewRiLi.transform.SetSiblingIndex(0);
                LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
                // A very large snap velocity threshold is passed in the init parameters, along
                // with handlers for the nearest-item snap change and drag end.
                initParam.mSnapVecThreshold = 99999;
                mScrollViewRiLi.mOnSnapNearestChanged = OnSnapTargetGongLiChanged;
                mScrollViewRiLi.mOnEndDragAction = OnEndDrag;
                // mPageCount items are produced on demand by OnGongLiGetItemByIndex, and IsInit is
                // true only while InitListView runs.
                mPageCount = 176532;
                IsInit = true;
                mScrollViewRiLi.InitListView(mPageCount, OnGongLiGetItemByIndex, initParam, 0);
                toItemType = false;
                IsInit = false;
                // Scrolls to the current month. The index rises by 12 per year and 1 per month, so
                // adjacent months are adjacent items and January falls 12 items after the previous
                // January.
                mScrollViewRiLi.MovePanelToItemIndex((4712 + System.DateTime.Now.Year) * 12 + System.DateTime.Now.Month - 1, 0, 1);//更新day项
                // Wnl_ChaoDai, GongLiDetail, NongLiDetail and JieQiLiDetail take indices 1 to 4
                // after the new view.
                Wnl_ChaoDai.transform.SetSiblingIndex(1);
                GongLiDetail.transform.SetSiblingIndex(2);
                NongLiDetail.transform.SetSiblingIndex(3);
                JieQiLiDetail.transform.SetSiblingIndex(4);
            }
            WanNianLi_SetDialog.gameObject.SetActive(false);

        });
        // 农历
        Wnl_Set_nongli.RemoveClickEvents();
        Wnl_Set_nongli.AddClickEvent(() => {
            if (WanNianLi_Title.text != "农历日历") {
                // Lunar data is cached per current year as a .wnl file in a NongLiData folder
                // under persistentDataPath, which is created on first use.
                if (!Directory.Exists(Application.persistentDataPath + "/NongLiData")) {
                    Directory.CreateDirectory(Application.persistentDataPath + "/NongLiData");
                }
                string Path = Application.persistentDataPath + "/NongLiData/" + System.DateTime.Now.Year + ".wnl";
                // A cached file is read and used at once. Otherwise the text is downloaded, saved
                // to the same path and then used, so later opens in the same year skip the
                // network. The dialog closes right away in both cases, before any download
                // callback runs.
                if (File.Exists(Path)) {
                    string nongliStr = CommonUtil.ReadFiles(Path);
                    InitNongLiScrollView(nongliStr);
                } else {
                    MonoSingleton<HttpHelper>.instance.GetTxtText("https://calendar-data.example/NongLiData/" + System.DateTime.Now.Year + ".wnl", (riliStr) => {
                        CommonUtil.SaveFiles(riliStr, Path);
                        InitNongLiScrollView(riliStr);
                    });
                }
            }
            WanNianLi_SetDialog.gameObject.SetActive(false);
        });
        // 节气
        Wnl_Set_jieqili.RemoveClickEvents();
        Wnl_Set_jieqili.AddClickEvent(() => {
            // The JieQiLi calendar follows the same cache-or-download rule, using its own
            // JieQiLiData folder and InitJieQiLiScrollView.
            if (WanNianLi_Title.text != "节气日历") {
                if (!Directory.Exists(Application.persistentDataPath + "/JieQiLiData")) {
                    Directory.CreateDirectory(Application.persistentDataPath + "/JieQiLiData");
                }
                string Path = Application.persistentDataPath + "/JieQiLiData/" + System.DateTime.Now.Year + ".wnl";
                if (File.Exists(Path)) {
                    string jieqilistr = CommonUtil.ReadFiles(Path);
                    InitJieQiLiScrollView(jieqilistr);
                } else {
                    MonoSingleton<HttpHelper>.instance.GetTxtText("https://calendar-data.example/JieQiLiData/" + System.DateTime.Now.Year + ".wnl", (riliStr) => {
                        CommonUtil.SaveFiles(riliStr, Path);
                        InitJieQiLiScrollView(riliStr);
                    });
                }
            }
            WanNianLi_SetDialog.gameObject.SetActive(false);
        });
        Wnl_Set_fankui.RemoveClickEvents();
        // Opens FeedBackPage without hiding the settings dialog, unlike the three calendar
        // options.
        Wnl_Set_fankui.AddClickEvent(() => {
            CommonUtil.NextPage("FeedBackPage");
        });
    }
}
