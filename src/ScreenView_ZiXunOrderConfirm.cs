/*
 * Screen view for the order confirmation page, which uses window 17. BeginInit loads the window
 * and shows it only when IsLoadPage is true; BeginExit clears IsLoad and unloads the window.
 * ScreenViewCodeBinding registers the handler for the "ds/BuyImmediatePay" reply, and that request
 * is posted by the pay button in Window_ZiXunOrderConfirm. ReturnCode -1 opens WebviewPage with
 * the URL from ReturnData. ReturnCode 0 goes straight on to ZiXunTianXiePage. Any other code only
 * shows ReturnMessage as a toast.
 */
using BDFramework.UI;
using BDFramework.Net;

using BDFramework.ScreenView;


/// <summary>
/// ScreenView:ZiXunOrderConfirm 的Code逻辑绑定
/// </summary>
[ScreenView("ZiXunOrderConfirm")]
public class ScreenView_ZiXunOrderConfirm : IScreenView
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

        UIManager.instance.UnLoadWindows(17);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;

        UIManager.instance.LoadWindows(17);

        //如果END为false，则表示不需要开启页面（loading）
        if (IsLoadPage)
        {
            //加载窗口，并设置所在层级
            UIManager.instance.ShowWindow(17, true);
        }

        //打印一个日志，方便调试
        UnityEngine.Debug.Log("进入  ZiXunOrderConfirm");

    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("ds/BuyImmediatePay", (api) =>
        {
            var tempApiResult = (ApiResult)api;

            if(tempApiResult.ReturnCode==-1)
            {
                // The callback is stored before WebviewPage opens, so it is already in place when
                // that page calls it.
                NetMessageProcessing.instance.PayCallBack = () => {

                    // The callback clears itself first, so it runs at most once for each payment.
                    NetMessageProcessing.instance.PayCallBack = null;

                    // Passes 2 where the ReturnCode 0 branch passes 1, because in this branch
                    // WebviewPage has been opened on top of the confirm page.
                    ScreenViewManager.instance.MainLayer.BeginToBackToNext(2, () => {

                        CommonUtil.NextPage("ZiXunTianXiePage");
                    });
                };
               // ReturnData is parsed as JSON into PayBean, and only its url field is used.
               var payBean= LitJson.JsonMapper.ToObject<PayBean>(tempApiResult.ReturnData);
                UserData.instance.WebViewTitle = "支付";
                UserData.instance.WebViewUrl = payBean.url;
                CommonUtil.NextPage("WebviewPage");
            }
            else if (tempApiResult.ReturnCode == 0)
            {
                ScreenViewManager.instance.MainLayer.BeginToBackToNext(1, () => {

                    CommonUtil.NextPage("ZiXunTianXiePage");
                });
            }
            else
            {
                CommonUtil.Toast(tempApiResult.ReturnMessage);
            }
        },false);
    }


}
