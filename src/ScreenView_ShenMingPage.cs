using BDFramework.ScreenView;
using BDFramework.UI;
using BDFramework.Mgr;
using BDFramework.Net;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 声明这个IScreenView 对应的资源绑定代码，
/// </summary>
[ScreenView("ShenMingPage", false)]
public class ScreenView_ShenMingPage : IScreenView
{
    /// <summary>
    /// This creates the listener on the NetData channel when the instance is built.
    /// </summary>
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        // This unloads the window on exit, so it is rebuilt on the next entry.
        UIManager.instance.UnLoadWindows((int) WinEnum.ShenMingPage);
    }

    /// <summary>
    /// With IsLoadPage false the deity catalogue window is only preloaded into the cache.
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        //UI层
        UIManager.instance.LoadWindows((int) WinEnum.ShenMingPage, true); //加入缓存池、&缓预加载
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int) WinEnum.ShenMingPage, true, UILayer.Bottom); //打开页面
        }

        Debug.Log("进入  ShenMingPage");
    }

    public void ScreenViewCodeBinding()
    {
    }
}
