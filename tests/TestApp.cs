using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program as the player starts it, against the server stand-in in-process on a free loopback
/// port with this test's own data folder and a fresh APP_DATA.
/// </summary>
public sealed class TestApp : IDisposable
{
    public readonly StandInServer Server = new StandInServer();
    public readonly string Data;
    public readonly string AppData;
    /// <summary>The request lines the server got ("POST name form", "GET name", "CHAT op/sub ...").</summary>
    public readonly List<string> Requests = new List<string>();

    public static string Root
    {
        get
        {
            var d = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "Hotfix.slnx"))) d = d.Parent;
            return d.FullName;
        }
    }

    /// <summary>
    /// Sample data copied, then the test's own replies written with Reply before Start.
    /// </summary>
    public TestApp()
    {
        string tmp = Path.Combine(Path.GetTempPath(), "hotfix-test-" + Guid.NewGuid().ToString("N"));
        Data = Path.Combine(tmp, "data");
        AppData = Path.Combine(tmp, "appdata");
        Copy(Path.Combine(Root, "stubs", "Server", "data"), Data);
        Directory.CreateDirectory(AppData);
        Server.Log = s => { lock (Requests) Requests.Add(s); };
        for (int k = 0; ; k++)
        {
            // The chat relay takes the next port too, which another socket may hold: try again.
            try { Server.Start(StandInServer.FreePort(), Data); break; }
            catch (Exception) when (k < 5) { Server.Stop(); }
        }
        Environment.SetEnvironmentVariable("SERVER_URL", "http://127.0.0.1:" + Server.Port + "/");
        Environment.SetEnvironmentVariable("APP_DATA", AppData);
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }

    /// <summary>
    /// Stores the reply for an API name (and, with a key such as "year=2026,month=12", for those parameters).
    /// </summary>
    public TestApp Reply(string api, int code, object data, string message = "", string key = null)
    {
        string file = key == null ? Path.Combine(Data, "api", api + ".json") : Path.Combine(Data, "api", api, key + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        string returnData = data as string ?? JsonSerializer.Serialize(data);
        File.WriteAllText(file, JsonSerializer.Serialize(new { ReturnCode = code, ReturnData = returnData, ReturnMessage = message }));
        return this;
    }

    /// <summary>
    /// PlayerPrefs before the start (e.g. the user agreement already accepted).
    /// </summary>
    public TestApp Prefs(object prefs)
    {
        File.WriteAllText(Path.Combine(AppData, "PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
        return this;
    }

    /// <summary>
    /// PlayerPrefs of a user who accepted the agreement and is logged in.
    /// </summary>
    public TestApp LoggedIn(int userId = 1)
    {
        return Prefs(new { ISAgreeService = 1, IsLogin = 1, UserId = userId });
    }

    /// <summary>
    /// The picture the camera/album stand-in hands back (PHOTO_FILE): a small PNG in APP_DATA.
    /// </summary>
    public TestApp Photo()
    {
        string photo = Path.Combine(AppData, "photo.png");
        File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAGCAIAAABrW6giAAAAEElEQVR4nGP4z8AARwyUcgC8uxfpKCcwxAAAAABJRU5ErkJggg=="));
        Environment.SetEnvironmentVariable("PHOTO_FILE", photo);
        return this;
    }

    /// <summary>
    /// The player's start, with the app's per-process state as a fresh process has it.
    /// </summary>
    public TestApp Start()
    {
        typeof(UserData).GetField("i", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        typeof(Window_BaZiPaiPan).GetField("chooseGongLiNongLi", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Window_ZiXunChatPage._thisPage = null;
        Window_KeFuChatPage._thisPage = null;
        NetMessage.chatRoomMessageKeys.Clear();
        MasterHelper.Master_QuestionTypes = null;
        Player.Start();
        return this;
    }

    public string Show()
    {
        return Player.Show();
    }

    public string Do(string command)
    {
        return Player.Command(command);
    }

    public string Tap(string path)
    {
        string r = Player.Command("tap " + path);
        Assert.StartsWith("tapped", r);
        return r;
    }

    /// <summary>
    /// Taps, in turn, the first shown path ending with each tail.
    /// </summary>
    public void TapShown(params string[] tails)
    {
        foreach (var tail in tails) Tap(PathOf(tail));
    }

    /// <summary>
    /// On the 首页 tab, taps the entry at this path under the home panel's content.
    /// </summary>
    public TestApp OpenFromHomeTab(string entry)
    {
        Tap("Bottom/MainPage/NavigationBar/shouye");
        Tap("Bottom/MainPage/ShouYeMianBan/ScrollView/Viewport/Content/" + entry);
        return this;
    }

    public string Type(string path, string text)
    {
        string r = Player.Command("type " + path + " " + text);
        Assert.StartsWith("typed", r);
        return r;
    }

    public string Scroll(string path, int n)
    {
        string r = Player.Command("scroll " + path + " " + n);
        Assert.StartsWith("scrolled", r);
        return r;
    }

    /// <summary>
    /// On the date picker at this path (its 公历 wheels open on today), turns year, month and day to a date and confirms (unless not to).
    /// </summary>
    public void PickDate(string picker, int y, int m, int d, bool confirm = true)
    {
        var now = DateTime.Now;
        foreach (var (wheel, n) in new[] { ("Year", y - now.Year), ("Month", m - now.Month), ("Day", d - now.Day) })
            Scroll(picker + "GongLiData/ScrollView" + wheel, n);
        if (confirm) Tap(picker + "Operation/GainData");
    }

    /// <summary>
    /// On the date picker at this path, the 公历 date turned to, then its 农历 tab at this hour, confirmed.
    /// </summary>
    public void PickLunar(string picker, int y, int m, int d, int hour)
    {
        PickDate(picker, y, m, d, false);
        Tap(picker + "Type/nongli");
        Scroll(picker + "NongLiData/ScrollViewHour", hour - DateTime.Now.Hour);
        Tap(picker + "Operation/GainData");
    }

    /// <summary>
    /// On the place picker under this page: 中国, the province at this index, its first city and first county.
    /// </summary>
    public void ChoosePlace(string page, int province)
    {
        const string Item = "ScrollView/Viewport/Content/Item(Clone)";
        Tap(page + "Country/" + Item);
        Tap(page + "Province/" + Item + "[" + province + "]");
        foreach (var level in new[] { "City/", "Counties/" })
            Tap(Show().Split('\n').First(l => l.StartsWith(page + level + Item)).Split(' ')[0]);
    }

    /// <summary>
    /// The first path that show prints ending with this tail (e.g. "NavigationBar/wode").
    /// </summary>
    public string PathOf(string tail)
    {
        var line = Show().Split('\n').FirstOrDefault(l => l.Split(' ')[0].EndsWith(tail));
        Assert.True(line != null, "not shown: " + tail);
        return line.Split(' ')[0];
    }

    /// <summary>
    /// The whole text shown at the first path ending with this tail (quotes in it too).
    /// </summary>
    public string TextOf(string tail)
    {
        var line = Show().Split('\n').FirstOrDefault(l => l.Split(' ')[0].EndsWith(tail) && l.Contains(" text=\""));
        Assert.True(line != null, "no text at: " + tail);
        return Player.Existing<UnityEngine.UI.Text>(Player.Resolve(line.Split(' ')[0])).text;
    }

    public string Screen
    {
        get { return BDFramework.ScreenView.ScreenViewManager.instance.MainLayer.Current; }
    }

    public void Dispose()
    {
        Server.Stop();
    }
}
