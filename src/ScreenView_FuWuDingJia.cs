/*
 * Screen-level lifecycle for the FuWuDingJia window. BeginInit loads the window and, when asked,
 * shows it on the bottom layer. BeginExit clears IsLoad and unloads the window.
 * ScreenViewCodeBinding wires network traffic to the window. The price list request is registered
 * under the key that Window_FuWuDingJia.FirstLoadData reads. The add, edit and delete replies
 * reach the window only through its static _thisPage, which is assigned in the window's Init, so
 * the window must be initialized before any of those replies are handled.
 */
using UnityEngine;
using BDFramework.ScreenView;
using BDFramework.UI;
using BDFramework.Mgr;

/// <summary>
/// UI页面生命周期实现类，负责具体调用 UI实现类的接口
/// UI 生命周期 Init() , Open(),Close(),Distroy()
/// </summary>
[ScreenView("FuWuDingJia", false)]
public class ScreenView_FuWuDingJia : IScreenView
{
    public ScreenView_FuWuDingJia() {
        
            
    }
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.FuWuDingJia);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.FuWuDingJia, true);

        if (IsLoadPage)
        {
            //显示首页
            UIManager.instance.ShowWindow((int)WinEnum.FuWuDingJia, true, BDFramework.UI.UILayer.Bottom);
        }
    }

    public void ScreenViewCodeBinding()
    {
        // MId is the current master's id. No callback is given, because the list is consumed by
        // the window's first load instead.
        NetMessage.ExpectedLoad("ds/MasterSetPriceList", string.Format("MId={0}", UserData.instance.MasterId), null);
        //添加设置价格
        NetMessage.BlindCode("ds/MasterAddPrice", api =>
        {
            ApiResult apiResult = (ApiResult)api;
            CommonUtil.Toast(apiResult.ReturnMessage);
            if (apiResult.ReturnCode == 0)
            {
                Window_FuWuDingJia._thisPage.MasterAddPrice();
            }
        }, false);

        //编辑设置价格
        NetMessage.BlindCode("ds/MasterEditPrice", api =>
        {
            ApiResult apiResult = (ApiResult)api;
            CommonUtil.Toast(apiResult.ReturnMessage);
            if (apiResult.ReturnCode == 0)
            {
                // ReturnData must be a JSON object carrying ZxPrice and HdPrice. Both are read
                // back through ToString and int.Parse.
                var jsonData = LitJson.JsonMapper.ToObject(apiResult.ReturnData);
                Window_FuWuDingJia._thisPage.MasterEditPrice( int.Parse(jsonData["ZxPrice"].ToString()),int.Parse(jsonData["HdPrice"].ToString()));
            }
        }, false);

        //删除设置价格
        NetMessage.BlindCode("ds/MasterDeletePrice", api =>
        {
            ApiResult apiResult = (ApiResult)api;
            CommonUtil.Toast(apiResult.ReturnMessage);
            if (apiResult.ReturnCode == 0)
            {
                Window_FuWuDingJia._thisPage.MasterDeletePrice(int.Parse(apiResult.ReturnData));
            }
        }, false);
    }
}
