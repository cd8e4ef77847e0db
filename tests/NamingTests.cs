using System.Linq;
using Xunit;

public class NamingTests
{
    const string Form = "Bottom/MainPage/QiMingBan/ScrollView/Viewport/Content/";
    const string List = "Bottom/QiMingList/ScrollView/Viewport/Content/";

    static TestApp Open(string surname, string zishu, string dingzi = null, string sql = null)
    {
        var app = new TestApp().LoggedIn().Start();
        if (sql != null) using (var db = new SQLiteHelper()) db.ExecuteQuery(sql);
        app.Tap("Bottom/MainPage/NavigationBar/qiming");
        app.Type(Form + "xingshi", surname);
        app.Tap(Form + "shengri");
        app.Tap("Bottom/MainPage/ChooseGongNongLi(Clone)/Operation/GainData");
        app.Tap(Form + "zishu/" + zishu);
        if (dingzi != null) app.Type(Form + "dingzi", dingzi);
        app.Tap(Form + "toqiming");
        return app;
    }

    /// <summary>Seconds of frames, so that the toasts already shown have gone.</summary>
    static void Wait(int seconds)
    {
        Player.RunUntilIdle(seconds);
    }

    [Fact]
    public void FormRefusesUnknownSurnameAndCharacterThenListsNamesWithTheFixedOne()
    {
        using var app = Open("欧", "shuang");
        Assert.Equal("MainPage", app.Screen);
        Assert.Equal("\"欧\"字尚未加入字典，或不是姓氏，请选择其他姓氏！", app.TextOf("toast/Text"));
        app.Type(Form + "xingshi", "李");
        app.Type(Form + "dingzi", "鑫");
        app.Tap(Form + "toqiming");
        Assert.Equal("\"鑫\"字尚未加入字典，或不适用起名，请选择其他字！", app.TextOf("toast/Text"));
        app.Type(Form + "dingzi", "文");
        app.Tap(Form + "toqiming");
        Assert.Equal("QiMingList", app.Screen);
        var names = app.Show().Split('\n').Where(l => l.StartsWith(List + "Item(Clone)") && l.Contains("/name ")).ToList();
        Assert.Equal(10, names.Count);
        Assert.All(names, l => Assert.Matches("text=\"李(文.|.文) ", l));
        // the 定字 cleared: the next search is not held to it
        app.Tap("Bottom/QiMingList/TitleBar/back");
        // (王: the list waits for a full first page, as in the next test; 文 is never
        // among 王's candidates, its initial w being in 王's own initial group, so only a kept 定字 puts it in a name)
        app.Type(Form + "xingshi", "王");
        app.Type(Form + "dingzi", "");
        app.Tap(Form + "toqiming");
        Assert.Contains(app.Show().Split('\n'), l => l.StartsWith(List + "Item(Clone)") && l.Contains("/name text=\"王") && !l.Contains("文"));
    }

    static int Passed(TestApp app) => int.Parse(app.TextOf("explan/num").Split('有', '个')[1]);

    [Fact]
    public void ListShowsTenNamesWithDetailAndMorePagesNeedPayment()
    {
        using var app = Open("王", "shuang");
        Assert.Equal("QiMingList", app.Screen);
        Assert.DoesNotContain("Bottom/QiMingList/Pay", app.Show());
        Assert.StartsWith("第1页/共", app.TextOf("QiMingList/PageCount"));
        Wait(40);
        // the page count follows the names that have passed the filter
        int passed = Passed(app);
        Assert.Equal($"第1页/共{(passed + 9) / 10}页", app.TextOf("QiMingList/PageCount"));
        Assert.Equal(10, app.Show().Split('\n').Count(l => l.StartsWith(List + "Item(Clone)") && l.Contains("/name text=\"王")));
        string name = app.TextOf(List + "Item(Clone)[1]/name").Split(' ')[0];
        app.Tap(List + "Item(Clone)[1]");
        Assert.Equal(name, app.TextOf("QiMingDetail(Clone)/ScrollView/Viewport/Content/Info/name"));
        Assert.Equal("性别：男", app.TextOf("Content/Info/xingbie"));
        Assert.Contains("名字笔画数为", app.TextOf("Content/BiHua"));
        app.Tap("Bottom/QiMingList/QiMingDetail(Clone)/TitleBar/back");
        app.Tap("Bottom/QiMingList/FuncButton/JiXuChaKan");
        Assert.Equal("该功能需要购买后使用", app.TextOf("QiMingList/Pay/Content"));
        Assert.StartsWith("第1页/", app.TextOf("QiMingList/PageCount"));
        app.Tap("Bottom/QiMingList/Pay/Sure");
        Assert.Equal("WebviewPage", app.Screen);
        app.Tap("Bottom/WebviewPage/TitleBar/back");
        // back from the pay page the list is drawn and filtered anew, from a new shuffle; once fewer than 20 names have
        // passed on the return, the next page has to wait for them
        for (int i = 0; i < 30 && Passed(app) >= 20; i++)
            app.TapShown("FuncButton/JiXuChaKan", "Pay/Sure", "WebviewPage/TitleBar/back");
        app.Server.MarkPaid("qm/GetQiMing");
        app.Tap("Bottom/QiMingList/FuncButton/JiXuChaKan");
        Assert.StartsWith("第2页/", app.TextOf("QiMingList/PageCount"));
        Assert.DoesNotContain("Bottom/QiMingList/Pay/Sure", app.Show());
        for (int i = 0; i < 600 && Passed(app) < 20; i++) Wait(1);
        Wait(1);
        Assert.Equal(20, app.Show().Split('\n').Count(l => l.StartsWith(List + "Item(Clone)") && l.Contains("/name text=\"王")));
        app.TapShown("FuncButton/ShaiXuan", "ShaiXuanBan/fengge/2", "ShaiXuanBan/qiwang/3", "ShaiXuanBan/Sure");
        // 筛选 风格 2, 期望 3: only names of 峰 and 乐 (the characters whose FG holds 2 and QW 3)
        var kept = app.Show().Split('\n').Where(l => l.StartsWith(List + "Item(Clone)") && l.Contains("/name text=")).Select(l => l.Split('"')[1].Split(' ')[0]).OrderBy(n => n, System.StringComparer.Ordinal);
        Assert.Equal("王乐乐 王乐峰 王峰乐 王峰峰", string.Join(" ", kept));
        Assert.Equal("第1页/共1页", app.TextOf("QiMingList/PageCount"));
    }

