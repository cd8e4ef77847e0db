/*
 * Runs the consultation side of the app against the test server: finding and paying a master, the
 * chat page, ratings, question orders, customer service, bounty posts, follows, the master
 * application, and a master's desk and prices. App builds a TestApp for one user, optionally
 * seeding paid orders and chat history. It keeps the request list in log for Sent and for locked
 * reads. Say injects chat from the other side over the server's chat port, and WaitFor awaits it.
 * LoggedIn(n).Start() switches users on the same server, so the second user sees what the first
 * one left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using Xunit;

/// <summary>
/// Masters, consultations, questions and bounties, on the sample data (stubs/Server/data: api/ds, api/xs, chat/rooms.json).
/// </summary>
public class MasterTests
{
    /// <summary>
    /// Prefix of the category tiles on FindDaShi; 2(Clone)[0] and [1] are the categories tapped
    /// below.
    /// </summary>
    const string Tiles = "Bottom/FindDaShi/ScrollView/Viewport/Content/item(Clone)/1/";
    /// <summary>
    /// The app's request list, set by App before Start. Every read of it here is taken under a
    /// lock, as in Sent.
    /// </summary>
    List<string> log;

    /// <summary>
    /// Replies and chat lines are seeded before LoggedIn(user).Start(), so the first order list and
    /// chat page already see them. User 2 owns the seeded orders, and user 70 is their master.
    /// </summary>
    TestApp App(int user = 1, bool paidOrders = false, int ended = 0)
    {
        var app = new TestApp();
        log = app.Requests;
        if (paidOrders)
        {
            // Only the consultation order read, keyed OTypeId=2, gets this reply.
            app.Reply("ds/GetOrders", 0, PaidOrders(ended), key: "OTypeId=2");
            // their chats: 21 lines in the one going on, the master's answer in the ended one
            for (int i = 1; i <= 21; i++) Say(app, i % 2 == 1 ? 2 : 70, "ZX20261201002", "Master", "第" + i + "条");
            Say(app, 70, "ZX20261101003", "Master", "婚期宜在明年春");
        }
        return app.LoggedIn(user).Start();
    }

    /// <summary>The user's own orders, the paid ones too (the sample holds none), dated from today: to fill in, going on, ended, and <paramref name="ended"/> more ended ones, older.</summary>
    static object PaidOrders(int ended)
    {
        // Local time in ISO form without a zone, d days from now.
        string Day(int d) => DateTime.Now.AddDays(d).ToString("yyyy-MM-ddTHH:mm:ss");
        return new
        {
            UnpaidOrders = new[] { new { Score = 4.6, OrderType = 2, OrderNumber = "ZX20261213009", CreateTime = Day(0), QTypeId = 1, QTypeName = "婚恋", MasterId = 7, MasterUserId = 70, MasterUserName = "张大师", MasterIcon = "", Price = 88, UserId = 2 } },
            Master_Orders = new object[]
            {
                new { Score = 4.6, Question = "", IsDataIntact = false, OrderNumber = "ZX20261213001", CreateTime = Day(0), MasterName = "张大师", MasterIcon = "", Price = 66, QTypeName = "事业", OrderType = 2, IsEnd = false, MasterUserId = 70, UserId = 2 },
                new { Score = 4.6, Question = "今年换工作好吗", IsDataIntact = true, OrderNumber = "ZX20261201002", CreateTime = Day(-12), MasterName = "张大师", MasterIcon = "", Price = 66, Qname = "王明", Qsex = "男", Qbirthdate = "【公历】1990年5月1日 8时", Qaddress = "中国 北京市 北京市 东城区", QTypeName = "事业", OrderType = 2, IsEnd = false, MasterUserId = 70, UserId = 2, NickName = "小王" },
                new { Score = 4.6, Question = "婚期", IsDataIntact = true, OrderNumber = "ZX20261101003", CreateTime = Day(-42), MasterName = "张大师", MasterIcon = "", Price = 88, QTypeName = "婚恋", OrderType = 2, IsEnd = true, IsComment = false, MasterUserId = 70, UserId = 2 }
            }.Concat(Enumerable.Range(1, ended).Select(i => new { Score = 4.6, Question = "", IsDataIntact = true, OrderNumber = "ZX20260901" + i.ToString("000"), CreateTime = Day(-50 - i), MasterName = "张大师", MasterIcon = "", Price = 66, QTypeName = "事业", OrderType = 2, IsEnd = true, MasterUserId = 70, UserId = 2 }))
        };
    }

    /// <summary>
    /// Counts entries starting with the prefix, so a fully spelled request checks both that it went
    /// out and how often.
    /// </summary>
    int Sent(string prefix)
    {
        lock (log) return log.Count(l => l.StartsWith(prefix));
    }

    /// <summary>Another chat client (the master, customer service) says something in a room.</summary>
    static void Say(TestApp app, int user, string key, string plate, string text)
    {
        // One short connection per message: a single JSON line, then one line read back, so Say
        // returns only after the server has answered.
        using var tcp = new TcpClient("127.0.0.1", app.Server.ChatPort);
        // Keys 0, 1 and 2 are sender, room key and text, the same layout as the CHAT entries the
        // app's own messages log.
        var line = JsonSerializer.Serialize(new { OpCode = 1, SubCode = 1, Parameters = new Dictionary<string, object> { ["0"] = user, ["1"] = key, ["2"] = text, ["4"] = plate, ["5"] = 0 } }) + "\n";
        tcp.GetStream().Write(Encoding.UTF8.GetBytes(line));
        new StreamReader(tcp.GetStream()).ReadLine();
    }

    /// <summary>Frames until the screen shows the text (a pushed chat message).</summary>
    static void WaitFor(TestApp app, string text)
    {
        // Up to 300 frames with 10 ms sleeps, at least three seconds, pumping the engine so the
        // pushed message gets handled. The final assert fails with the dump if the text never
        // shows.
        for (int i = 0; i < 300 && !app.Show().Contains(text); i++)
        {
            UnityEngine.EngineLoop.Frame();
            System.Threading.Thread.Sleep(10);
        }
        Assert.Contains(text, app.Show());
    }

    /// <summary>Birth date (today's) and place (the first of each list) in a form on screen S.</summary>
    static void BirthData(TestApp app, string s, string date, string place)
    {
        // Taps the date field, accepts the wheel's default of today, then opens the place field;
        // ChoosePlace takes index 0 at each level.
        app.TapShown(date, "ChooseGongNongLi(Clone)/Operation/GainData", place);
        app.ChoosePlace(s + "/", 0);
    }

    [Fact]
    public void ImmediateConsultationFromCategoryToChat()
    {
        using var app = App();
        app.TapShown("NavigationBar/zixun", "Content/JiShiZiXun");
        // The tile tapped last, [1], decides the list, whose title reads 婚恋.
        app.Tap(Tiles + "2(Clone)[0]");
        app.Tap(Tiles + "2(Clone)[1]");
        app.Tap("Bottom/FindDaShi/TypeDialog/bg/Find");
        // the category tapped first no longer adds its own request to the button
        Assert.Equal(1, Sent("POST ds/GetMasters"));
        Assert.Equal("婚恋", app.TextOf("DaShiList/TitleBar/title"));
        Assert.Equal("￥88", app.TextOf("Content/item(Clone)/0/6"));
        app.TapShown("DaShiList/ScrollView/Viewport/Content/item(Clone)");
        Assert.Equal("张大师", app.TextOf("Top/Name"));
        app.TapShown("DaShiDetail/XiaDan");
        // The order number is read before paying and reused for the fill request, the chat room
        // key and the master's desk row.
        string order = app.TextOf("OrderNum/num");
        app.TapShown("ZiXunOrderConfirm/PaySure");
        // The default pay way opens the web pay page. Commission (YongJin) is refused for low
        // balance until MarkPaid lets BuyImmediatePay succeed.
        Assert.Equal("WebviewPage", app.Screen);
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        app.TapShown("PayWay/YongJin", "ZiXunOrderConfirm/PaySure");
        Assert.Equal("余额不足，购买未完成", app.TextOf("toast/Text"));
        Assert.Equal("ZiXunOrderConfirm", app.Screen);
        app.Server.MarkPaid("ds/BuyImmediatePay");
        app.TapShown("ZiXunOrderConfirm/PaySure");
        Assert.Equal("ZiXunTianXiePage", app.Screen);
        app.Type(app.PathOf("name/InputField"), "王明");
        app.TapShown("gender/Man");
        BirthData(app, "Bottom/ZiXunTianXiePage", "PersonInfo/birthdate", "PersonInfo/birthplace");
        app.Type("Bottom/ZiXunTianXiePage/InputField", "今年换工作好吗");
        app.TapShown("ZiXunTianXiePage/ZiXun");
        Assert.Equal(1, Sent("POST ds/ImmediateWrite UId=1&Onum=" + order + "&"));
        Assert.Equal("ZiXunChatPage", app.Screen);
        app.TapShown("PersonInfo/Detail");
        Assert.Equal("姓名：王明", app.TextOf("BG/BaoShu"));
        Assert.Equal("出生地址：中国 北京市 北京市 东城区", app.TextOf("BG/BrithPlace"));
        // the order's room, new, holds its master: his answer shows
        Say(app, 70, order, "Master", "请稍等");
        WaitFor(app, "text=\"请稍等\"");
        // master 70, on the same server: the order paid is on his desk, going on
        app.LoggedIn(70).Start().TapShown("NavigationBar/wode", "Content/DaShiRuZhu", "Founction/jinxingzhong");
        Assert.Equal("进行中 测试用户", app.TextOf(order + "/1") + " " + app.TextOf(order + "/5"));
    }

    [Fact]
    public void ChatPageTextPictureOtherSideOlderPagesAndEnding()
    {
        using var app = App(2, paidOrders: true);
        app.TapShown("NavigationBar/zixun", "Order/ZiXun", "Content/ZX20261201002");
        Assert.Equal("ZiXunChatPage", app.Screen);
        // An order in progress shows neither the rating button nor the finish control.
        Assert.DoesNotMatch("ZiXunChatPage/(PingJiaFanKui|FinishOrder)", app.Show());
        // Twenty-one lines are more than the first page holds, so 第1条 appears only after LoadMore,
        // at index 0.
        Assert.Equal("第21条", app.TextOf("mine(Clone)[20]/0/0"));
        Assert.DoesNotContain("第1条\"", app.Show());
        app.TapShown("ZiXunChatPage/ScrollView/Viewport/Content/LoadMore(Clone)");
        Assert.Equal("第1条", app.TextOf("mine(Clone)[0]/0/0"));

        app.Type(app.PathOf("SendMsg/InputField"), "老师您好");
        app.TapShown("SendMsg/Send");
        Assert.Equal("老师您好", app.TextOf("mine(Clone)[21]/0/0"));
        Say(app, 70, "ZX20261201002", "Master", "请稍等");
        WaitFor(app, "text=\"请稍等\"");

        // The picture goes out in parameter 2, the same field as text; the check looks only at the
        // start of that field.
        app.Photo().TapShown("SendMsg/Picture", "PhotoDialog(Clone)/Camera");
        Assert.Equal(1, Sent("CHAT 1/1 {\"OpCode\":1,\"SubCode\":1,\"Parameters\":{\"0\":2,\"1\":\"ZX20261201002\",\"2\":\"/9j/"));
        Assert.Contains("ZiXunChatPage/ScrollView/Viewport/Content/mine(Clone)[23]/1\n", app.Show());

        // Ending goes through a confirm popup. Afterwards the input bar is gone, and the rating
        // button can be tapped.
        app.TapShown("TitleBar/finish", "PopupWindow(Clone)/0/2/0");
        Assert.Equal("订单已结束", app.TextOf("toast/Text"));
        Assert.DoesNotContain("SendMsg/Send", app.Show());
        Assert.Contains("Bottom/ZiXunChatPage/PingJiaFanKui (tap)", app.Show());
        // the orders read again show it ended
        app.TapShown("ZiXunChatPage/TitleBar/back", "ZiXunOrderList/TitleBar/back", "Order/ZiXun");
        Assert.Equal("已完成", app.TextOf("ZX20261201002/1"));
    }

    [Fact]
    public void RatingAFinishedOrderNeedsAComment()
    {
        using var app = App(2, paidOrders: true);
        app.TapShown("NavigationBar/zixun", "Order/ZiXun", "Founction/yiwancheng", "Content/ZX20261101003");
        Assert.Equal("婚期宜在明年春", app.TextOf("other(Clone)/2/0"));
        // The star index is the score: quality 4, attitude 3, speed 4, sent as ScoreQuality,
        // ScoreAttitude and ScoreReply. Without comment text, Commit is refused and nothing is
        // posted.
        app.TapShown("ZiXunChatPage/PingJiaFanKui", "ZhiLiang/pingfen/4", "TaiDu/pingfen/3", "SuDu/pingfen/4", "PingJiaFanKui/Commit");
        Assert.Equal("请输入评论信息！", app.TextOf("toast/Text"));
        Assert.Equal(0, Sent("POST ds/MasterComment"));
        app.Type("Bottom/PingJiaFanKui/Detail", "老师很耐心");
        app.TapShown("PingJiaFanKui/Commit");
        Assert.Equal(1, Sent("POST ds/MasterComment UId=2&OrderNumber=ZX20261101003&Comment=%E8%80%81%E5%B8%88%E5%BE%88%E8%80%90%E5%BF%83&ScoreAttitude=3&ScoreReply=4&ScoreQuality=4"));
        Assert.Equal("ZiXunChatPage", app.Screen);
        // Once rated, the ended order shows FinishOrder in place of the rating button.
        Assert.Contains("Bottom/ZiXunChatPage/FinishOrder\n", app.Show());
        Assert.DoesNotContain("ZiXunChatPage/PingJiaFanKui", app.Show());
        // 张大师's detail and comments: the rating first, counted
        app.TapShown("ZiXunChatPage/TitleBar/back", "ZiXunOrderList/TitleBar/back", "Type/typeitem(Clone)[1]", "DaShiList/ScrollView/Viewport/Content/item(Clone)");
        // the latest three: the rating, then the sample's newest two (推荐 of 11-03, 耐心 of 11-02)
        Assert.Equal("评价反馈（5） 购买：婚恋 老师很耐心 推荐 耐心", string.Join(" ", new[] { "PingLun/Text", "Ping1/0/3", "Ping1/1", "Ping2/1", "Ping3/1" }.Select(app.TextOf)));
        app.TapShown("PingLun/More");
        Assert.Equal("老师很耐心", app.TextOf("Item(Clone)[0]/1"));
    }

    [Fact]
    public void MasterListSortFilterMoreAndDetail()
    {
        using var app = App();
        app.TapShown("NavigationBar/zixun", "Content/JiShiZiXun");
        app.Tap(Tiles + "2(Clone)[0]");
        app.Tap("Bottom/FindDaShi/TypeDialog/bg/Find");
        app.TapShown("Content/item(Clone)[0]", "PingLun/More");
        Assert.Equal("小王", app.TextOf("Item(Clone)[2]/0/1"));
        app.TapShown("DaShiPingLun/ScrollView/Viewport/Content/LoadMore(Clone)");
        Assert.Equal("第二页的评价", app.TextOf("Item(Clone)[3]/1"));
        // The second page of comments is fetched exactly once, by LoadMore.
        Assert.Equal(1, Sent("POST ds/GetMasterComment MasterId=7&Page=2"));
        app.TapShown("DaShiPingLun/TitleBar/back", "DaShiDetail/TitleBar/back", "Content/LoadMore(Clone)");
        Assert.Equal("王老师", app.TextOf("Content/item(Clone)[2]/0/1"));
        // a 高级 teacher (MasterIdentity 1, as the question's master list has him): no 新晋 badge
        Assert.DoesNotContain("Content/item(Clone)[2]/0/3\n", app.Show());
        // Typing 1 selects sort 1, and its request goes out with no sign yet. The sign at
        // SXItem(Clone)[4] then appears as 龙 in the later sort request.
        app.Type("Bottom/DaShiList/function/Dropdown", "1");
        app.TapShown("DaShiList/function/Screen", "SXItem(Clone)[4]", "Operation/Sure");
        Assert.Equal(1, Sent("POST ds/GetMasters QTypeId=2&Page=1&Zodiac=&Sort=1"));
        Assert.Equal("赵老师", app.TextOf("Content/item(Clone)/0/1"));
        Assert.DoesNotContain("张大师", app.Show());
        // a filter opened and cancelled keeps the sign applied for the next sort
        app.TapShown("DaShiList/function/Screen", "ShengXiaoDialog/Operation/Cancel");
        app.Type("Bottom/DaShiList/function/Dropdown", "0");
        Assert.Equal(1, Sent("POST ds/GetMasters QTypeId=2&Page=1&Zodiac=龙&Sort=0"));
        Assert.Equal("赵老师", app.TextOf("Content/item(Clone)/0/1"));

        app.TapShown("Content/item(Clone)");
        Assert.Equal("赵老师", app.TextOf("Top/Name"));
        app.TapShown("DaShiDetail/ZanShang", "ZanShangDialog/Sure");
        Assert.Equal("WebviewPage", app.Screen);
        app.TapShown("WebviewPage/TitleBar/back", "DaShiDetail/XiaDan");
        // Ordering from the detail page posts BuyImmediate for user 1.
        Assert.Equal(1, Sent("POST ds/BuyImmediate UId=1&PriceId=15"));
        Assert.Equal("赵老师-事业", app.TextOf("Info/Name"));
    }

    [Fact]
    public void OrdersCancelledOnThePayPageAreListedWithTheirNumbers()
    {
        using var app = App();
        app.TapShown("NavigationBar/zixun", "Type/typeitem(Clone)[1]", "DaShiList/ScrollView/Viewport/Content/item(Clone)");
        var orders = new List<string>();
        // Each service is ordered and then abandoned. The web page is sent the cancel link, whose
        // reply starts with sent, and the confirm page is left.
        foreach (var service in new[] { "project(Clone)[1]", "project(Clone)[0]" })
        {
            app.TapShown(service, "DaShiDetail/XiaDan");
            orders.Add(app.TextOf("OrderNum/num"));
            app.TapShown("ZiXunOrderConfirm/PaySure");
            Assert.StartsWith("sent", app.Do("page uniwebview://Cancel"));
            app.TapShown("ZiXunOrderConfirm/TitleBar/back");
        }
        app.TapShown("DaShiDetail/TitleBar/back", "DaShiList/TitleBar/back", "Order/ZiXun");
        // Each order gets its own number. The Zip expects service [1] to be 婚恋 and [0] to be 事业,
        // both dated today.
        Assert.NotEqual(orders[0], orders[1]);
        foreach (var (order, type) in orders.Zip(new[] { "婚恋", "事业" }))
        {
            Assert.Equal(type, app.TextOf(order + "/4"));
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd "), app.TextOf(order + "/6"));
        }
    }

    [Fact]
    public void OrderListTabsPayAndFill()
    {
        using var app = App(2, paidOrders: true);
        // The tabs filter by state: 进行中 shows only the going-on order, and 已完成 only the ended one.
        app.TapShown("NavigationBar/zixun", "Order/ZiXun", "Founction/jinxingzhong");
        Assert.Equal("进行中", app.TextOf("ZX20261201002/1"));
        Assert.DoesNotContain("ZX20261101003", app.Show());
        app.TapShown("Founction/yiwancheng");
        Assert.Equal("已完成", app.TextOf("ZX20261101003/1"));
        Assert.DoesNotContain("ZX20261201002", app.Show());
        // An unpaid order opens the pay page. A paid order whose data is not intact opens the fill
        // page for its master.
        app.TapShown("Founction/daizhifu", "Content/ZX20261213009");
        Assert.Equal("WebviewPage", app.Screen);
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        app.TapShown("Founction/quanbu", "Content/ZX20261213001");
        Assert.Equal("ZiXunTianXiePage", app.Screen);
        Assert.Equal("张大师", app.TextOf("Info/Name"));
    }

    [Fact]
    public void QuestionsToChooseMasterAndPay()
    {
        using var app = App();
        app.TapShown("NavigationBar/zixun", "Content/HuDongWenDa");
        Assert.Contains("text=\"我何时能遇到正缘？\"", app.Show());
        app.TapShown("Content/ShiYe");
        Assert.Equal("1.明年适合创业吗？", app.TextOf("Content/21/1"));
        // Next with an empty description is refused by a toast.
        app.TapShown("Content/0", "WenDaTiWen/Next");
        Assert.Equal("请简略描述问题！", app.TextOf("toast/Text"));
        app.Type(app.PathOf("Description(Clone)/1"), "明年换工作好吗");
        app.TapShown("WenDaTiWen/Next", "ChooseDaShi/TitleBar/back", "WenDaTiWen/TitleBar/back");
        // a hot question is asked by its id (with the custom text left from before, which it is not listed under)
        app.TapShown("Content/WenDa(Clone)[5]/4");
        Pay("XianJin");
        Assert.Equal("WebviewPage", app.Screen);
        // Cash pay opens the web page, and the request ends with the hot question's id and
        // PayWay=0.
        lock (log) Assert.Contains(log, l => l.StartsWith("POST ds/BuyInteract UId=1&QTypeId=1&PriceIds=12,100&") && l.EndsWith("&QId=11&PayWay=0"));
        // change swaps the hot list to another set, so the earlier question disappears.
        app.TapShown("WebviewPage/TitleBar/back", "ChooseDaShi/TitleBar/back", "ReMen/change");
        Assert.Contains("text=\"今年宜搬家吗？\"", app.Show());
        Assert.DoesNotContain("我何时能遇到正缘", app.Show());
        // the custom question's box takes a question as soon as it is chosen
        app.TapShown("Content/HunLian", "Content/0");
        app.Type(app.PathOf("Description(Clone)/1"), "我和他合适吗");
        app.TapShown("WenDaTiWen/Next");
        Assert.DoesNotContain("LoadMore(Clone)", app.Show());
        // Pay is declared after its first call, which C# allows for local functions. It picks the
        // robot and the first master, fills the info dialog and pays the given way.
        void Pay(string way)
        {
            app.TapShown("Content/robot(Clone)", "Content/item(Clone)/0", "ChooseDaShi/CooseSure", "gender/Woman");
            // The numbers typed are 7, 14 and 21, and they go out as Qrandom=7,14,21.
            for (int i = 1; i <= 3; i++) app.Type("Bottom/ChooseDaShi/InfoDialog/number/" + i, (i * 7).ToString());
            BirthData(app, "Bottom/ChooseDaShi", "InfoDialog/birthdate", "InfoDialog/birthdplace");
            app.TapShown("InfoDialog/PayWay/" + way, "InfoDialog/SurePay");
        }
        Pay("YongJin");
        lock (log) Assert.Contains(log, l => l.StartsWith("POST ds/BuyInteract UId=1&QTypeId=1&PriceIds=12,100&Question=%E6%88%91%E5%92%8C%E4%BB%96%E5%90%88%E9%80%82%E5%90%97&") && l.Contains("&Qrandom=7,14,21&Qsex=女&"));
        Assert.Equal("余额不足，购买未完成", app.TextOf("toast/Text"));
        // Refused first for balance; after MarkPaid, the same tap completes and the question order
        // list opens.
        app.Server.MarkPaid("ds/BuyInteract");
        app.TapShown("InfoDialog/SurePay");
        Assert.Equal("ZiXunOrderList", app.Screen);
        Assert.Equal("互动问答订单", app.TextOf("ZiXunOrderList/TitleBar/title"));
        Assert.Equal(1, Sent("POST ds/GetOrders UId=1&OTypeId=1"));
        // 张大师's part (the robot has no order): the hot question left on the pay page is listed unpaid, the one paid goes on
        string number = "HD" + DateTime.Now.ToString("yyyyMMdd");
        Assert.Equal("订单号：" + number + "001 未付款 我何时能遇到正缘？ 张大师 ￥20", string.Join(" ", new[] { 0, 1, 4, 5, 7 }.Select(i => app.TextOf(number + "001/" + i))));
        Assert.Equal("进行中 我和他合适吗", app.TextOf(number + "002/1") + " " + app.TextOf(number + "002/4"));
        // 张大师 (master 70, same server) opens it from his desk: a question's chat
        app.LoggedIn(70).Start().TapShown("NavigationBar/wode", "Content/DaShiRuZhu", "Content/" + number + "002");
        Assert.Equal("互动问答详情", app.TextOf("ZiXunChatPage/TitleBar/title"));
    }

    [Fact]
    public void CustomerServiceChatAndNotices()
    {
        using var app = App();
        app.TapShown("NavigationBar/zixun", "ZiXunMianBan/TitleBar/kefu");
        Assert.Equal("您好，有什么可以帮您？", app.TextOf("other(Clone)/1/0"));
        app.Type(app.PathOf("SendMsg/InputField"), "如何充值");
        app.TapShown("SendMsg/Send");
        Assert.Equal("如何充值", app.TextOf("mine(Clone)/0/0"));
        // The customer-service room key is 1_ plus the user id: 1_1 here, and 1_2 for user 2
        // below.
        Assert.Equal(1, Sent("CHAT 1/1 {\"0\":1,\"1\":\"1_1\",\"2\":\"如何充值\""));
        app.TapShown("KeFuChatPage/TongZhi");
        Assert.Equal("欢迎使用万年历", app.TextOf("ScrollViewTongZhi/Viewport/Content/Item(Clone)/0"));
        // 小王's 客服 room, new on the server: the customer service's reply shows with its sender
        app.LoggedIn(2).Start().TapShown("NavigationBar/zixun", "ZiXunMianBan/TitleBar/kefu");
        Say(app, 99, "1_2", "KeFu", "请在钱包页充值");
        WaitFor(app, "text=\"请在钱包页充值\"");
        // The reply's line in the dump must sit under other(Clone), the incoming side.
        Assert.Contains("ScrollViewKeFu/Viewport/Content/other(Clone)", app.Show().Split('\n').First(l => l.Contains("请在钱包页充值")));
    }

    [Fact]
    public void BountyPostWithCategoryPersonTierAndPrivacy()
    {
        using var app = App();
        app.TapShown("NavigationBar/zixun", "Content/XuanShang");
        // The bounty list is read once on entry.
        Assert.Equal(1, Sent("POST xs/GetTieZiList UId=1"));
        app.TapShown("XuanShangPage/FaTieTiWen", "Content/PostQuestion");
        // Posting without a category is refused.
        Assert.Equal("请选择您需要咨询的类别", app.TextOf("toast/Text"));
        app.TapShown("Content/AskType", "AskTypeDialog/ScrollView/Viewport/Content/item(Clone)[1]");
        Assert.Equal("1.已选择：<color=black>事业</color>", app.TextOf("AskType/Text"));
        app.Type(app.PathOf("Content/AskInfo"), "明年能升职吗");
        const string F = "Bottom/FaTieTiWen/", D = F + "ChooseGongNongLi(Clone)/";
        app.TapShown("TitleBar/Add", "gender/Woman");
        app.Type(app.PathOf("PersonInfo/name/InputField"), "李华");
        app.TapShown("WarmAlert/Save");
        // Saving a person without a birth time is refused.
        Assert.Equal("请选择您的出生时间！", app.TextOf("toast/Text"));
        app.TapShown("PersonInfo/birthdate");
        app.PickDate(D, 1990, 5, 1);
        app.TapShown("PersonInfo/birthplace");
        app.ChoosePlace(F, 0);
        app.TapShown("WarmAlert/Save");
        Assert.Equal("添加成功", app.TextOf("toast/Text"));
        // Woman is XB=2 and a solar date is SFNL=0; place index 0 gives the codes 11, 1101 and
        // 110101. A time follows the date, hence StartsWith together with EndsWith.
        lock (log) Assert.Contains(log, l => l.StartsWith("POST xs/AddCeShiDuiXiang UID=1&XM=%E6%9D%8E%E5%8D%8E&XB=2&CSRQ=1990-5-1 ") && l.EndsWith("&SFNL=0&CSDD1BM=11&CSDD2BM=1101&CSDD3BM=110101&CSDD1MC=北京市&CSDD2MC=北京市&CSDD3MC=东城区"));
        app.TapShown("TitleBar/Add", "gender/Man", "PersonInfo/birthdate");
        // The wheels start at today, so these relative scrolls land on 1990-05-01 whatever the
        // current date. With 农历 chosen, the request carries 1990-4-7 and SFNL=1 instead.
        app.Scroll(D + "GongLiData/ScrollViewYear", 1990 - DateTime.Now.Year);
        app.Scroll(D + "GongLiData/ScrollViewMonth", 5 - DateTime.Now.Month);
        app.Scroll(D + "GongLiData/ScrollViewDay", 1 - DateTime.Now.Day);
        app.TapShown("Type/nongli", "Operation/GainData", "PersonInfo/birthplace");
        app.ChoosePlace(F, 2);
        app.TapShown("WarmAlert/Save");
        lock (log) Assert.Contains(log, l => l.StartsWith("POST xs/AddCeShiDuiXiang UID=1&XM=%E6%9D%8E%E5%8D%8E&XB=1&CSRQ=1990-4-7 ") && l.EndsWith("&SFNL=1&CSDD1BM=44&CSDD2BM=4401&CSDD3BM=440104&CSDD1MC=广东省&CSDD2MC=广州市&CSDD3MC=越秀区"));
        // New persons take ids 6 and 7; id 5 is an existing one, deleted next.
        Assert.Equal("李华  女  北京市北京市东城区", app.TextOf("InfoList/6/info"));
        Assert.Equal("李华  男  广东省广州市越秀区", app.TextOf("InfoList/7/info"));
        app.TapShown("InfoList/5", "option/delete");
        Assert.Equal(1, Sent("POST xs/DeleteCeShiDuiXiang UID=1&ID=5"));
        Assert.DoesNotContain("InfoList/5", app.Show());
        // Privacy cannot be toggled before a reward level is set.
        app.TapShown("InfoList/6", "option/choose", "SetPrivacy/Toggle");
        Assert.Equal("请选择需要悬赏的金额", app.TextOf("toast/Text"));
        // Level item 2 is 50元, and privacy stays on, so the post sends SFYS=1 and JBLBID=2.
        app.TapShown("Content/SetMoney", "Center/item(Clone)[2]", "SetPrivacy/Toggle", "Content/PostQuestion");
        Assert.Equal("3.悬赏  50元", app.TextOf("SetMoney/Text"));
        Assert.Equal(1, Sent("POST xs/AddTieZiWenTi UId=1&CSDXID=6&ZXLB=2&NR=%E6%98%8E%E5%B9%B4%E8%83%BD%E5%8D%87%E8%81%8C%E5%90%97&TP=&SFYS=1&JBLBID=2&"));
        Assert.Equal("余额不足，购买未完成", app.TextOf("toast/Text"));
        // a level without privacy turns the privacy chosen under the 50 one off
        app.TapShown("Content/SetMoney", "Center/item(Clone)[1]", "Content/PostQuestion");
        Assert.Equal(1, Sent("POST xs/AddTieZiWenTi UId=1&CSDXID=6&ZXLB=2&NR=%E6%98%8E%E5%B9%B4%E8%83%BD%E5%8D%87%E8%81%8C%E5%90%97&TP=&SFYS=0&JBLBID=1&"));
    }

    [Fact]
    public void FollowedMasterIsInFavouritesUntilUnfollowed()
    {
        using var app = App();
        // user 1 follows, then user 2, then user 1 looks
        foreach (int next in new[] { 2, 1 })
        {
            app.TapShown("NavigationBar/zixun", "Content/JiShiZiXun");
            app.Tap(Tiles + "2(Clone)[0]");
            app.TapShown("TypeDialog/bg/Find", "Content/item(Clone)[0]", "DaShiDetail/GuanZhu", "DaShiDetail/TitleBar/back", "DaShiList/TitleBar/back", "FindDaShi/TitleBar/back");
            app.LoggedIn(next).Start();
        }
        app.TapShown("NavigationBar/wode", "Content/ShouCang");
        // 张大师's 35 followers and these two: user 1's favourites show him as he is now
        Assert.Equal("37关注", app.TextOf("item(Clone)/0/10/1"));
        app.TapShown("ShouCangPage/ScrollView/Viewport/Content/item(Clone)");
        Assert.Equal("从业八年，擅长八字命理", app.TextOf("Center/JianJie"));
        Assert.Equal("已关注", app.TextOf("DaShiDetail/GuanZhu/1"));
        app.TapShown("DaShiDetail/GuanZhu", "DaShiDetail/TitleBar/back", "ShouCangPage/TitleBar/back", "Content/ShouCang");
        Assert.DoesNotContain("item(Clone)", app.Show());
        // opening a master already followed posts nothing: one request to follow, one to unfollow
        Assert.Equal(new[] { "POST ds/FollowMaster UId=1&MId=7&FollowId=0", "POST ds/FollowMaster UId=1&MId=7&FollowId=5" }, log.Where(l => l.StartsWith("POST ds/FollowMaster UId=1")));
    }

    [Fact]
    public void ApplyToBeAMasterThenUnderReview()
    {
        using var app = App();
        // Applying posts once, toasts, and returns to MainPage; the same entry then opens the
        // review page.
        app.TapShown("NavigationBar/wode", "Content/DaShiRuZhu", "DaShiRuZhuPage/Apply");
        Assert.Equal(1, Sent("POST ds/MasterApply UId=1"));
        Assert.Equal("申请已提交，请等待审核", app.TextOf("toast/Text"));
        Assert.Equal("MainPage", app.Screen);
        app.TapShown("Content/DaShiRuZhu");
        Assert.Equal("DaShiShenHePage", app.Screen);
    }

    [Fact]
    public void MasterDeskOrdersTakingAndChat()
    {
        // 小王's 11 paid orders (kept once he has read them) are on 张大师's desk, the oldest on page 2, and each tab
        using var app = App(2, paidOrders: true, ended: 8);
        app.TapShown("NavigationBar/zixun", "Order/ZiXun");
        app.LoggedIn(70).Start().TapShown("NavigationBar/wode", "Content/DaShiRuZhu");
        Assert.Equal("进行中", app.TextOf("ZX20261213001/1"));
        // With eleven orders, the oldest, ZX20260901008, shows only after LoadMore. On the
        // master's desk, an ended order not yet settled reads 未结单.
        app.TapShown("Content/LoadMore(Clone)");
        Assert.Equal("未结单", app.TextOf("ZX20260901008/1"));
        app.TapShown("Founction/yiwancheng");
        Assert.Equal("未结单", app.TextOf("ZX20261101003/1"));
        Assert.DoesNotContain("ZX20261201002", app.Show());
        // he settles the ended one (its chat's 结单): read again, it is 已结单
        app.TapShown("Content/ZX20261101003", "TitleBar/finish", "PopupWindow(Clone)/0/2/0", "ZiXunChatPage/TitleBar/back", "Founction/quanbu");
        Assert.Equal("已结单", app.TextOf("ZX20261101003/1"));
        // kaiguan1 turns the question switch off, so the post sends IsHd=False and IsZx=True.
        app.TapShown("TitleBar/Setting", "function/ShiFouJieDan", "Type/kaiguan1", "Operation/Sure");
        Assert.Equal(1, Sent("POST ds/MasterEditOrderTaking IsHd=False&IsZx=True&UId=70"));
        app.TapShown("Founction/jinxingzhong", "Content/ZX20261201002");
        Assert.Equal("ZiXunChatPage", app.Screen);
        Assert.Equal("小王", app.TextOf("PersonInfo/Name"));
        app.Type(app.PathOf("SendMsg/InputField"), "请把八字发我");
        app.TapShown("SendMsg/Send");
        Assert.Equal(1, Sent("CHAT 1/1 {\"0\":70,\"1\":\"ZX20261201002\",\"2\":\"请把八字发我\""));
        // 我的 reads the setting back: the other switch turned, it is sent on
        app.TapShown("ZiXunChatPage/TitleBar/back", "DaShiJieDanPage/TitleBar/back", "NavigationBar/wode", "Content/DaShiRuZhu", "TitleBar/Setting", "function/ShiFouJieDan", "Type/kaiguan2", "Operation/Sure");
        Assert.Equal(1, Sent("POST ds/MasterEditOrderTaking IsHd=True&IsZx=True&UId=70"));
        // user 1, on the same server: 张大师 takes no consultation
        app.LoggedIn(1).Start().TapShown("NavigationBar/zixun", "Type/typeitem(Clone)[1]");
        Assert.Equal("张大师今日订单已满", app.TextOf("DaShiList/ScrollView/Viewport/Content/item(Clone)/1"));
    }

    [Fact]
    public void ServicePricesAddEditDelete()
    {
        using var app = App(70);
        app.TapShown("NavigationBar/wode", "Content/DaShiRuZhu", "TitleBar/Setting", "function/FuWuDingJia");
        // daixuan item 3 is the category being added; Sure with no price set is refused.
        app.TapShown("daixuan/Viewport/Content/3", "AddFuWu/Operation/Sure");
        Assert.Equal("请选择价格", app.TextOf("toast/Text"));
        // Price item 1 gives the consultation price, and the typed 30 gives the question price.
        // They are posted as ZxPrice=168 and HdPrice=30 for QTypeId=3.
        app.TapShown("Type/SetPrice1", "Price/Item(Clone)[1]", "SetPriceDialog/Operation/Sure", "Type/SetPrice2");
        app.Type(app.PathOf("ZiDingYi/InputPrice"), "30");
        app.TapShown("SetPriceDialog/Operation/Sure", "AddFuWu/Operation/Sure");
        Assert.Equal(1, Sent("POST ds/MasterAddPrice MasterId=7&QTypeId=3&ZxPrice=168&HdPrice=30"));
        Assert.Equal("￥30", app.TextOf("yixuan/Viewport/Content/3/5"));
        // Revising selected item 1 sets its consultation price to 168 as well.
        app.TapShown("yixuan/Viewport/Content/1", "Popup/revise", "ReviseFuwu/Operation/Sure", "Type/SetPrice1", "Price/Item(Clone)[1]", "SetPriceDialog/Operation/Sure", "AddFuWu/Operation/Sure");
        Assert.Equal("￥168", app.TextOf("yixuan/Viewport/Content/1/4"));
        // Deleting selected item 2 puts 事业 back among the unselected categories.
        app.TapShown("yixuan/Viewport/Content/2", "Popup/delete", "ReviseFuwu/Operation/Sure");
        Assert.Equal("删除成功", app.TextOf("toast/Text"));
        Assert.Equal("事业", app.TextOf("daixuan/Viewport/Content/2/1"));
        // user 1, on the same server: 张大师 is out of the 事业 list, in the 婚恋 one at the price set, and his detail lists the prices set
        app.LoggedIn(1).Start().TapShown("NavigationBar/zixun", "Type/typeitem(Clone)[0]");
        Assert.DoesNotContain("张大师", app.Show());
        app.TapShown("DaShiList/TitleBar/back", "Type/typeitem(Clone)[1]");
        Assert.Equal("￥168", app.TextOf("Content/item(Clone)/0/6"));
        app.TapShown("DaShiList/ScrollView/Viewport/Content/item(Clone)");
        Assert.Equal("婚恋 ￥168/次", app.TextOf("project(Clone)[0]/2") + " " + app.TextOf("project(Clone)[0]/3"));
        Assert.Equal("风水 ￥168/次", app.TextOf("project(Clone)[1]/2") + " " + app.TextOf("project(Clone)[1]/3"));
        Assert.DoesNotContain("project(Clone)[2]", app.Show());
    }
}
