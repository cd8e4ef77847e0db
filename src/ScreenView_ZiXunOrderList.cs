/*
 * Screen view for the order list, which uses window 16. BeginInit loads the window and shows it
 * when IsLoadPage is true; BeginExit clears IsLoad and unloads it. The binding sends the
 * "ds/PayOrders" reply, which is posted when an unpaid row in Window_ZiXunOrderList is tapped, to
 * MasterHelper.ReceiveDsPayOrders.
 */
using BDFramework.Net;

using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// ScreenView:ZiXunOrderList 的Code逻辑绑定
/// </summary>
[ScreenView("ZiXunOrderList")]
public class ScreenView_ZiXunOrderList : IScreenView
{
    /// <summary>
    /// 页面的name
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// 页面开启的时候，IsLoadPage代表编辑器下是否加载的标志
    /// 热更代码里，一定要付onLoading回调
    /// </summary>
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        this.IsLoad = false;

        UIManager.instance.UnLoadWindows(16);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;

        UIManager.instance.LoadWindows(16);

        //如果END为false，则表示不需要开启页面（loading）
        if (IsLoadPage)
        {
            //加载窗口，并设置所在层级
            UIManager.instance.ShowWindow(16);
        }

        //打印一个日志，方便调试
        UnityEngine.Debug.Log("进入  ZiXunOrderList");

    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("ds/PayOrders", MasterHelper.ReceiveDsPayOrders,false);
    }

  
}