    [Fact]
    public void ShortlistAddsOnceListsFromMainPageAndDeletes()
    {
        using var app = Open("张", "dan");
        Wait(3);
        string name = app.TextOf(List + "Item(Clone)[1]/name").Split(' ')[0];
        app.Tap(List + "Item(Clone)[1]/beiyong");
        Assert.Equal($"成功将\"{name}\"添加到备选单中。", app.TextOf("toast/Text"));
        Wait(2);
        app.Tap(List + "Item(Clone)[1]/beiyong");
        Assert.Equal($"\"{name}\"您已经添加过。", app.TextOf("toast/Text"));
        app.Tap("Bottom/QiMingList/TitleBar/back");
        app.Tap("Bottom/MainPage/QiMingBan/TitleBar/beixuan");
        const string bx = "Bottom/MainPage/QiMingBeiXuan(Clone)/ScrollView/Viewport/Content/Item(Clone)";
        Assert.StartsWith(name + " ", app.TextOf(bx + "/name"));
        app.Tap(bx);
        Assert.Equal(name, app.TextOf("MainPage/QiMingDetail(Clone)/ScrollView/Viewport/Content/Info/name"));
        app.Tap("Bottom/MainPage/QiMingDetail(Clone)/TitleBar/back");
        app.Tap(bx + "/beiyong");
        Assert.Equal("删除成功", app.TextOf("toast/Text"));
        Assert.DoesNotContain(bx, app.Show());
    }

    [Fact]
    public void SingleNamesFollowTheOneCharacterToneRulesAndSurnameHomophones()
    {
        // The test's own rows: 吴可 (无可) a toned homophone of surname and name; no 4th tone after a
        // 2nd-tone surname in one-character names. Of 吴's 17 single names 可, 浩, 睿, 俊, 若 and 乐 go.
        using var app = Open("吴", "dan", sql: "INSERT INTO LC_T_QM_YouDiaoXieYin VALUES ('吴可','wúkě'); INSERT INTO LC_T_QM_ShengDiao VALUES (1,2,4,0)");
        Wait(3);
        Assert.Equal("比较符合您的名字共有11个：", app.TextOf(List + "explan/num"));
    }

    [Fact]
    public void ShortlistRefusesTheThirtyFirstName()
    {
        using var app = Open("陈", "dan");
        for (int i = 0; i < 30; i++) Assert.Equal(1, DbData.AddBeiXuanDan("陈", "字" + i, "", 1, 1, "", "", "", "", "", ""));
        Wait(3);
        app.Tap(List + "Item(Clone)[1]/beiyong");
        Assert.Equal("您最多往备选单中添加30个名字，您可以前往备选单删除一些之后继续添加。", app.TextOf("toast/Text"));
        app.Tap("Bottom/QiMingList/TitleBar/back");
        app.Tap("Bottom/MainPage/QiMingBan/TitleBar/beixuan");
        Assert.Equal(30, app.Show().Split('\n').Count(l => l.StartsWith("Bottom/MainPage/QiMingBeiXuan(Clone)/ScrollView/Viewport/Content/Item(Clone)") && l.Contains("/name text=")));
    }
}
