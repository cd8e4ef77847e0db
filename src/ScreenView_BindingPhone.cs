/*
 * Registers the BindingPhone screen. BeginInit loads its window, and shows it on the bottom layer
 * only when asked. BeginExit unloads it. ScreenViewCodeBinding sends four named data results from
 * the NetData listener to handlers on the window's static _thisPage.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using BDFramework.ResourceMgr;
using UnityEngine;

[ScreenView("BindingPhone", false)]
public class ScreenView_BindingPhone : IScreenView
{
    //数据查询服务
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    public string Name { get; private set; }
    /// <summary>
    /// 是否已经加载UI
    /// </summary>
    public bool IsLoad { get; private set; }

    //--view--
    #region view

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        //加载页面
        UIManager.instance.LoadWindows((int)WinEnum.BindingPhone, true);
        // With IsLoadPage false the window is loaded but not shown, and IsLoad stays false.
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.BindingPhone, true, UILayer.Bottom);
        }
    }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.BindingPhone);
    }

    #endregion

    //绑定数据事件
    protected void BlindCode(string optname, System.Action<object> action, bool IsMany = false)
    {
        // The name is added to the listener before the callback is attached, and IsMany is passed
        // on unchanged.
        listener.AddData(optname);
        listener.AddListenerMany(optname, action, IsMany);
    }
    //code绑定view视图操作 (初始化阶段操作dataview)
    public void ScreenViewCodeBinding()
    {

        BlindCode("GetVerifyCode", (obj) =>
        {
            // Each callback casts its payload to ApiResult, so Window_BindingPhone._thisPage must
            // already be set when the data arrives.
            Window_BindingPhone._thisPage.HandleVerifyCode((ApiResult)obj);
        });
        BlindCode("GetSmsCode", (obj) =>
        {
            Window_BindingPhone._thisPage.HandleSmsCode((ApiResult)obj);
        });
        BlindCode("Login", (obj) =>
        {
            Window_BindingPhone._thisPage.HandleZhuChe((ApiResult)obj);
        });
        BlindCode("ChangeTelePhone", (obj) =>
        {
            Window_BindingPhone._thisPage.HandleChangeTelePhone((ApiResult)obj);
        });
    }

}
