/*
 * Connects the TiXianCalendar screen to its window. BeginInit loads the window and shows it only
 * when asked, and BeginExit unloads it. ScreenViewCodeBinding sends "tg/GetCommissionTakeRecord"
 * results to the window through its static _thisPage, so that window's Init must have run before a
 * result arrives.
 */
using System;
using BDFramework.UI;
using UnityEngine;
using BDFramework.ScreenView;

/// <summary>
/// ScreenView_TiXianCalendar
/// 视图
/// Tip:唯一代码不能省
/// </summary>
[ScreenView(("TiXianCalendar"), false)]
public class ScreenView_TiXianCalendar : IScreenView
{
    protected DataListenerService listener = DataListenerServer.Create("NetData");

    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    /// <summary>
    /// 加载界面
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.TiXianCalendar);

        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.TiXianCalendar);
        }
        Debug.Log("进入  TiXianCalendar");
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.TiXianCalendar);
    }

    /// <summary>
    /// Adds optname to the listener's data before attaching the callback, and passes IsMany
    /// straight to AddListenerMany.
    /// </summary>
    protected void BlindCode(string optname, Action<object> action, bool IsMany = false)
    {
        listener.AddData(optname);
        listener.AddListenerMany(optname, action, IsMany);
    }

    public void ScreenViewCodeBinding()
    {
        BlindCode("tg/GetCommissionTakeRecord", (obj) =>
        {
            // The key here is the same path that Window_TiXianCalendar.GetTiXianJiLu posts. The
            // object is cast to ApiResult with no check.
            Window_TiXianCalendar._thisPage.HandleTiXianJiLu((ApiResult)obj);
        });
    }
}
