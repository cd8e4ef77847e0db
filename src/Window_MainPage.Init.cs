/*
 * Builds the main page once when the window initializes, working through its tabs in order: shared
 * page and session state, first-run and agreement prompts, home sections, calendar list, consult
 * tab, naming tab and user center. Most buttons either set a field on UserData.instance and then
 * call CommonUtil.NextPage, or call ScreenViewManager's BeginNavToLoadApi with a request lambda
 * and a result lambda. Those result lambdas store their ApiResult in NetMessage under the same
 * path string that was posted, after the clear at the start of Init. Visibility of home sections
 * and several saved choices come from PlayerPrefs, so the page rebuilds from stored values on
 * every Init.
 */
using System;
using System.Collections.Generic;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using BDFramework.Net;
using DG.Tweening;
using SuperScrollView;
using BDFramework.ScreenView;
using LitJson;

/// <summary>
/// 主界面
/// </summary>
public partial class Window_MainPage : AWindow
{
    public override void Init()
    {
        // Assigned before base.Init() so the reference is already set while base initialization
        // runs.
        _thisPage = this;
        base.Init();

        // Empties the response store that the BeginNavToLoadApi result handlers below fill, keyed
        // by API path.
        NetMessage.ClearDataManager();
        MonoSingleton<ProjectSetting>.instance.PageList.Clear();
        // After Clear, "MainPage" is the list's only entry.
        MonoSingleton<ProjectSetting>.instance.PageList.Insert(0, "MainPage");
        // Back handling is routed through CommonUtil.BackPage, which steps back the screen stack
        // (MainLayer), not the PageList above; nothing reads PageList or BackPageAction here.
        MonoSingleton<ProjectSetting>.instance.BackPageAction = () =>
        {
            return CommonUtil.BackPage();
        };
        // Read here because SetSkinColor, called further down, applies it. With no saved value the
        // default hex string is used.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        // Cleared on the first pass, so the status-bar setup and the version check run once per
        // UserData instance, not on each rebuild.
        if (UserData.instance.IsFirstMainPage)
        {
            UserData.instance.IsFirstMainPage = false;
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                AndroidStatusBar.dimmed = false; //是否压暗

                //显示状态栏
                AndroidStatusBar.statusBarState = AndroidStatusBar.States.Visible;
            }
            //调取后台版本号
            GetCheckVersion(1);
        }

