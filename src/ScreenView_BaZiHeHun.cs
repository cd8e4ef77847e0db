/*
 * Ties the BaZiHeHun screen to its window: BeginInit loads it and shows it only on request,
 * BeginExit unloads it, and ScreenViewCodeBinding routes two network replies to the open window.
 */
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

[ScreenView("BaZiHeHun", false)]
public class ScreenView_BaZiHeHun : IScreenView
{
    //返回界面名字
    public string Name { get; private set; }
    /// <summary>
    /// 是否加载
    /// </summary>
    public bool IsLoad { get; private set; }

    /// <summary>
    /// 退出
    /// </summary>
    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int) WinEnum.BaZiHeHun);
    }

    /// <summary>
    /// 进入ScreenView
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        // The window is loaded either way; IsLoadPage only decides whether it is also shown, and
        // IsLoad mirrors that choice.
        UIManager.instance.LoadWindows((int) WinEnum.BaZiHeHun, true);
        if (IsLoadPage)
            UIManager.instance.ShowWindow((int) WinEnum.BaZiHeHun, true);
    }

    /// <summary>
    /// 绑定代码
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        // Each lambda casts the reply to ApiResult and reaches the window through its static
        // _thisPage, which Init sets, so the window must have run Init before a reply arrives.
        NetMessage.BlindCode("bz/GetIsBuyBaZiHeHun",
            (obj) => { Window_BaZiHeHun._thisPage.HandleGetIsBuyBaZiHeHun((ApiResult)obj); });
        NetMessage.BlindCode("bz/UserBuyBaZiHeHun",
            (obj) => { Window_BaZiHeHun._thisPage.HandleUserBuyBaZiHeHun((ApiResult)obj); });
    }
}
