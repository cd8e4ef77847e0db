/*
 * Screen view tied to the DaShiDetail window. Entering loads the window and optionally shows it on
 * the bottom layer, and leaving unloads it. ScreenViewCodeBinding registers reply handlers for
 * three server paths. Each handler casts the reply to ApiResult and then either toasts its
 * message, passes a parsed value to the open detail window, opens a payment web page, or builds
 * the current chat-room order and moves to the order confirmation page.
 */
using BDFramework.UI;
using LitJson;
using UnityEngine;
using BDFramework.ScreenView;
using BDFramework.Mgr;

[ScreenView("DaShiDetail", false)]
public class ScreenView_DaShiDetail : IScreenView
{
    #region IScreenView回调
    /// <summary>
    /// 视图名字
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// 是否加载完成
    /// </summary>
    public bool IsLoad { get; private set; }

    /// <summary>
    /// 视图页面开始退出
    /// </summary>
    public void BeginExit()
    {
        // Cleared before unloading, so IsLoad reads false while the window is being torn down.
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.DaShiDetail);
    }

    /// <summary>
    /// 进入当前界面
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        // With IsLoadPage false the window is still loaded but never shown, and IsLoad stays
        // false.
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.DaShiDetail, true);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.DaShiDetail, true, UILayer.Bottom);
        }
    }
    #endregion


    /// <summary>
    /// 绑定消息事件
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("ds/FollowMaster", (api) =>
        {
            ApiResult apiResult = (ApiResult)api;
            CommonUtil.Toast(apiResult.ReturnMessage);
            // ReturnData must be an integer string, because int.Parse throws inside the handler
            // otherwise. The call also needs Window_DaShiDetail._thisPage to be set, which means
            // the detail window must already be initialised.
            Window_DaShiDetail._thisPage.DsFollowMaster(int.Parse(apiResult.ReturnData));
        }, false);
        NetMessage.BlindCode("ds/Reward", (api) =>
        {
            ApiResult apiResult = (ApiResult)api;
            // A ReturnCode of -1 means ReturnData holds a PayBean whose url is opened in
            // WebviewPage. Any other code only shows the returned message.
            if (apiResult.ReturnCode == -1)
            {
                PayBean bean = JsonMapper.ToObject<PayBean>(apiResult.ReturnData);
                // The title and URL are stored on UserData before NextPage runs, so they are
                // already in place when the page switches.
                UserData.instance.WebViewTitle = "支付";
                UserData.instance.WebViewUrl = bean.url;
                CommonUtil.NextPage("WebviewPage");
            }
            else
            {
                CommonUtil.Toast(apiResult.ReturnMessage);
            }
        }, false);
        NetMessage.BlindCode("ds/BuyImmediate", (api) =>
        {
            ApiResult apiResult = (ApiResult)api;
            switch (apiResult.ReturnCode)
            {
                // Only code 0 is acted on. Every other code falls through silently, with no toast.
                case 0:
                    MasterOrder repay = JsonMapper.ToObject<MasterOrder>(apiResult.ReturnData);
                    // IsDataIntact is forced to false. The other fields are copied from the reply,
                    // with MasterUserName mapped to MasterName.
                    MasterHelper.NowChatRoom = new LC_T_Master_Order()
                    {
                        CreateTime = repay.CreateTime,
                        Qaddress = repay.Qaddress,
                        Qbirthdate = repay.Qbirthdate,
                        Qname = repay.Qname,
                        Qrandom = repay.Qrandom,
                        Qsex = repay.Qsex,
                        IsDataIntact = false,
                        MasterIcon = repay.MasterIcon,
                        MasterName = repay.MasterUserName,
                        OrderNumber = repay.OrderNumber,
                        OrderType = repay.OrderType,
                        Price = repay.Price,
                        QTypeName = repay.QTypeName,
                        Question = repay.Question,
                        Score = repay.Score,
                        MasterUserId = repay.MasterUserId
                    };
                    CommonUtil.NextPage("ZiXunOrderConfirm");
                    break;
            }
        }, false);
    }
}
