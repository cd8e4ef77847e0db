using System.Linq;
using EvtaNorSDK;
using UnityEngine;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Path prefixes of the phone login form, the phone-binding form and the personal settings
    /// page, joined to field names below.
    /// </summary>
    const string P = "Bottom/LoginRegisterPage/type/", B = "Bottom/BindingPhone/type/", S = "Bottom/PersonalSetting/";

    [Fact]
    public void PhoneLoginRefusesEmptyFieldsThenStoresTheUser()
    {
        // The Login reply is stored only for this phone key, so the login answers with code 0 and
        // user id 7, and GetUserInfo is later asked for UId=7. The ISAgreeService preference skips
        // the agreement prompt.
        using var app = new TestApp().Reply("Login", 0, 7, key: "Telephone=13800000000").Prefs(new { ISAgreeService = 1 }).Start();
        // This is the same list that the server log appends to, not a copy, so later Find calls
        // see requests sent after this line.
        var sent = app.Requests;
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Equal("LoginRegisterPage", app.Screen);
        app.Tap(P + "yanzhengma/getYanZheng");
        Assert.Equal("手机号不能为空", app.TextOf("toast/Text"));
        app.Type(P + "phone/Input/InputField", "13800000000");
        app.Tap(P + "register");
        // With a phone but no picture code, register stops at the picture check before any SMS
        // code check.
        Assert.Equal("图形码不能为空", app.TextOf("toast/Text"));
        app.Type(P + "picture/InputField", "ab12");
        // The area-code list opens here. Picking its second item is what puts QuHao=%2B852 (a
        // URL-encoded +852) into the SMS request.
        app.Tap(P + "phone/Input/QuHao");
        app.TapShown("Content/item(Clone)[1]");
        app.Tap(P + "yanzhengma/getYanZheng");
        Assert.Equal("119s后获取", app.TextOf("getYanZheng/Text"));
        Assert.Contains("QuHao=%2B852", sent.Find(r => r.StartsWith("POST GetSmsCode")));
        app.Tap(P + "register");
        // Register without an SMS code sends no Login request at all.
        Assert.DoesNotContain(sent, r => r.StartsWith("POST Login"));
        app.Type(P + "yanzhengma/InputField", "123456");
        app.Type(P + "yaoqingma/InputField", "AB+12");
        app.Tap(P + "register");
        // The invite code goes out as FatherId with its '+' URL-encoded, and NickName is sent
        // empty for a phone login.
        Assert.Contains("&NickName=&FatherId=AB%2B12&", sent.Find(r => r.StartsWith("POST Login")));
        Assert.Equal("MainPage", app.Screen);
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Contains("POST GetUserInfo UId=7", sent);
    }

    [Fact]
    public void CodeTwoLeadsToBindingPhoneWhichLogsIn()
    {
        using var app = new TestApp().Prefs(new { ISAgreeService = 1 }).Start();
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        // WECHAT_USER is not set in this test, so tapping WeChat leaves the login form open for
        // the phone flow below.
        app.Tap(P + "way/wechat");
        Assert.Equal("LoginRegisterPage", app.Screen);
        app.Type(P + "phone/Input/InputField", "13900000000");
        app.Type(P + "picture/InputField", "ab+12");
        app.Tap(P + "yanzhengma/getYanZheng");
        // With no area code picked, the form sends +86. The picture code's '+' is encoded as %2B.
        Assert.Contains(app.Requests, r => r.StartsWith("POST GetSmsCode Telephone=13900000000&VerifyCode=ab%2B12&QuHao=%2B86&"));
        app.Type(P + "yanzhengma/InputField", "123456");
        app.Tap(P + "register");
        // Logging in with this phone against the sample data opens BindingPhone rather than
        // returning to MainPage.
        Assert.Equal("BindingPhone", app.Screen);
        Assert.StartsWith("<color=#00DD00>√</color>授权成功", app.TextOf("explain/Text"));
        app.Type(B + "phone/Input/InputField", "13600000000");
        app.Type(B + "picture/InputField", "cd34");
        app.Type(B + "yanzhengma/InputField", "654321");
        app.Type(B + "yaoqingma/InputField", "CD+34");
        app.Tap(B + "next");
        // The binding form's login carries LoginPlatform=1 along with the invite code it was
        // given.
        Assert.Contains("&LoginPlatform=1&NickName=&FatherId=CD%2B34&", app.Requests.Find(r => r.StartsWith("POST Login Telephone=13600000000")));
        Assert.Equal("MainPage", app.Screen);
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Contains("POST GetUserInfo UId=2", app.Requests);
    }

    [Fact]
    public void ThirdPartySignInAsksToBindAPhoneThenLogsTheBoundUserIn()
    {
        using var app = new TestApp().Prefs(new { ISAgreeService = 1 }).Start();
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        System.Environment.SetEnvironmentVariable("WECHAT_USER", "wx-9,微信用户,男,http://icon.example/9.png");
        // Do is used instead of Tap, so the command's reply is not checked to start with "tapped".
        app.Do("tap " + P + "way/wechat");
        System.Environment.SetEnvironmentVariable("WECHAT_USER", null);
        // The gender 男 is sent as Gender=1, and WeChat sign-in is sent as LoginType=1.
        Assert.Contains("&Openid=wx-9&LoginType=1&Gender=1&", app.Requests.Find(r => r.StartsWith("POST Login ")));
        Assert.Equal("BindingPhone", app.Screen);
        // QQ as well; once its openid is bound to a phone, its next sign-in logs that user in.
        app.Tap("Bottom/BindingPhone/TitleBar/back");
        System.Environment.SetEnvironmentVariable("QQ_USER", "qq-7,QQ用户,http://icon.example/7.png,女");
        app.Do("tap " + P + "way/QQ");
        System.Environment.SetEnvironmentVariable("QQ_USER", null);
        Assert.Equal("BindingPhone", app.Screen);
        // Fill is a local function declared further down; C# allows a local function to be called
        // before its declaration.
        Fill(B, "13712345678");
        app.Tap(B + "next");
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.TapShown("LoginRegist/head");
        Assert.Equal("已绑定", app.TextOf("QQNum/bindqq"));
        // The new user shows the head granted (its picture fetched for 我的).
        Assert.Contains("GET 7.png", app.Requests.Skip(app.Requests.IndexOf("POST GetUserInfo UId=1000")));
        app.Tap(S + "FunctionCentent/Exit");
        app.Tap(S + "ExitDialog/ExitAccount");
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        // A phone registered with that user's invite code joins his registered members.
        void Fill(string form, string phone)
        {
            // Every form gets the same picture code and SMS code, so only the phone number changes
            // from call to call.
            foreach (var (field, text) in new[] { ("phone/Input/InputField", phone), ("picture/InputField", "ab12"), ("yanzhengma/InputField", "123456") })
                app.Type(form + field, text);
        }
        Fill(P, "13712340000");
        app.Type(P + "yaoqingma/InputField", "0003E8");
        // The paths are tapped in order, each found anew in the current show output: register,
        // then the 我的 tab, then the head that opens the settings page.
        app.TapShown("type/register", "NavigationBar/wode", "LoginRegist/head");
        // The phone login sends the QQ openid left from before: it binds nothing.
        Assert.Equal("未绑定 未绑定", app.TextOf("QQNum/bindqq") + " " + app.TextOf("WeiXinNum/bindwx"));
        app.Tap(S + "FunctionCentent/NickName");
        // The member renames himself and changes his phone: his inviter's list shows him as he is now, and the old phone registers anew.
        app.Type(S + "NickNameDialog/InputField", "小李");
        app.TapShown("NickNameDialog/Sure", "FunctionCentent/PhoneNum", "BindPhoneDialog/Change");
        Fill(B, "13712341111");
        app.TapShown("BindingPhone/type/next", "BindingPhone/TitleBar/back", "FunctionCentent/Exit", "ExitDialog/ExitAccount", "NavigationBar/wode");
        Fill(P, "13712340000");
        app.TapShown("type/register", "NavigationBar/wode", "LoginRegist/head", "FunctionCentent/Exit", "ExitDialog/ExitAccount", "NavigationBar/wode");
        // The phone that registered with the invite code signs in again here under user id 1002.
        Assert.Contains("POST GetUserInfo UId=1002", app.Requests);
        app.Tap(P + "way/QQ");
        Assert.Equal("MainPage", app.Screen);
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Equal("QQ用户", app.TextOf("LoginRegist/name"));
        app.TapShown("TuiGuang");
        // The promotion page shows the QQ user's own invite code, the same code the member
        // registered with.
        Assert.Equal("0003E8", app.TextOf("UserInfo/num"));
        Assert.Equal("1", app.TextOf("FenSi/Num1"));
        app.TapShown("Content/FenSi");
        Assert.Equal("小李 137****1111", app.TextOf("zcyh/Viewport/Content/Item(Clone)/1") + " " + app.TextOf("zcyh/Viewport/Content/Item(Clone)/2"));
        // QQ unbound, its next sign-in asks to bind a phone again.
        app.TapShown("WoDeYongHu/TitleBar/back", "TuiGuangPage/TitleBar/back", "LoginRegist/head", "FunctionCentent/QQNum", "BindQQDialog/Unbind", "FunctionCentent/Exit", "ExitDialog/ExitAccount", "NavigationBar/wode", "way/QQ");
        Assert.Equal("BindingPhone", app.Screen);
    }

    [Fact]
    public void PersonalSettingRenamesSendsThePhotoChangesThePhoneAndLogsOut()
    {
        // The ReviseNickname reply is written as given because it is already a string. LoggedIn(2)
        // starts as user 2, and Photo supplies the picture returned for the head image.
        using var app = new TestApp().Reply("ReviseNickname", 0, "{NickName}", "昵称已修改").LoggedIn(2).Photo().Start();
        var sent = app.Requests;
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.TapShown("LoginRegist/head");
        Assert.Equal("已绑定", app.TextOf("QQNum/bindqq"));
        app.Tap(S + "FunctionCentent/NickName");
        app.Type(S + "NickNameDialog/InputField", "小明+1");
        app.Tap(S + "NickNameDialog/Sure");
        app.Tap(S + "FunctionCentent/TouXiang");
        // The prefix "POST ReviseHeadIcon UId=2&HeadIcon=" is 35 characters long, so Substring(35)
        // keeps just the encoded image.
        string head = sent.Find(r => r.StartsWith("POST ReviseHeadIcon UId=2&HeadIcon=")).Substring(35);
        // The uploaded head is URL-decoded and then Base64-decoded, and must match save_common.jpg
        // byte for byte.
        Assert.Equal(System.IO.File.ReadAllBytes(app.AppData + "/save_common.jpg"), System.Convert.FromBase64String(System.Net.WebUtility.UrlDecode(head)));
        app.Tap(S + "FunctionCentent/QQNum");
        app.Tap(S + "BindQQDialog/Unbind");
        // QQ unbinding is sent as RelieveType=2.
        Assert.Contains("POST RelieveBindQQWx UId=2&RelieveType=2", sent);
        app.Tap(S + "FunctionCentent/WeiXinNum");
        app.Tap(S + "BindWXDialog/Unbind");
        Assert.Equal("未绑定 未绑定", app.TextOf("QQNum/bindqq") + " " + app.TextOf("WeiXinNum/bindwx"));
        app.Tap(S + "TitleBar/back");
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        Assert.Equal("小明+1", app.TextOf("LoginRegist/name"));
        app.TapShown("LoginRegist/head");
        Assert.Equal("未绑定", app.TextOf("QQNum/bindqq"));
        app.Tap(S + "FunctionCentent/PhoneNum");
        app.Tap(S + "BindPhoneDialog/Change");
        app.Type(B + "phone/Input/InputField", "13700000000");
        app.Type(B + "picture/InputField", "cd34");
        app.Tap(B + "yanzhengma/getYanZheng");
        // FindLast picks the SMS request from the binding form, not one sent earlier, and shows it
        // defaults to +86.
        Assert.Contains("QuHao=%2B86&", sent.FindLast(r => r.StartsWith("POST GetSmsCode")));
        app.Type(B + "yanzhengma/InputField", "654321");
        app.Tap(B + "next");
        Assert.Equal("手机号已更换", app.TextOf("toast/Text"));
        app.Tap("Bottom/BindingPhone/TitleBar/back");
        app.Tap(S + "TitleBar/back");
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        app.TapShown("LoginRegist/head");
        Assert.Equal("13700000000", app.TextOf("PhoneNum/phone"));
        app.Tap(S + "FunctionCentent/Exit");
        app.Tap(S + "ExitDialog/ExitAccount");
        Assert.Equal("MainPage", app.Screen);
        app.Tap("Bottom/MainPage/NavigationBar/wode");
        // After logging out, the 我的 tab opens the login page instead of the user's page.
        Assert.Equal("LoginRegisterPage", app.Screen);
    }
}
