/*
 * Loads, shows and unloads the personal-settings window in the same way as the other screen views.
 * ScreenViewCodeBinding registers three server reply names on the "NetData" listener. Each reply
 * is cast to ApiResult and forwarded to the matching Handle method on the window instance held in
 * Window_PersonalSetting._thisPage.
 */
using System;
using BDFramework.ScreenView;
using UnityEngine;
using BDFramework.UI;

[ScreenView("PersonalSetting", false)]
public class ScreenView_PersonalSetting : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    protected DataListenerService listener = DataListenerServer.Create("NetData");

    //绑定监听
    protected void BlindCode(string optname, Action<object> action, bool IsMany = false)
    {
        // The name is added as data before a listener is attached to it; IsMany is passed through
        // unchanged.
        listener.AddData(optname);
        listener.AddListenerMany(optname, action, IsMany);
    }

    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.PersonalSetting);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.PersonalSetting, true);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.PersonalSetting, true, UILayer.Bottom);
        }
        Debug.Log("进入  PersonalSetting");
    }

    public void ScreenViewCodeBinding()
    {
        // _thisPage is read each time a reply arrives, not when it is bound here; it is set in
        // Window_PersonalSetting.Init.
        BlindCode("ReviseNickname", (obj) => { Window_PersonalSetting._thisPage.HandleReviseNickname((ApiResult)obj); });
        BlindCode("RelieveBindQQWx", (obj) => { Window_PersonalSetting._thisPage.HandleRelieveBindQQWx((ApiResult)obj); });
        BlindCode("ReviseHeadIcon", (obj) => { Window_PersonalSetting._thisPage.HandleReviseHeadIcon((ApiResult)obj); });
    }
}
