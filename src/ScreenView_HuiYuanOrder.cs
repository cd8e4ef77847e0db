/*
 * Wraps the membership-order window as a screen. It loads the window on init, shows it only when
 * IsLoadPage is true, and unloads it on exit. Its binding forwards both the VIP list reply and the
 * VIP purchase reply to that window's registered _thisPage instance.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

[ScreenView("HuiYuanOrder", isMainLayer: false)]
public class ScreenView_HuiYuanOrder : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.HuiYuanOrder);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.HuiYuanOrder, IsBlock: true);

        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.HuiYuanOrder, IsBlock: true, UILayer.Bottom);
        }
        Debug.Log("进入  HuiYuanOrder");
    }

    public void ScreenViewCodeBinding()
    {
        // The handler receives the raw ApiResult; all decoding happens in Window_HuiYuanOrder.
        NetMessage.BlindCode("GetVipList", (obj) =>
        {
            Window_HuiYuanOrder._thisPage.HandleVipList((ApiResult)obj);
        });

        // Purchase replies use a separate message key from the list replies, so each one reaches
        // its own handler.
        NetMessage.BlindCode("BuyVip", (obj) =>
        {
            Window_HuiYuanOrder._thisPage.HandleBuyVip((ApiResult)obj);
        });
    }
}
