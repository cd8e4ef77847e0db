/*
 * Defines the screen view for the DaShiShenHePage window. BeginInit loads the window through
 * UIManager and shows it on the bottom layer only when IsLoadPage is true. BeginExit clears IsLoad
 * and unloads the window. Its code-binding hook registers no handlers.
 */
using UnityEngine;
using BDFramework.UI;
using BDFramework.ScreenView;
using BDFramework.Mgr;

[ScreenView("DaShiShenHePage", false)]
public class ScreenView_DaShiShenHePage : IScreenView
{
    #region 基类代码

    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        //Manager
        UIManager.instance.UnLoadWindows((int)WinEnum.DaShiShenHePage);
    }
    /// <summary>
    /// 初始化View
    /// </summary>
    /// <param name="IsLoadPage">是否加载Page</param>
    public void BeginInit(bool IsLoadPage = true)
    {
        //Manager初始化
        this.IsLoad = IsLoadPage;
        // The window is loaded even when IsLoadPage is false; only showing it is skipped.
        UIManager.instance.LoadWindows((int)WinEnum.DaShiShenHePage, true);
        //首次加载显示
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.DaShiShenHePage, true, UILayer.Bottom);
        }
    }

    #endregion

    #region 代码绑定

    /// <summary>
    /// 代码绑定
    /// </summary>
    public void ScreenViewCodeBinding()
    {

    }

    #endregion
}
