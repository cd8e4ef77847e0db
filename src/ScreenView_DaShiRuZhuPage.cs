using UnityEngine;
using UnityEngine.UI;
using BDFramework.UI;
using BDFramework.ScreenView;
using BDFramework.Mgr;

/// <summary>
/// Registers this screen view under the name the navigation code uses.
/// </summary>
[ScreenView("DaShiRuZhuPage", false)]
public class ScreenView_DaShiRuZhuPage : IScreenView
{
    #region 基类代码

    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        //Manager
        UIManager.instance.UnLoadWindows((int)WinEnum.DaShiRuZhuPage);
    }
    /// <summary>
    /// 初始化View
    /// </summary>
    /// <param name="IsLoadPage">是否加载Page</param>
    public void BeginInit(bool IsLoadPage = true)
    {
        //Manager初始化
        this.IsLoad = IsLoadPage;
        // The window is loaded even when it is not shown, so a later ShowWindow can find it.
        UIManager.instance.LoadWindows((int)WinEnum.DaShiRuZhuPage, true);
        //首次加载显示
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.DaShiRuZhuPage, true, UILayer.Bottom);
        }
    }

    #endregion

    #region 代码绑定

    /// <summary>
    /// 代码绑定
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("ds/MasterApply", (obj) =>
        {
            ApiResult apiResult = (ApiResult)obj;
            // The server message is shown whether the application succeeded or not.
            CommonUtil.Toast(apiResult.ReturnMessage);
            // ReturnCode 0 means the application was accepted. The user is then marked as under
            // review (IsMaster 1, which opens the review page) and the page closes.
            if (apiResult.ReturnCode == 0)
            {
                UserData.instance.IsMaster = 1;
                CommonUtil.BackPage();
            }
        },false);
    }

    #endregion
}
