/*
 * Screen view for the twenty-four solar terms page. It loads the window, and shows it on the
 * bottom layer only when IsLoadPage is true. It also routes the list and purchase responses to the
 * window.
 */
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;

[ScreenView("ErSiJieQi", false)]
public class ScreenView_ErSiJieQi : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { private set; get; }
    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.ErSiJieQi);
    }
    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.ErSiJieQi);
        if (IsLoadPage)
            UIManager.instance.ShowWindow((int)WinEnum.ErSiJieQi, true, UILayer.Bottom);
    }
    public void ScreenViewCodeBinding()
    {
        // Both handlers cast the response to ApiResult and pass it to the window's static
        // instance, so that instance must already be set.
        NetMessage.BlindCode("jc/GetErShiSiJieQi", (obj) => { Window_ErSiJieQi._thisPage.HandleErShiSiJieQiList((ApiResult)obj); });
        NetMessage.BlindCode("jc/UserBuyErShiSiJieQiBiao", (obj) =>{Window_ErSiJieQi._thisPage.HandleBuyErShiSiJieQiBiao((ApiResult)obj);});
    }
}
