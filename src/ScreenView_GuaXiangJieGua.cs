/*
 * Screen-level controller for this result page: it loads the matching window, shows it on the
 * bottom UI layer only when asked, unloads it on exit, and sends the server replies of both save
 * routes to that window's save handler.
 */
using BDFramework.ScreenView;
using BDFramework.UI;

[ScreenView("GuaXiangJieGua", false)]
public class ScreenView_GuaXiangJieGua : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    
    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.GuaXiangJieGua);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        // IsLoad records whether the page was shown, not just loaded; with false the window is
        // loaded but stays hidden.
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.GuaXiangJieGua,true);
        //加载页面
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.GuaXiangJieGua,layer:UILayer.Bottom);
        }
    }
    
    /// <summary>
    /// Code层绑定文件
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("qg/SaveLiuYaoZhanBuData",(obj) =>
        {
            Window_GuaXiangJieGua._thisPage.HandleSaveData((ApiResult)obj);
        });
        
        NetMessage.BlindCode("qg/SaveMeiHuaYiShuData",(obj) =>
        {
            Window_GuaXiangJieGua._thisPage.HandleSaveData((ApiResult)obj);
        });
    }
}
