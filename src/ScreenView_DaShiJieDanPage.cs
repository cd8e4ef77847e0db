/*
 * Links a screen to its order-taking window and to two server replies. BeginInit loads the window
 * and shows it only when asked, and BeginExit unloads it. ScreenViewCodeBinding queues a
 * first-page order request and registers reply handlers. Each handler forwards its result to the
 * window's static _thisPage instance, so that window must be initialised before a reply arrives.
 */
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ScreenView("DaShiJieDanPage")]
public class ScreenView_DaShiJieDanPage : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.DaShiJieDanPage);
    }

    /// <summary>
    /// IsLoadPage false still loads the window but leaves it hidden, and IsLoad records which of
    /// the two happened.
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;

        UIManager.instance.LoadWindows((int)WinEnum.DaShiJieDanPage);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.DaShiJieDanPage);
        }
    }

    public void ScreenViewCodeBinding()
    {
        //初始加载获取数据
        NetMessage.ExpectedLoad("ds/GetMasterOrders",
            string.Format("MId={0}&PageIndex=1&Zt=0", UserData.instance.MasterId));

        //获取订单列表
        NetMessage.BlindCode("ds/GetMasterOrders", obj =>
        {
            // ReturnCode is reused as the total page count, and ReturnData holds the JSON order
            // list for the current page.
            ApiResult apiResult = (ApiResult)obj;
            //总页数
            Window_DaShiJieDanPage._thisPage.AllPage = apiResult.ReturnCode;

            Window_DaShiJieDanPage._thisPage.GetMasterOrders(JsonMapper.ToObject<List<LC_T_Master_Order>>(apiResult.ReturnData));
        });

        //订单接单或拒绝后刷新订单列表
        NetMessage.BlindCode("ds/MasterEditOrderTaking", obj =>
        {
            // The server message is shown as a toast before the window re-requests its list,
            // whether the order was accepted or declined.
            ApiResult apiResult = (ApiResult)obj;
            CommonUtil.Toast(apiResult.ReturnMessage);
            Window_DaShiJieDanPage._thisPage.MasterEditOrderTaking();
        });
        
    }
}
