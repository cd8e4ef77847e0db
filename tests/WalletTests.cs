/*
 * Drives the wallet screens end to end through TestApp: each test starts a logged-in app, taps
 * controls by their hierarchy paths, and checks visible text, the current screen name and the
 * recorded request log. Purchases run only as far as the payment web page. Where a finished
 * purchase is needed, the test calls app.Server.MarkPaid and then repeats the order steps.
 * Reply(...), chained before LoggedIn().Start(), sets what one request returns for the given key,
 * so a test can plant an expired balance row or its own promotion record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WalletTests
{
    /// <summary>
    /// Path prefix shared by the controls inside the 我的 panel's scroll content; the tests append
    /// child names such as LoginRegist/yuanbao to it.
    /// </summary>
    const string Me = "Bottom/MainPage/WoDeMianBan/ScrollView/Viewport/Content/";

    [Fact]
    public void YuanBaoRechargeStopsAtThePayPageAndHistoryShows()
    {
        // The using declaration disposes the app when the test ends, including when an assertion
        // fails part-way.
        using var app = new TestApp().LoggedIn().Start();
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.TapShown("WoDeMianBan/TitleBar/sign", "SignDialog(Clone)");
        app.Tap(Me + "LoginRegist/yuanbao");
        app.Tap("Bottom/WoDeYuanBao/FunctionCentent/ChongZhi");
        Assert.Equal("您当前的元宝数量：5", app.TextOf("YuanBaoChongZhi/Top"));
        Assert.Equal("￥30元", app.TextOf("type(Clone)[1]/Text3"));
        // Tapping SurePay before choosing an amount must produce the choose-amount toast and no
        // order.
        app.Tap("Bottom/YuanBaoChongZhi/SurePay");
        Assert.Equal("请选择充值金额", app.TextOf("toast/Text"));
        app.Tap("Bottom/YuanBaoChongZhi/OrderWay/type(Clone)[1]");
        app.Tap("Bottom/YuanBaoChongZhi/SurePay");
        Assert.Equal("您本次使用余额支付30元", app.TextOf("PopupWindow(Clone)/BG/Content"));
        app.TapShown("PopupWindow(Clone)/BG/Function/Sure");
        Assert.Equal("余额不足，购买未完成", app.TextOf("toast/Text"));
        // Switching the pay way to XianJin makes the same order leave the app for WebviewPage
        // instead of the balance popup.
        app.Tap("Bottom/YuanBaoChongZhi/PayWay/XianJin");
        app.Tap("Bottom/YuanBaoChongZhi/SurePay");
        Assert.Equal("WebviewPage", app.Screen);
        app.Do("page uniwebview://Cancel");
        Assert.Equal("YuanBaoChongZhi", app.Screen);
        // Once MarkPaid is set, the repeated order goes through its confirm popup, so the history
        // and the 我的 counter checked below show a completed purchase.
        app.Server.MarkPaid("BuyYuanBao");
        app.Tap("Bottom/YuanBaoChongZhi/OrderWay/type(Clone)[1]");
        app.Tap("Bottom/YuanBaoChongZhi/SurePay");
        app.TapShown("PopupWindow(Clone)/BG/Function/Sure");
        app.Tap("Bottom/YuanBaoChongZhi/TitleBar/back");
        app.Tap("Bottom/WoDeYuanBao/FunctionCentent/MingXi");
        Assert.Equal("<color=#3EE34A>+5</color>", app.TextOf("Item(Clone)/num"));
        app.TapShown("YuanBaoMingXi/TitleBar/back", "WoDeYuanBao/TitleBar/back");
        // 我的 asks GetUserInfo again when it is opened: 5 and the 330 bought
        app.TapShown("NavigationBar/wannianli", "NavigationBar/wode");
        Assert.Equal("335", app.TextOf("LoginRegist/yuanbao/Text"));
    }

    [Fact]
    public void VipPlansOfferedByALockedReadingStopAtThePayPage()
    {
        using var app = new TestApp().LoggedIn().Start().OpenFromHomeTab("MinSuCeSuan/Content/haomacesuan");
        // The log is captured once and read after later taps, so the Contains checks rely on this
        // being the list the app keeps appending to.
        var sent = app.Requests;
        app.Tap("Bottom/HaoMaCeSuan/CeSuan");
        app.Type("Bottom/HaoMaCeSuan/Info/num", "13800000000");
        app.Tap("Bottom/HaoMaCeSuan/CeSuan");
        app.TapShown("VipDialog(Clone)/BG/Function/HuiYuan");
        Assert.Equal("HuiYuanOrder", app.Screen);
        Assert.Equal("年度会员128元", app.TextOf("type(Clone)[1]/Text"));
        app.Tap("Bottom/HuiYuanOrder/SurePay");
        // As on the recharge page, SurePay with no plan chosen gives a toast, here asking for an
        // order type.
        Assert.Equal("请选择订购方式", app.TextOf("toast/Text"));
        app.Tap("Bottom/HuiYuanOrder/OrderWay/type(Clone)[1]");
        app.Tap("Bottom/HuiYuanOrder/SurePay");
        Assert.Equal("余额不足，购买未完成", app.TextOf("toast/Text"));
        app.Tap("Bottom/HuiYuanOrder/PayWay/XianJin");
        app.Tap("Bottom/HuiYuanOrder/SurePay");
        // The XianJin order must post the plan picked at type(Clone)[1] for user 1 before the pay
        // page opens.
        Assert.Contains("POST BuyVip UId=1&Id=3&Equipment=1", sent);
        Assert.Equal("WebviewPage", app.Screen);
        Assert.Equal("支付", app.TextOf("WebviewPage/TitleBar/title"));
    }

    [Fact]
    public void BalancePagesShowHistoryPagesExpiryAndTopUp()
    {
        // Computed from the current clock, so the planted row is always three days past its
        // ExpireTime whenever the test runs.
        string expired = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss");
        using var app = new TestApp().Reply("GetMyNoBalanceInfo", 0, new[] { new { Title = "活动红包", CreateTime = "2025-01-01 00:00:00", ExpireTime = expired, AllMoney = 20, RemainMoney = 20 } }, key: "UId=1").LoggedIn().Start();
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.Tap(Me + "LoginRegist/yongjin");
        app.Tap("Bottom/WoDeYuePage/FunctionCentent/MingXi");
        // After the extra page loads, no LoadMore row may remain, which marks the second page as
        // the last.
        app.TapShown("Content/LoadMore(Clone)");
        Assert.Equal("团队奖励", app.TextOf("Content/Item(Clone)[2]/0"));
        Assert.DoesNotContain("LoadMore(Clone)", app.Show());
        app.Tap("Bottom/YueMingXiPage/TitleBar/back");
        app.Tap("Bottom/WoDeYuePage/FunctionCentent/BuKeTiMingXi");
        Assert.Equal("50", app.TextOf("Content/Item(Clone)[0]/1"));
        // The trailing newline pins the match to the exact node path, so a deeper child such as
        // /3x cannot satisfy it; Item(Clone)[1] has a /3 node and Item(Clone)[0] must not.
        Assert.Contains("Content/Item(Clone)[1]/3\n", app.Show());
        Assert.DoesNotContain("Content/Item(Clone)[0]/3\n", app.Show());
        Assert.DoesNotContain("Viewport/NoData", app.Show());
        app.Tap("Bottom/YueBuKeTiMingXi/TitleBar/back");
        app.Tap("Bottom/WoDeYuePage/FunctionCentent/YueChongZhi");
        app.Tap("Bottom/YuErChongZhi/OrderWay/type(Clone)[2]");
        app.Tap("Bottom/YuErChongZhi/SurePay");
        Assert.Equal("余额充值", app.TextOf("WebviewPage/TitleBar/title"));
        app.Tap("Bottom/WebviewPage/TitleBar/back");
    }

    [Fact]
    public void WithdrawRefusesOutOfRangeAmountsThenTakesAndRefreshes()
    {
        using var app = new TestApp().LoggedIn().Start();
        var sent = app.Requests;
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.Tap(Me + "LoginRegist/yongjin");
        app.Tap("Bottom/WoDeYuePage/FunctionCentent/KeTiXian");
        const string T = "Bottom/YongJinTixian/";
        // 99 is refused by the 100 minimum, 261 by the balance, and 120 goes through to the
        // confirm popup.
        app.Type(T + "yueFragment/money", "99");
        app.Tap(T + "yueFragment/sure");
        Assert.Equal("每次提现不可小于100", app.TextOf("toast/Text"));
        app.Type(T + "yueFragment/money", "261");
        app.Tap(T + "yueFragment/sure");
        Assert.Equal("您的余额不足，不可提现", app.TextOf("toast/Text"));
        app.Type(T + "yueFragment/money", "120");
        app.Tap(T + "yueFragment/sure");
        app.TapShown("PopupWindow(Clone)/BG/Function/Sure");
        // 140.5 left after taking 120 means a starting balance of 260.5, which is also why 261 was
        // refused.
        Assert.Equal("<color=#E85757>140.5</color>", app.TextOf("yue/Text"));
        // Finds the first request containing T=0, the withdrawal just made, and checks that the
        // very next request is a GetSpreadInfo refresh; Substring(5) strips the leading "POST "
        // (five characters).
        Assert.Equal("tg/GetSpreadInfo UId=1", sent[sent.FindIndex(r => r.Contains("T=0")) + 1].Substring(5));
        Assert.DoesNotContain(T + "teamFragment/sure", app.Show());
        app.Tap(T + "teamtixian");
        app.Tap(T + "teamFragment/sure");
        app.TapShown("PopupWindow(Clone)/BG/Function/Sure");
        Assert.Contains("POST tg/CommissionTake UId=1&Money=40000&T=2", sent);
        Assert.Equal("当前没有团队奖励", app.TextOf("teamFragment/money/Text"));
        // Reaching the withdrawal page by another route must show the same 140.5, so the refreshed
        // figure is what every entry point reads.
        app.TapShown("YongJinTixian/TitleBar/back", "WoDeYuePage/TitleBar/back", "Content/TuiGuang", "Content/TiXian");
        Assert.Equal("<color=#E85757>140.5</color>", app.TextOf("yue/Text"));
        app.TapShown("YongJinTixian/TitleBar/back", "TuiGuangPage/TitleBar/back", "NavigationBar/wode");
        Assert.Equal("220.5", app.TextOf("LoginRegist/yongjin/Text"));
        app.TapShown("LoginRegist/yongjin", "FunctionCentent/TiXianJiLu");
        Assert.Equal("140.5", app.TextOf("moneyinfo/yjnum"));
        Assert.Equal("申请提现：120", app.TextOf("Item(Clone)[2]/title"));
        Assert.Equal("40320", app.TextOf("moneyinfo/txnum"));
    }

    [Fact]
    public void PromotionCentreCopiesListsUpgradesAndShares()
    {
        var info = new Dictionary<string, object> { ["Grade"] = 1, ["CanMoney"] = 260.5, ["FrozenMoney"] = 0, ["TotalTackMoney"] = 0, ["TeamSpend"] = 0, ["TeamReward"] = 0, ["CanNotMoney"] = 0, ["AllMoney"] = 260.5, ["LimitMoney"] = 0, ["ExpireTime"] = DateTime.Now.AddDays(100.5).ToString("yyyy-MM-dd HH:mm:ss"), ["IsFirstGrade"] = true, ["FrozenTeamMoney"] = 0, ["InviteCode"] = "AB12CD", ["MyRegisterCount"] = 1001, ["MySpreadCount"] = 3, ["AllSpreadCount"] = 5, ["AllMembersCount"] = 9, ["TodayProfit"] = 6.5, ["YesterdayProfit"] = 12 };
        using var app = new TestApp().Reply("tg/GetSpreadInfo", 0, info, key: "UId=1").LoggedIn().Start();
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.Tap(Me + "TuiGuang");
        const string G = "Bottom/TuiGuangPage/ScrollView/Viewport/Content/";
        Assert.Equal("1000+", app.TextOf("FenSi/Num1"));
        app.Tap(G + "UserInfo/copy");
        // The copy button must put the InviteCode from the reply on the clipboard.
        Assert.Equal("AB12CD", CommonUtil.GetTextFromClipboard());
        app.Tap(G + "FenSi");
        app.TapShown("Content/LoadMore(Clone)");
        app.Tap("Bottom/WoDeYongHu/FunctionChoose/FenXiangKe");
        Assert.Equal("李四", app.TextOf("zcyh/Viewport/Content/Item(Clone)[1]/1"));
        Assert.Equal("王五", app.TextOf("fxk/Viewport/Content/Item(Clone)/1"));
        Assert.DoesNotContain("fxk/Viewport/NoData", app.Show());
        app.Tap("Bottom/WoDeYongHu/TitleBar/back");
        app.Tap(G + "UserInfo/shengji");
        app.Tap("Bottom/ShengJiFenXiangKe/OrderWay/type(Clone)[2]");
        app.Tap("Bottom/ShengJiFenXiangKe/SurePay");
        Assert.Equal("您店长身份还剩余约101天，折合现金约101元，升级到合伙人需支付差额3549元", app.TextOf("TiShiDialog/BG/Content"));
        app.Tap("Bottom/ShengJiFenXiangKe/TiShiDialog/BG/option/sure");
        Assert.Equal("升级充值", app.TextOf("WebviewPage/TitleBar/title"));
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        app.Tap("Bottom/ShengJiFenXiangKe/TitleBar/back");
        app.Tap(G + "Share");
        app.Tap("Bottom/SharePage/ScrollView/Viewport/Content/Item(Clone)[2]");
        // the saved poster holds at (225, 720) a 256-pixel QR code of the 67-byte share link: version 8 at level H, 49 modules in a
        // 4-module quiet zone; pixels of the quiet zone, the three finder corners, a finder centre and the separator under it
        Assert.True(System.IO.File.Exists(app.AppData + "/ShotShare.png"));
        // The poster's texture is cast to Texture2D so single pixels can be read with GetPixel;
        // the red channel below 0.5 counts as dark.
        var poster = (Texture2D)Player.Existing<RawImage>(Player.Resolve("Bottom/SharePicPage/poster")).texture;
        Assert.Equal("light dark dark dark dark light", string.Join(" ", new[] { (6, 249), (20, 235), (235, 235), (20, 20), (33, 222), (20, 204) }.Select(p => poster.GetPixel(225 + p.Item1, 720 + p.Item2).r < 0.5f ? "dark" : "light")));
    }
}
