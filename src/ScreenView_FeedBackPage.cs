/*
 * Screen view that manages the feedback window's lifetime and routes two network replies to it.
 * BeginInit loads the window and shows it only when asked, while BeginExit clears IsLoad and
 * unloads it. The bound callbacks cast each reply to ApiResult and pass it to the window's static
 * _thisPage instance.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using System;
using BDFramework.Mgr;
using UnityEngine;
using Object = UnityEngine.Object;

[ScreenView("FeedBackPage")]
public class ScreenView_FeedBackPage : IScreenView
{
    protected DataListenerService listener = DataListenerServer.Create("NetData");

    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int) WinEnum.FeedBackPage);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int) WinEnum.FeedBackPage);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int) WinEnum.FeedBackPage);
        }

        Debug.Log("进入  FeedBackPage");
    }

    public void ScreenViewCodeBinding()
    {
        // The callbacks read Window_FeedBackPage._thisPage only when a reply arrives, so that
        // field must already hold a window by then.
        NetMessage.BlindCode("GetUserFanKuiList", (obj) =>
        {
            Window_FeedBackPage._thisPage.HandleYongHuFanKuiList((ApiResult) obj);
        });
        NetMessage.BlindCode("AddUserFanKui", (obj) =>
        {
            Window_FeedBackPage._thisPage.HandleAddYongHuFanKui((ApiResult) obj);
        });
    }
}
