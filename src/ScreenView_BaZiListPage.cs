/*
 * Ties the BaZiListPage screen to its window: BeginInit loads it and shows it only on request,
 * BeginExit clears IsLoad and unloads it, and ScreenViewCodeBinding forwards four bz/ reply routes
 * to the open window.
 */
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

[ScreenView("BaZiListPage", false)]
public class ScreenView_BaZiListPage : IScreenView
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
        UIManager.instance.UnLoadWindows((int) WinEnum.BaZiListPage);
    }

    /// <summary>
    /// 进入ScreenView
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        // Loading happens whatever IsLoadPage is; a false value leaves the window loaded but not
        // shown and IsLoad false.
        UIManager.instance.LoadWindows((int) WinEnum.BaZiListPage, true);
        if (IsLoadPage)
            UIManager.instance.ShowWindow((int) WinEnum.BaZiListPage, true);
    }

    /// <summary>
    /// 绑定代码
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        // Each reply is cast to ApiResult and handed to the matching handler through the static
        // Window_BaZiListPage._thisPage rather than a captured instance, so it runs on whichever
        // window that field holds when the reply arrives.
        NetMessage.BlindCode("bz/GetUserAddBaZi",
            (obj) => { Window_BaZiListPage._thisPage.HandleUserAddBaZI((ApiResult)obj); });
        NetMessage.BlindCode("bz/StickieUserAddBaZi",
            (obj) => { Window_BaZiListPage._thisPage.HandleZhiDingBaZI((ApiResult)obj); });
        NetMessage.BlindCode("bz/CancelStickieUserAddBaZi",
            (obj) => { Window_BaZiListPage._thisPage.HandleQuXiaoZhiDingBaZi((ApiResult)obj); });
        NetMessage.BlindCode("bz/DeleteUserAddBaZi",
            (obj) => { Window_BaZiListPage._thisPage.HandleShanChuBaZiJiLu((ApiResult)obj); });
    }
}
