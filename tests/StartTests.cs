using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsMainPageAndNavigatesAndBack()
    {
        using var app = new TestApp().Start();
        Assert.Equal("MainPage", app.Screen);
        string show = app.Show();
        Assert.StartsWith("Bottom/MainPage", show);
        Assert.Contains("YongHuXieYi(Clone)/BG/Agree (tap)", show);

        app.TapShown("WanNianLiBan/TitleBar/Setting", "SettingDialog/function/fankui");
        Assert.NotEqual("MainPage", app.Screen);
        Assert.DoesNotContain("Bottom/MainPage", app.Show().Split('\n')[0]);

        Assert.True(CommonUtil.BackPage());
        Assert.Equal("MainPage", app.Screen);
        Assert.StartsWith("Bottom/MainPage", app.Show());
    }
}
