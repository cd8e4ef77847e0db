/*
 * Registers the screen view for Window_XuanShangPage. Init loads the window and shows it unless
 * IsLoadPage is false, exit unloads it, and the binding forwards xs/GetTieZiList replies to that
 * window.
 */
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using BDFramework.Net;
using BDFramework.ResourceMgr;

[ScreenView("XuanShangPage")]
public class ScreenView_XuanShangPage : BDFramework.ScreenView.IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        this.IsLoad = false;

        ManagerBase<UIManager, UIAttribute>.instance.UnLoadWindows((int)WinEnum.XuanShangPage);
    }

    public void BeginInit(bool IsLoadPage = true) { 

        this.IsLoad = IsLoadPage;
        ManagerBase<UIManager, UIAttribute>.instance.LoadWindows((int)WinEnum.XuanShangPage);
        if (IsLoadPage)
        {
            ManagerBase<UIManager, UIAttribute>.instance.ShowWindow((int)WinEnum.XuanShangPage);
        }

        Debug.Log("进入  XuanShangPage");
    }
    public void ScreenViewCodeBinding() {

        // Replies go through the static _thisPage, which the window sets in its Init, so the
        // window must have been initialised before a reply arrives.
        NetMessage.BlindCode("xs/GetTieZiList", (api) =>
        {
            Window_XuanShangPage._thisPage.HandleTieZiList((ApiResult)api);
        });
    }
}
