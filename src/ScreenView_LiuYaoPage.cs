/*
 * Screen entry for the LiuYaoPage window. It loads, shows and unloads that window in the same way
 * as the other screen views. In ScreenViewCodeBinding it registers three response names, and each
 * callback casts its payload to ApiResult and forwards it to a handler through the static
 * Window_LiuYaoPage._thisPage.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;

[ScreenView("LiuYaoPage" ,false)]
public class ScreenView_LiuYaoPage : IScreenView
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
        UIManager.instance.UnLoadWindows((int)WinEnum.LiuYaoPage);
    }

    /// <summary>
    /// 开始初始化
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;

        //初始化UI
        UIManager.instance.LoadWindows((int) WinEnum.LiuYaoPage);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int) WinEnum.LiuYaoPage);
        }
    }

    /// <summary>
    /// 代码绑定方法
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        // These names match the paths that Window_LiuYaoPage posts to. Each callback dereferences
        // _thisPage, which the window sets only in its Init, so a response that arrives before
        // that Init has run has no page to reach.
        NetMessage.BlindCode("qg/GetIsBuyDivination", (obj) => {
            Window_LiuYaoPage._thisPage.HandleIsBuyDivination((ApiResult)obj);
        }, false);// 是否能占卜
        NetMessage.BlindCode("qg/GetLiuYaoZhanBuData", (obj) => {
            Window_LiuYaoPage._thisPage.HandleLiuYaoZhanBuData((ApiResult)obj);
        }, false);
        NetMessage.BlindCode("qg/UserGouMaiDivination", (obj) => {
            Window_LiuYaoPage._thisPage.HandleUserGouMaiDivination((ApiResult)obj);
        }, false);
    }
    
    #endregion

}
