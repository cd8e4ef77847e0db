/*
 * Registers the screen view for the YongJinTixian window: init loads it and shows it unless
 * IsLoadPage is false, and exit unloads it. Its binding uses a local BlindCode over the NetData
 * listener to send tg/CommissionTake replies to
 * Window_YongJinTixian._thisPage.HandleCommissionTake.
 */
using System;
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using BDFramework.Net;
using BDFramework.ResourceMgr;

[ScreenView("YongJinTixian")]
public class ScreenView_YongJinTixian : BDFramework.ScreenView.IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    /// <summary>
    /// Registers optname with the listener before attaching the action, and passes IsMany unchanged
    /// to AddListenerMany.
    /// </summary>
    protected void BlindCode(string optname, Action<object> action, bool IsMany = false)
    {
        listener.AddData(optname);
        listener.AddListenerMany(optname, action, IsMany);
    }
    public void BeginExit()
    {
        this.IsLoad = false;

        ManagerBase<UIManager, UIAttribute>.instance.UnLoadWindows((int)WinEnum.YongJinTixian);
    }

    public void BeginInit(bool IsLoadPage = true) { 

        this.IsLoad = IsLoadPage;
        ManagerBase<UIManager, UIAttribute>.instance.LoadWindows((int)WinEnum.YongJinTixian);
        if (IsLoadPage)
        {
            ManagerBase<UIManager, UIAttribute>.instance.ShowWindow((int)WinEnum.YongJinTixian);
        }

        Debug.Log("进入  YongJinTixian");
    }
    public void ScreenViewCodeBinding() {

        // The reply object is cast to ApiResult before it is handed on.
        this.BlindCode("tg/CommissionTake", (api) =>
        {
            Window_YongJinTixian._thisPage.HandleCommissionTake((ApiResult)api);
        });
    }
}
