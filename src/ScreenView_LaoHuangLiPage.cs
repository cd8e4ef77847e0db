/*
 * Manages the LaoHuangLiPage screen. BeginInit loads its window and, if asked, shows it on the
 * bottom UI layer; BeginExit clears IsLoad and unloads that window. A code binding routes
 * "rl/GetHuangLiInfo" network replies to the window's static page instance.
 */
using System;
using System.Collections.Generic;
using BDFramework;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;


[ScreenView("LaoHuangLiPage", false)]
public class ScreenView_LaoHuangLiPage : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        //关闭窗口
        UIManager.instance.UnLoadWindows((int)WinEnum.LaoHuangLiPage);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        // IsLoad mirrors the flag, so a load without showing still reports false.
        IsLoad = IsLoadPage;
        //加载窗口
        UIManager.instance.LoadWindows((int)WinEnum.LaoHuangLiPage, true);
        //是否加载page
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.LaoHuangLiPage, true, UILayer.Bottom);
        }
        Debug.Log("进入  LaoHuangLiPage");
    }

    /// <summary>
    /// 开关绑定 , 不会自动释放
    /// </summary>
    public void ScreenViewCodeBinding()
    {

        //网络监听
        NetMessage.BlindCode("rl/GetHuangLiInfo", (obj) =>
        {
            // The payload must be a KeyValuePair<Transform, ApiResult>, or the cast throws, and
            // _thisPage must already be set by the window.
            Window_LaoHuangLiPage._thisPage.HandleLaoHuangLi( (KeyValuePair<Transform, ApiResult>)obj );
        },false );

    }
}
