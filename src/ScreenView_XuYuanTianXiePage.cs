/*
 * Registers the screen view for the window that collects a desire and an EdgeMaster name and posts
 * qft/Pray. Init loads it and shows it unless IsLoadPage is false, exit unloads it, and the
 * binding hands qft/Pray replies to BlessTowerHelper.ReceivePray.
 */
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using BDFramework.Net;
using BDFramework.ResourceMgr;

[ScreenView("XuYuanTianXiePage")]
public class ScreenView_XuYuanTianXiePage : BDFramework.ScreenView.IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    public void BeginExit()
    {
        this.IsLoad = false;

        ManagerBase<UIManager, UIAttribute>.instance.UnLoadWindows((int)WinEnum.XuYuanTianXiePage);
    }

    public void BeginInit(bool IsLoadPage = true) { 

        this.IsLoad = IsLoadPage;
        ManagerBase<UIManager, UIAttribute>.instance.LoadWindows((int)WinEnum.XuYuanTianXiePage);
        if (IsLoadPage)
        {
            ManagerBase<UIManager, UIAttribute>.instance.ShowWindow((int)WinEnum.XuYuanTianXiePage);
        }

        Debug.Log("进入  XuYuanTianXiePage");
    }
    public void ScreenViewCodeBinding() {

        // qft/Pray is the route the window's Sure button posts with a null callback, so this
        // binding is where its reply is handled.
        NetMessage.BlindCode("qft/Pray", BlessTowerHelper.ReceivePray);
    }
}
