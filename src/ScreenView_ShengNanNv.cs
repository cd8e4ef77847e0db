/*
 * Registers a screen view that, on entry, loads the ShengNanNv window into the UI manager's cache
 * and shows it on the bottom layer unless only preloading is asked for. On exit it clears IsLoad
 * and unloads the window.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using BDFramework.Mgr;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 声明这个IScreenView 对应的资源绑定代码，
/// </summary>
[ScreenView("ShengNanNv", false)]
public class ScreenView_ShengNanNv : IScreenView
{
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int) WinEnum.ShengNanNv);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        //UI层
        UIManager.instance.LoadWindows((int) WinEnum.ShengNanNv, true); //加入缓存池、&缓预加载
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int) WinEnum.ShengNanNv, true, UILayer.Bottom); //打开页面
        }

        Debug.Log("进入  ShengNanNv");
    }

    public void ScreenViewCodeBinding()
    {
    }
}
