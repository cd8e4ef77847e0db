/*
 * Screen view for the lamp page that loads and unloads its window and binds handlers for three
 * server endpoints. Purchase and list responses update the shared BlessTowerHelper lamp list. The
 * page is then redrawn through the window's static instance. A successful purchase patches the
 * list locally and then asks the server for the full list again.
 */
using System.Collections.Generic;
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using LitJson;
[ScreenView("DianDengPage", false)]
public class ScreenView_DianDengPage : IScreenView
{
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    public string Name { get; private set; }
    public bool IsLoad { private set; get; }
    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.DianDengPage);
    }
    /// <summary>
    /// The window is always loaded, but it is shown on the bottom layer only when IsLoadPage is
    /// true, and IsLoad records that choice.
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.DianDengPage);
        if (IsLoadPage)
            UIManager.instance.ShowWindow((int)WinEnum.DianDengPage, true, UILayer.Bottom);
    }
    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("qft/TributeLamp", BlessTowerHelper.ReceiveTributeLamp);
        NetMessage.BlindCode("qft/GetLamps", (obj) =>
        {
            var result = (ApiResult)obj;
            // Replaces the whole shared list with the server's copy, so any local edits made
            // before this are overwritten.
            BlessTowerHelper.blessTowerLampBuys = JsonMapper.ToObject<List<BlessTowerLampBuyRecord>>(result.ReturnData);
            Window_DianDengPage._thisPage.LoadPageThis();
        });
        NetMessage.BlindCode("qft/BuyLamp", (obj) =>
        {
            var result = (ApiResult)obj;
            switch (result.ReturnCode)
            {
                // A return code of -1 means payment is still needed. The handler opens the
                // returned url in the web view page and sets IsBuyLamp.
                case -1:
                    var paybean = JsonMapper.ToObject<PayBean>(result.ReturnData);
                    UserData.instance.WebViewTitle = "支付";
                    UserData.instance.WebViewUrl = paybean.url;
                    BlessTowerHelper.IsBuyLamp = true;
                    CommonUtil.NextPage("WebviewPage");
                    break;
                case 0:
                    var newblessTowerLampBuy = JsonMapper.ToObject<BlessTowerLampBuyRecord>(result.ReturnData);
                    // Removing by LampCode before adding keeps at most one record per lamp code.
                    BlessTowerHelper.blessTowerLampBuys.RemoveAll(n => n.LampCode == newblessTowerLampBuy.LampCode);
                    BlessTowerHelper.blessTowerLampBuys.Add(newblessTowerLampBuy);
                    // Refetches the full list for this user, and the GetLamps handler then
                    // replaces the list and redraws the page.
                    MonoSingleton<HttpHelper>.instance.RequestPost("qft/GetLamps", $"UId={UserData.instance.UserId}");
                    CommonUtil.Toast(result.ReturnMessage);
                    break;
                default:
                    CommonUtil.Toast(result.ReturnMessage);
                    break;
            }
            return;
        });
    }
}
