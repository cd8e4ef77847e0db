/*
 * Drives the app through TestApp to check two things: each bottom navigation tab shows only its
 * own panel, and starting the app copies the Android art bundles and config from Data into AppData
 * byte for byte.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class NetTests
{
    [Fact]
    public void LoggedInTabsSwitchPanels()
    {
        using var app = new TestApp().LoggedIn().Start();
        var panels = new Dictionary<string, string> { { "shouye", "ShouYeMianBan" }, { "zixun", "ZiXunMianBan" }, { "qiming", "QiMingBan" }, { "wode", "WoDeMianBan" }, { "wannianli", "WanNianLiBan" } };
        foreach (var tab in panels)
        {
            app.Tap("Bottom/MainPage/NavigationBar/" + tab.Key);
            var lines = app.Show().Split('\n');
            // Of all five panels, only the tapped tab's may appear in the shown tree, so a panel
            // left over from an earlier tab fails the equality.
            Assert.Equal(new[] { tab.Value }, panels.Values.Where(p => lines.Contains("Bottom/MainPage/" + p)));
        }
    }

    [Fact]
    public void StartDownloadsTheAssetBundlesAndConfig()
    {
        using var app = new TestApp().Start();
        string art = Path.Combine("AssetBundles", "main", "android", "Art");
        foreach (var f in new[] { "Config.json", "ui.unity3d", "font.unity3d" })
            Assert.Equal(File.ReadAllBytes(Path.Combine(app.Data, art, f)), File.ReadAllBytes(Path.Combine(app.AppData, art, f)));
    }
}