        //用户协议
        if (PlayerPrefs.GetInt("ISAgreeService", 0) == 0)
        {
            // Shown whenever ISAgreeService is 0 or has never been set. The prompt is parented to
            // this window, so it sits over the page until destroyed.
            GameObject yongHuXieYi = GameObject.Instantiate<GameObject>(BDFramework.ResourceMgr.BResources.Load<GameObject>("PrefabCommon", "YongHuXieYi"));
            yongHuXieYi.transform.SetParent(Transform, false);
            yongHuXieYi.transform.Find("BG/XieYi").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                UserData.instance.WebViewTitle = "用户协议";
                UserData.instance.WebViewUrl = "https://files.calendar-host.example/wnlshuoming/yonghu.html";
                CommonUtil.NextPage("WebviewPage");
            });
            yongHuXieYi.transform.Find("BG/YinSi").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                UserData.instance.WebViewTitle = "隐私政策";
                UserData.instance.WebViewUrl = "https://files.calendar-host.example/wnlshuoming/yinshi.html";
                CommonUtil.NextPage("WebviewPage");
            });
            // Jump only destroys the prompt without saving a flag, so it shows again on the next
            // Init. Only Agree stores 1 and stops it.
            yongHuXieYi.transform.Find("BG/Jump").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                UnityEngine.GameObject.Destroy(yongHuXieYi);
            });
            yongHuXieYi.transform.Find("BG/Agree").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                PlayerPrefs.SetInt("ISAgreeService", 1);
                UnityEngine.GameObject.Destroy(yongHuXieYi);
            });
        }
        // Only a non-zero IsLogin triggers GetUserInfo; the logged-out branch does nothing.
        if (PlayerPrefs.GetInt("IsLogin", 0) == 0)
        {
        }
        else
        {
            GetUserInfo();
        }
        // Runs after skinColor is read. Navigation then opens the tab saved in NavigationFlag
        // before the bar buttons get their handlers.
        SetSkinColor();
        NavigationBarClick(UserData.instance.NavigationFlag);

        // The string passed with each handler is what NavigationBarClick receives, so it must
        // match the flag names it tests.
        btn_shouye.AddClickEvent(NavigationBarClick, "btn_shouye");
        btn_wannianli.AddClickEvent(NavigationBarClick, "btn_wannianli");
        btn_zixun.AddClickEvent(NavigationBarClick, "btn_zixun");
        btn_qiming.AddClickEvent(NavigationBarClick, "btn_qiming");
        btn_wode.AddClickEvent(NavigationBarClick, "btn_wode");
        //----------
        if (PlayerPrefs.GetInt("XingZuo", 1) == 0) { ShouYe_XingZuo.gameObject.SetActive(false); }
        else { ShouYe_XingZuo.gameObject.SetActive(true); }
        // Each section defaults to visible (1). Only a stored 0 hides it, and any other value
        // shows it.
        if (PlayerPrefs.GetInt("ShengXiao", 1) == 0) { ShouYe_shengxiao.gameObject.SetActive(false); }
        else { ShouYe_shengxiao.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("QiFuTai", 1) == 0) { ShouYe_QiFuTai.gameObject.SetActive(false); }
        else { ShouYe_QiFuTai.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("LingQian", 1) == 0) { ShouYe_LingQian.gameObject.SetActive(false); }
        else { ShouYe_LingQian.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("HuangLi", 1) == 0) { ShouYe_HuangLi.gameObject.SetActive(false); }
        else { ShouYe_HuangLi.gameObject.SetActive(true); }

        if (PlayerPrefs.GetInt("BaZiPaiPan", 1) == 0) { ShouYe_BaZiPaiPan.gameObject.SetActive(false); }
        else { ShouYe_BaZiPaiPan.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("LiuYaoPaiPan", 1) == 0) { ShouYe_LiuYaoPaiPan.gameObject.SetActive(false); }
        else { ShouYe_LiuYaoPaiPan.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("MeiHuaYiShu", 1) == 0) { ShouYe_MeiHuaYiShu.gameObject.SetActive(false); }
        else { ShouYe_MeiHuaYiShu.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("LiuRenPaiPan", 1) == 0) { ShouYe_LiuRenPaiPan.gameObject.SetActive(false); }
        else { ShouYe_LiuRenPaiPan.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("QiMenDunJia", 1) == 0) { ShouYe_QiMenDunJia.gameObject.SetActive(false); }
        else { ShouYe_QiMenDunJia.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("ZiWeiDouShu", 1) == 0) { ShouYe_ZiWeiDouShu.gameObject.SetActive(false); }
        else { ShouYe_ZiWeiDouShu.gameObject.SetActive(true); }

        if (PlayerPrefs.GetInt("CaiXiLuoPan", 1) == 0) { ShouYe_caixiluopan.gameObject.SetActive(false); }
        else { ShouYe_caixiluopan.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("ChengGuCeSuan", 1) == 0) { ShouYe_chenggucesuan.gameObject.SetActive(false); }
        else { ShouYe_chenggucesuan.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("ShengNanNv", 1) == 0) { ShouYe_shengnannv.gameObject.SetActive(false); }
        else { ShouYe_shengnannv.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("BaZiHeHun", 1) == 0) { ShouYe_bazihehun.gameObject.SetActive(false); }
        else { ShouYe_bazihehun.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("HaoMaCeSuan", 1) == 0) { ShouYe_haomacesuan.gameObject.SetActive(false); }
        else { ShouYe_haomacesuan.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("XiangShuFenXi", 1) == 0) { ShouYe_xiangshufenxi.gameObject.SetActive(false); }
        else { ShouYe_xiangshufenxi.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("RiGui", 1) == 0) { ShouYe_rigui.gameObject.SetActive(false); }
        else { ShouYe_rigui.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("XingXiu", 1) == 0) { ShouYe_28xingxiu.gameObject.SetActive(false); }
        else { ShouYe_28xingxiu.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("BaZhaiFengShui", 1) == 0) { ShouYe_bazhaifengshui.gameObject.SetActive(false); }
        else { ShouYe_bazhaifengshui.gameObject.SetActive(true); }
        if (PlayerPrefs.GetInt("XuanKongFengShui", 1) == 0) { ShouYe_xuankongfengshui.gameObject.SetActive(false); }
        else { ShouYe_xuankongfengshui.gameObject.SetActive(true); }
        {
            // Checks activeSelf on each direct child of Content. If none is active, or Content has
            // no children, the whole section is hidden. This block never re-shows it.
            var container = ShouYe_MinSuCeSuan.transform.Find("Content");
            var isHasActive = false;
            for (int i = 0; i < container.childCount; i++)
            {
                if (container.GetChild(i).gameObject.activeSelf)
                {
                    isHasActive = true;
                }
            }
            if (!isHasActive)
            {
                ShouYe_MinSuCeSuan.gameObject.SetActive(false);
            }
        }

        // Built once from DateTime.Now. The texts below stay fixed until the next Init, even if
        // the day changes while the page is open.
        ChineseDateTime kanR = new ChineseDateTime(DateTime.Now);

        ShouYe_HuangLi.transform.Find("Nian").GetComponent<Text>().text = string.Format("{0}年", kanR.Year);
        ShouYe_HuangLi.transform.Find("NianHaoYueRi").GetComponent<Text>().text = string.Format("{0}年{1}", kanR.GetEraYear(), kanR.ToChineseString("Md"));
        ShouYe_HuangLi.transform.Find("Week").GetComponent<Text>().text = kanR.ChineseWeek;
        ShouYe_HuangLi.transform.Find("Day").GetComponent<Text>().text = kanR.GetDateTime().Day.ToString();
        // The first argument is element [1] of GetEraMonth() turned into a string. The returned
        // record's ys and js fill the two content texts.
        var today = DbData.GetDayYiJi(kanR.GetEraMonth()[1].ToString(), kanR.GetEraDay());
        ShouYe_HuangLi.transform.Find("Yi/content").GetComponent<Text>().text = today.ys;
        ShouYe_HuangLi.transform.Find("Ji/content").GetComponent<Text>().text = today.js;


        ShouYe_GuanLi.AddClickEvent(() =>
        {
            // The argument 1 is passed through to UnLoadWindows as is, before going to the
            // management page.
            UIManager.instance.UnLoadWindows(1);
            CommonUtil.NextPage("ShouYeGuanLi");
        });

        ShouYe_24Jieqi.AddClickEvent(() =>
        {
            ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ErSiJieQi", () =>
            {
                // Only this handler reads UserId and sends it with the current year.
                MonoSingleton<HttpHelper>.instance.RequestPost("jc/GetErShiSiJieQi"
                , string.Format("Uid={0}&Year={1}", UserData.instance.UserId, DateTime.Now.Year));
            }
            ,(result)=> 
            {
                ApiResult api = (ApiResult)result;
                // Stores api.ReturnData, whereas the other handlers in this file store the whole
                // ApiResult. Readers of this key must expect the inner data.
                NetMessage.AddDataManager("jc/GetErShiSiJieQi", api.ReturnData);
                return 0;
            });
        });
        ShouYe_60jiazi.AddClickEvent(() =>
        {
            UserData.instance.WebViewTitle = "六十甲子";
            UserData.instance.WebViewUrl = "http://files.calendar-host.example/files/BaiBaoXiang/app_60jiazi/mulu.html";
            CommonUtil.NextPage("WebviewPage");
        });
        ShouYe_baisuitu.AddClickEvent(() =>
        {
            UserData.instance.WebViewTitle = "百岁图";
            UserData.instance.WebViewUrl = "http://files.calendar-host.example/files/BaiBaoXiang/app_60jiazi/baisuitu.html";
            CommonUtil.NextPage("WebviewPage");
        });
        ShouYe_jiemeng.AddClickEvent(() =>
        {
            ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ZhouGongJieMeng", () =>
            {
                MonoSingleton<HttpHelper>.instance.RequestPost("jc/GetHotJieMeng");
            }, (api) =>
            {
                // The key matches the posted path "jc/GetHotJieMeng", which is how the target page
                // can find this response.
                NetMessage.AddDataManager("jc/GetHotJieMeng", (ApiResult)api);
                return 0;
            });
        });
        ShouYe_jirichaxun.AddClickEvent(() =>
        {
            CommonUtil.NextPage("ZeRiChaXun");
        });

        ShouYe_HuangLi.AddClickEvent(() =>
        {
            ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("LaoHuangLiPage", () =>
            {
                // Set inside the request lambda, so the date is captured when the request is sent,
                // and the same date goes into the query string.
                UserData.instance.HuangLiDataTime = DateTime.Now;
                MonoSingleton<HttpHelper>.instance.RequestPost("rl/GetHuangLiInfo"
                , "year=" + DateTime.Now.Year + "&month=" + DateTime.Now.Month + "&day=" + DateTime.Now.Day
                );
            }, (api) =>
            {
                NetMessage.AddDataManager("rl/GetHuangLiInfo", (ApiResult)api);
                return 0;
            });
        });
        //祈福台
        string blessTowerStr = PlayerPrefs.GetString("qftGetPleaseGods");
        if (!string.IsNullOrEmpty(blessTowerStr))
        {
            // The saved value is a JSON list. The record with the largest Id is shown, and
            // FirstOrDefault gives null only for an empty list.
            List<PleaseGodsRecord> pleaseGodsRecords = JsonMapper.ToObject<List<PleaseGodsRecord>>(blessTowerStr);
            var oneRecord = pleaseGodsRecords.OrderByDescending(n => n.Id).FirstOrDefault();
            if (oneRecord != null)
            {
                // The dictionary indexer needs GodCode to be a key; the same code also names the
                // texture loaded below.
                ShenMing shenMingModel = BlessTowerHelper.DaoJiaoShenMingDic[oneRecord.GodCode];
                // Children 2 to 5 are addressed by position, so reordering ShouYe_QiFuTai's
                // hierarchy changes which element each value lands in.
                ShouYe_QiFuTai.transform.GetChild(2).GetComponent<RawImage>().texture = BDFramework.ResourceMgr.BResources.Load<Texture2D>("PicShenXiang2", oneRecord.GodCode.ToString());
                ShouYe_QiFuTai.transform.GetChild(3).GetComponent<Text>().text = shenMingModel.name;
                ShouYe_QiFuTai.transform.GetChild(4).GetComponent<Text>().text = string.Format("保佑方向：{0}", shenMingModel.type);
                ShouYe_QiFuTai.transform.GetChild(5).GetComponent<Text>().text = string.Format("累计祈福{0}天,连续祈福{1}天", oneRecord.AllDay, oneRecord.SustainDay);
            }
        }
        ShouYe_QiFuTai.transform.Find("ToQiFu").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // The button is bound whether or not a saved record was found above.
            BlessTowerHelper.FirstToPage();
        });
        //求签
        ShouYe_LingQian.transform.Find("QiuQian").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            CommonUtil.NextPage("QiuQianPage");
        });
        //星座
        ShouYe_XingZuo.GetComponent<UIMessageButton>().AddClickEvent(ClickXingZuoDetail);
        ShouYe_XingZuo.transform.Find("SetXingZuo").GetComponent<UIMessageButton>().AddClickEvent(ClickSetXingZuo);
        //猜袭洛盘
        ShouYe_caixiluopan.AddClickEvent(() =>
        {
            CommonUtil.NextPage("CaiXiLuoPan");
        });
        //成孤分析
        ShouYe_chenggucesuan.AddClickEvent(() =>
        {
            CommonUtil.NextPage("ChengGuFenXi");
        });
        //生男女
        ShouYe_shengnannv.AddClickEvent(() =>
        {
            CommonUtil.NextPage("ShengNanNv");
        });
        //八字合婚
        ShouYe_bazihehun.AddClickEvent(() =>
        {
            CommonUtil.NextPage("BaZiHeHun");
        });
        //号码测算
        ShouYe_haomacesuan.AddClickEvent(() =>
        {
            CommonUtil.NextPage("HaoMaCeSuan");
        });
        //相术分析
        ShouYe_xiangshufenxi.AddClickEvent(() =>
        {
            UserData.instance.WebViewTitle = "相术分析";
            UserData.instance.WebViewUrl = "http://files.calendar-host.example/Template/AppWeb/xiangshu/xiangshu.html";
            CommonUtil.NextPage("WebviewPage");
        });
        //廿八星宿
        ShouYe_28xingxiu.AddClickEvent(() =>
        {
            UserData.instance.WebViewTitle = "廿八星宿";
            UserData.instance.WebViewUrl = "http://files.calendar-host.example/files/BaiBaoXiang/app_bzwnl_28xiu/index.html";
            CommonUtil.NextPage("WebviewPage");
        });
        //日柜
        ShouYe_rigui.AddClickEvent(() =>
        {
            CommonUtil.NextPage("RiGuiPage");
        });
        //八宅风水
        ShouYe_bazhaifengshui.AddClickEvent(() =>
        {
            // FengShuiDingXiang is shared by two entries, and DingXiangType tells it which one
            // opened it (1 here, 2 below). It must be set before NextPage.
            UserData.instance.DingXiangType = 1;
            CommonUtil.NextPage("FengShuiDingXiang");
        });
        //玄空风水
        ShouYe_xuankongfengshui.AddClickEvent(() =>
        {
            UserData.instance.DingXiangType = 2;
            CommonUtil.NextPage("FengShuiDingXiang");
        });
        //生肖
        ShouYe_shengxiao.AddClickEvent(() =>
        {
            UserData.instance.WebViewTitle = "十二生肖";
            UserData.instance.WebViewUrl = "http://files.calendar-host.example/files/BaiBaoXiang/ShengXiaoXingZuo/Rat.html";
            CommonUtil.NextPage("WebviewPage");
        });
        //八字排盘
        ShouYe_BaZiPaiPan.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            CommonUtil.NextPage("BaZiPaiPan");
        });
        //六爻排盘
        ShouYe_LiuYaoPaiPan.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // QiuShiWenGua serves four entries. WsqgType 0 to 3 is set just before navigating, so
            // the page reads the value of the last click.
            UserData.instance.WsqgType = 0;
            CommonUtil.NextPage("QiuShiWenGua");
        });
        //梅花易数
        ShouYe_MeiHuaYiShu.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UserData.instance.WsqgType = 1;
            CommonUtil.NextPage("QiuShiWenGua");
        });
        //六壬排盘
        ShouYe_LiuRenPaiPan.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UserData.instance.WsqgType = 2;
            CommonUtil.NextPage("QiuShiWenGua");
        });
        //奇门遁家
        ShouYe_QiMenDunJia.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UserData.instance.WsqgType = 3;
            CommonUtil.NextPage("QiuShiWenGua");
        });
        //紫薇斗数
        ShouYe_ZiWeiDouShu.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // The only entry here that shows a toast instead of navigating.
            CommonUtil.Toast("近期开放");
        });




        // 星座數據
        xingZuoBean = JsonMapper.ToObject<XingZuoBean>(data);
        // The stored choice is 1-based. The default 2 reads result[1], and any stored value must
        // be between 1 and result's count.
        int index = PlayerPrefs.GetInt("XingZuoChoose", 2);
        // Loads data for the same index that the icon and name below are taken from.
        GetShiErXingZuoData(index);

        ShouYe_XingZuo.transform.Find("XingZuoIcon").GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicXingZuo", xingZuoBean.result[index - 1].astroid.ToString());
        ShouYe_XingZuo.transform.Find("XingZuoName").GetComponent<Text>().text = xingZuoBean.result[index - 1].astroname;
        //------------板块设置点击
        ShouYe_HuangLi.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        // Every section's Setting button opens the same handler. For ShouYe_MinSuCeSuan the button
        // sits under Title, not at the top level.
        ShouYe_QiFuTai.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_LingQian.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_XingZuo.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_BaZiPaiPan.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_LiuYaoPaiPan.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_MeiHuaYiShu.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_LiuRenPaiPan.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_QiMenDunJia.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_ZiWeiDouShu.transform.Find("Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);
        ShouYe_MinSuCeSuan.transform.Find("Title/Setting").GetComponent<UIMessageButton>().AddClickEvent(ClickBanKuaiGuanLi);


        //--------

        WanNianLi_Title.text = "公历日历";
        text_ChooseYear.text = System.DateTime.Now.Year.ToString();
        text_ChooseMonth.text = System.DateTime.Now.Month.ToString();

        // A copy of the ScrollViewRiLi template is made and kept in mScrollViewRiLi. Putting it
        // first among ScrollViewContent's children places it before the existing siblings.
        mScrollViewRiLi = GameObject.Instantiate<LoopListView2>(ScrollViewRiLi);
        mScrollViewRiLi.gameObject.SetActive(true);
        mScrollViewRiLi.transform.SetParent(ScrollViewContent.transform, false);
        mScrollViewRiLi.transform.SetSiblingIndex(0);

        LoopListViewInitParam param = LoopListViewInitParam.CopyDefaultInitParam();
        // A default parameter set is copied, so this threshold change only affects this list.
        param.mSnapVecThreshold = 99999;
        mScrollViewRiLi.mOnSnapNearestChanged = OnSnapTargetGongLiChanged;
        mScrollViewRiLi.mOnEndDragAction = OnEndDrag;
        // One item per month: 14711 years × 12 = 176532 items. Index 0 is month 1 of year −4712,
        // and the last index, 176531, is month 12 of year 9998.
        mPageCount = (4712 + 9999) * 12;
        // IsInit is true only during InitListView, so item callbacks run inside that call can tell
        // they are being built for setup.
        IsInit = true;
        mScrollViewRiLi.InitListView(mPageCount, OnGongLiGetItemByIndex, param);
        IsInit = false;

        // Maps year Y and month M to (4712 + Y) × 12 + M − 1. For example, year 1 month 1 gives
        // 4713 × 12 = 56556, matching the count formula above.
        mScrollViewRiLi.MovePanelToItemIndex((4712 + System.DateTime.Now.Year) * 12 + System.DateTime.Now.Month - 1, 0);
        // Reset after the jump to the current month, so the flag does not stay set from the
        // initial positioning.
        toItemType = false;

        WanNianLi_Setting.AddClickEvent(WanNianLiSetClick);
        btn_ChooseYear.AddClickEvent(DataChooseClick, "btn_ChooseYear");
        btn_ChooseMonth.AddClickEvent(DataChooseClick, "btn_ChooseMonth");
        btn_ChooseHoliday.AddClickEvent(DataChooseClick, "btn_ChooseHoliday");
        btn_ChooseToday.AddClickEvent(DataChooseClick, "btn_ChooseToday");

        // QiTaClick tells the three links apart by the integer 1, 2 or 3.
        rediantoutiao.AddClickEvent(QiTaClick, 1);
        baiduxinwen.AddClickEvent(QiTaClick, 2);
        lishijintian.AddClickEvent(QiTaClick, 3);
        // The header icon reuses the navigation handler with "btn_wode", so it acts like the bar's
        // own button.
        WanNianLi_HeadIcon.AddClickEvent(NavigationBarClick, "btn_wode");
        Wnl_GongLi_Info.AddClickEvent(() =>
        {
        });
        Wnl_NongLi_Info.AddClickEvent(() =>
        {
            // Logged-out users are sent to LoginRegisterPage instead of loading the day's details.
            if (PlayerPrefs.GetInt("IsLogin", 0) == 0)
            {
                CommonUtil.NextPage("LoginRegisterPage");
            }
            else
            {
                ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("LaoHuangLiPage", () =>
                {
                    // Uses the GongLiYear, GongLiMonth and GongLiDay fields, so the date is the
                    // selected calendar day, not today as in the home-page handler.
                    UserData.instance.HuangLiDataTime = new DateTime(GongLiYear, GongLiMonth, GongLiDay);
                    MonoSingleton<HttpHelper>.instance.RequestPost("rl/GetHuangLiInfo"
                    , "year=" + GongLiYear + "&month=" + GongLiMonth + "&day=" + GongLiDay
                    );
                }, (api) =>
                {
                    NetMessage.AddDataManager("rl/GetHuangLiInfo", (ApiResult)api);
                    return 0;
                });
            }
        });
        Wnl_JieQiLi_Info.AddClickEvent(() =>
        {
        });

        // The year is read at Init, so the text shows the year the page was built.
        banquan.text = System.DateTime.Now.Year + " 版权所有 八字万年历";

        //-----------------------资讯相关界面按键绑定
        ZiXun_JiShiZiXun.AddClickEvent(() =>
        {
            MasterHelper.ToMasterQTypes();
        });
        ZiXun_HuDongWenDa.AddClickEvent(() =>
        {
            CommonUtil.NextPage("HuDongWenDa");
        });
        ZiXun_XuanShang.AddClickEvent(() =>
        {
            CommonUtil.NextPage("XuanShangPage");
        });
        btn_OrderZiXun.AddClickEvent(ZiXunOrderClick, "btn_OrderZiXun");
        btn_OrderWenDa.AddClickEvent(ZiXunOrderClick, "btn_OrderWenDa");
        btn_KeFu.AddClickEvent(() =>
        {
            // Before opening the chat page, UnreadNumber is set to zero on every message key whose
            // Plate is KeFu or Notice, and the sibling "tell" indicator is hidden.
            NetMessage.chatRoomMessageKeys.FindAll(n=>n.Plate==PlateEnumCode.KeFu.ToString()||n.Plate==PlateEnumCode.Notice.ToString()).ForEach(n=> { n.UnreadNumber = 0; });
            btn_KeFu.transform.parent.Find("tell").gameObject.SetActive(false);
            CommonUtil.NextPage("KeFuChatPage");
        });
        btn_DaShiZhaoMu.AddClickEvent(() =>
        {
            ToDaShiRuZhu();
        });
        //分类标题
        if (MasterHelper.Master_HotQuestionType == null || MasterHelper.Master_HotQuestionType.Count == 0)
        {
            // With no cached question types (null or empty), a request is sent. Otherwise
            // DsGetQuestionTypes builds from the cache without a network call.
            MonoSingleton<HttpHelper>.instance.RequestPost("ds/GetQuestionTypes", "tid=1");
        }
        else
        {
            DsGetQuestionTypes();
        }
        //登录之后上线
        if (UserData.instance.NavigationFlag == "btn_zixun")
        {
            NetMessageProcessing.instance.OnlineSocket();
        }

        //----------------------起名相关界面按键绑定
        UserData.instance.QiMingData = new QMUserInputData();
        btn_QM_XingBieNan.GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicCommon", "qm_man1");
        btn_QM_XingBieNan.transform.Find("Image").GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicCommon", "qm_nan1");
        btn_QM_XingBieNv.GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicCommon", "qm_woman2");
        btn_QM_XingBieNv.transform.Find("Image").GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicCommon", "qm_nv2");
        btn_QM_KaiShiQiMing.AddClickEvent(QMKaiShiQiMingClick, "btn_QM_KaiShiQiMing");
        btn_QM_XingBieNan.AddClickEvent(QMXingBieNanClick, "btn_QM_XingBieNan");
        btn_QM_XingBieNv.AddClickEvent(QMXingBieNvClick, "btn_QM_XingBieNv");
        btn_QM_ChuShengRiQi.AddClickEvent(QMShengRiClick, "btn_QM_ChuShengRiQi");

        // Each click builds a new Window_QiMingList with an empty string and passes this window's
        // Transform and a null first argument.
        QiMing_beixuan.AddClickEvent(() => { new Window_QiMingList(string.Empty).QMBeiXuanDanClick(null, Transform); });
        btn_QM_QiMingDanZi.onValueChanged.AddListener(QiMingDanShuangZiClick);

        //用户中心
        WoDe_head.AddClickEvent(WoDeMianBanClick, "WoDe_head");
        btn_yuanbao.AddClickEvent(WoDeMianBanClick, "btn_yuanbao");
        btn_yongjin.AddClickEvent(WoDeMianBanClick, "btn_yongjin");
        btn_ShouCang.AddClickEvent(WoDeMianBanClick, "btn_ShouCang");
        btn_DaShiRuZhu.AddClickEvent(WoDeMianBanClick, "btn_DaShiRuZhu");
        btn_TuiGuang.AddClickEvent(WoDeMianBanClick, "btn_TuiGuang");
        btn_FanKui.AddClickEvent(WoDeMianBanClick, "btn_FanKui");
        btn_GengXin.AddClickEvent(WoDeMianBanClick, "btn_GengXin");
        btn_Skin.AddClickEvent(WoDeMianBanClick, "btn_Skin");
        btn_Promise1.AddClickEvent(WoDeMianBanClick, "btn_Promise1");
        btn_Promise2.AddClickEvent(WoDeMianBanClick, "btn_Promise2");
        btn_AboutUs.AddClickEvent(WoDeMianBanClick, "btn_AboutUs");
        btn_sign.AddClickEvent(WoDeMianBanClick, "btn_sign");
    }
}
