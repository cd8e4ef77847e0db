/*
 * Drives the WebviewPage window. BeginInit loads it, shows it only when IsLoadPage is true and
 * logs entry, and BeginExit unloads it. The listener field is created but nothing binds to it
 * here.
 */
using BDFramework.UI;
using UnityEngine;
using BDFramework.ScreenView;

/// <summary>
/// ScreenView_WebviewPage
/// 视图
/// Tip:唯一代码不能省
/// </summary>
[ScreenView(("WebviewPage"), false)]
public class ScreenView_WebviewPage : IScreenView
{
    protected DataListenerService listener = DataListenerServer.Create("NetData");

    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    /// <summary>
    /// 加载界面
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.WebviewPage);

        if (IsLoadPage)
        {
            // Window_WebviewPage.Init reads UserData.WebViewTitle and WebViewUrl, so callers set
            // both before navigating here, as Window_TuiGuangPage does.
            UIManager.instance.ShowWindow((int)WinEnum.WebviewPage);
        }
        Debug.Log("进入  WebviewPage");
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.WebviewPage);
    }

    public void ScreenViewCodeBinding()
    {
    }
}
