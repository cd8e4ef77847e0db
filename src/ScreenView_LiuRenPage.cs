/*
 * Screen entry for the LiuRenPage window. BeginInit stores IsLoadPage in IsLoad and loads the
 * window, showing it only when that flag is true. BeginExit clears IsLoad and unloads the same
 * window. Both calls use WinEnum.LiuRenPage cast to int, which matches the UI attribute on
 * Window_LiuRenPage.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;

[ScreenView("LiuRenPage" ,false)]
public class ScreenView_LiuRenPage : IScreenView
{
    #region 页面成员

    public string Name { get; private set; }

    /// <summary>
    /// 加载的时候是否加载页面，
    /// true：加载  false：不加载
    /// </summary>
    public bool IsLoad { get; private set; }

    #endregion

    #region 公共方法

    /// <summary>
    /// 开始关闭页面
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        
        //关闭ui
        UIManager.instance.UnLoadWindows((int)WinEnum.LiuRenPage);
    }

    /// <summary>
    /// 开始初始化
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;

        //初始化UI
        UIManager.instance.LoadWindows((int) WinEnum.LiuRenPage);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int) WinEnum.LiuRenPage);
        }
    }

    /// <summary>
    /// 代码绑定方法
    /// </summary>
    public void ScreenViewCodeBinding()
    {
    }
    
    #endregion

}
