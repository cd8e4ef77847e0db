/*
 * Builds the promotion dashboard. All setup happens in FirstLoadData rather than Init: it applies
 * the skin colour, wires the navigation buttons and fills the user, fan and profit panels. The
 * data comes from the "tg/GetSpreadInfo" string in NetMessage, or from the static cache when none
 * is stored. That data is also copied into UserData.userMyMoney and UserData.Commission, which
 * Window_TiXianCalendar later reads for its totals. Rule and school buttons hand a title and URL
 * to Window_WebviewPage through UserData. Fans and upgrade go through BeginNavToLoadApi, which
 * posts a request and stores the result under the same key.
 */
using System;
using System.Collections.Generic;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;
using LitJson;
using BDFramework.Mgr;
using BDFramework.ScreenView;

[UI((int)WinEnum.TuiGuangPage, "Windows/TuiGuangPage")]
public class Window_TuiGuangPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("TitleBar/rule")]
    public UIMessageButton btn_rule;

    [TransformPath("ScrollView/Viewport/Content/UserInfo/head")]
    public RoundedRawImage img_head;
    [TransformPath("ScrollView/Viewport/Content/UserInfo/name")]
    public Text txt_name;
    [TransformPath("ScrollView/Viewport/Content/UserInfo/rank")]
    public Image img_rank;
    [TransformPath("ScrollView/Viewport/Content/UserInfo/num")]
    public Text txt_num;
    [TransformPath("ScrollView/Viewport/Content/UserInfo/copy")]
    public UIMessageButton btn_copy;
    [TransformPath("ScrollView/Viewport/Content/UserInfo/shengji")]
    public UIMessageButton btn_shengji;

    [TransformPath("ScrollView/Viewport/Content/TiXian")]
    public UIMessageButton btn_TiXian;

    [TransformPath("ScrollView/Viewport/Content/FenSi")]
    public UIMessageButton btn_FenSi;
    [TransformPath("ScrollView/Viewport/Content/FenSi/Num1")]
    public Text txt_zhuce;
    [TransformPath("ScrollView/Viewport/Content/FenSi/Num2")]
    public Text txt_fenxiangke;
    [TransformPath("ScrollView/Viewport/Content/FenSi/Num3")]
    public Text txt_allfenxiangke;
    [TransformPath("ScrollView/Viewport/Content/FenSi/Num4")]
    public Text txt_fensi;

    [TransformPath("ScrollView/Viewport/Content/ShouYi/Num1")]
    public Text txt_jinri;
    [TransformPath("ScrollView/Viewport/Content/ShouYi/Num2")]
    public Text txt_zuori;
    [TransformPath("ScrollView/Viewport/Content/ShouYi/Num3")]
    public Text txt_tdjl;
    [TransformPath("ScrollView/Viewport/Content/ShouYi/Num4")]
    public Text txt_tdxf;
    [TransformPath("ScrollView/Viewport/Content/ShouYi")]
    public UIMessageButton btn_Shouyi;

    [TransformPath("ScrollView/Viewport/Content/Share")]
    public UIMessageButton btn_Share;

    [TransformPath("ScrollView/Viewport/Content/XueTang")]
    public UIMessageButton btn_XueTang;


    #region 类规范函数 Init Destroy Close Update
    public Window_TuiGuangPage(string path) : base(path) { }
    /// <summary>
    /// Static, so it survives across instances of this window. If NetMessage holds no
    /// "tg/GetSpreadInfo" string, the previous parse is reused. If none ever existed, the info
    /// panels stay unfilled.
    /// </summary>
    static JsonData spreadInfoModel;

    /// <summary>
    /// Only calls the base class. Event wiring is in FirstLoadData, which runs it once per data
    /// load as the base class defines.
    /// </summary>
    public override void Init()
    {
        base.Init();
    }

    public override void FirstLoadData()
    {
        //主色调
        Color _themeColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        StatusBar.color = _themeColor;
        TitleBar.color = _themeColor;
        btn_shengji.GetComponent<RoundedRawImage>().color = _themeColor;
        btn_copy.GetComponent<RoundedRawImage>().color = _themeColor;

        btn_back.AddClickEvent(() => {
            CommonUtil.BackPage();
        });

        // Sets the title and URL first because Window_WebviewPage.Init reads both from UserData.
        btn_rule.AddClickEvent(() =>
        {
            UserData.instance.WebViewTitle = "芬香规则";
            UserData.instance.WebViewUrl = "https://files.solreto.com/files/Unity/fenxiangke/fenxiang2.html";
            CommonUtil.NextPage("WebviewPage");
        });
        btn_XueTang.AddClickEvent(() =>
        {
            UserData.instance.WebViewTitle = "芬香客学堂";
            UserData.instance.WebViewUrl = "https://files.solreto.com/files/Unity/fenxiangke/fenxiang1.html";
            CommonUtil.NextPage("WebviewPage");
        });

        //提现
        btn_TiXian.AddClickEvent(()=>
        {
            CommonUtil.NextPage("YongJinTixian");
        });
        //粉丝
        btn_FenSi.AddClickEvent(() =>
        {
            // The first lambda posts page 1 of the member list. The second stores the raw
            // ApiResult in NetMessage under "GetMyMambers" for the WoDeYongHu screen and returns
            // 0.
            ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("WoDeYongHu",()=>
            {
                HttpHelper.instance.RequestPost("GetMyMambers", string.Format("UId={0}&Page=1&IsFx=false", UserData.instance.UserId));
            },
            (obj) =>
            {
                NetMessage.AddDataManager("GetMyMambers", (ApiResult)obj);
                return 0;
            });
        });
        //收益明细   我的月收益
        btn_Shouyi.AddClickEvent(() =>
        {
            ScreenViewManager.instance.MainLayer.BeginNavTo("WoDeYuePage");
        });

        btn_Share.AddClickEvent(() =>
        {
            CommonUtil.NextPage("SharePage");
        });

        CommonUtil.ShowHead(UserData.instance.HeadIcon, UserData.instance.UserId.ToString(), img_head);
        txt_name.text = UserData.instance.NickName;


        //等级升级
        btn_shengji.AddClickEvent(() =>
        {
            // Unlike the fans button, this callback parses ReturnData into a list of
            // LC_T_MoneyGradePrice before storing it, so the reader gets the typed list rather
            // than an ApiResult.
            ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ShengJiFenXiangKe",()=>
            {
                HttpHelper.instance.RequestPost("tg/GetSpreadGrade");
            },
            (obj) =>
            {
                NetMessage.AddDataManager("tg/GetSpreadGrade", JsonMapper.ToObject<List<LC_T_MoneyGradePrice>>(((ApiResult)obj).ReturnData));
                return 0;
            });
        });

        // An empty or missing string skips the parse and keeps the cached model.
        string tempData = NetMessage.GetDataManager<string>("tg/GetSpreadInfo");
        if (!string.IsNullOrEmpty(tempData))
        {
            spreadInfoModel = JsonMapper.ToObject(tempData);
        }

        if (spreadInfoModel != null)
        {
            // Every field goes through ToString then Parse. A missing key or an unparseable value
            // throws here and leaves the rest of FirstLoadData, including base.FirstLoadData,
            // unrun.
            UserData.instance.userMyMoney = new UserMyMoney {
                AllMoney= decimal.Parse(spreadInfoModel["AllMoney"].ToString()),
                CanMoney = decimal.Parse(spreadInfoModel["CanMoney"].ToString()),
                CanNotMoney = decimal.Parse(spreadInfoModel["CanNotMoney"].ToString()),
                FrozenMoney = decimal.Parse(spreadInfoModel["FrozenMoney"].ToString()),
                LimitMoney = decimal.Parse(spreadInfoModel["LimitMoney"].ToString()),
                TeamReward = decimal.Parse(spreadInfoModel["TeamReward"].ToString()),
                TeamSpend = decimal.Parse(spreadInfoModel["TeamSpend"].ToString()),
                TotalTackMoney = decimal.Parse(spreadInfoModel["TotalTackMoney"].ToString()),
                Grade = int.Parse(spreadInfoModel["Grade"].ToString()),
                ExpireTime =DateTime.Parse(spreadInfoModel["ExpireTime"].ToString()),
                IsFirstGrade = bool.Parse(spreadInfoModel["IsFirstGrade"].ToString()),
                FrozenTeamMoney = decimal.Parse(spreadInfoModel["FrozenTeamMoney"].ToString())
            };

            string grade =spreadInfoModel["Grade"].ToString();
            // The grade string, as sent, names the sprite looked up under "PicRank". SetNativeSize
            // then resizes the image to that sprite.
            img_rank.sprite = BResources.LoadSprite("PicRank",grade);
            img_rank.SetNativeSize();

            txt_num.text = spreadInfoModel["InviteCode"].ToString();
            // Copies the text on screen at click time, which is the InviteCode set just above.
            // This button is only wired when the model exists.
            btn_copy.AddClickEvent(() =>
            {
                CommonUtil.Clipboard(txt_num.text);
            });

            int myRegisterCount = int.Parse(spreadInfoModel["MyRegisterCount"].ToString());
            // Display is capped. For example, 1000 shows "1000" and 1001 shows "1000+". The two
            // spread counts below follow the same cap.
            txt_zhuce.text = myRegisterCount > 1000 ? "1000+" : myRegisterCount.ToString();

            int mySpreadCount = int.Parse(spreadInfoModel["MySpreadCount"].ToString());
            txt_fenxiangke.text = mySpreadCount > 1000 ? "1000+" : mySpreadCount.ToString();

            int allSpreadCount = int.Parse(spreadInfoModel["AllSpreadCount"].ToString());
            txt_allfenxiangke.text = allSpreadCount > 1000 ? "1000+" : allSpreadCount.ToString();

            int allMembersCount = int.Parse(spreadInfoModel["AllMembersCount"].ToString());
            // The fan count uses a higher cap of 10000.
            txt_fensi.text = allMembersCount > 10000 ? "10000+" : allMembersCount.ToString();

            txt_jinri.text = spreadInfoModel["TodayProfit"].ToString();
            txt_zuori.text = spreadInfoModel["YesterdayProfit"].ToString();
            txt_tdjl.text = UserData.instance.userMyMoney.TeamReward.ToString();
            txt_tdxf.text = UserData.instance.userMyMoney.TeamSpend.ToString();
            // Commission takes AllMoney, the total, not CanMoney.
            UserData.instance.Commission = UserData.instance.userMyMoney.AllMoney;
        }
        // Runs last, after all panels are filled or skipped.
        base.FirstLoadData();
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


    #endregion
}
