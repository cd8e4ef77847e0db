/**
 *  ScreenView 自己的视图业务逻辑
 */

using BDFramework.ScreenView;

//屏幕名， 是否使用QueneMode
[ScreenView("BaZiFanTui", false)]
public class ScreenView_BaZiFanTui: BDFramework.ScreenView.IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    /// <summary>
    /// Clears the loaded flag, then unloads the BaZiFanTui window.
    /// </summary>
    public void BeginExit()
    {
        IsLoad = false;
       
        BDFramework.Mgr.ManagerBase<BDFramework.UI.UIManager, BDFramework.UI.UIAttribute>.instance.UnLoadWindows(
			 (int)BDFramework.UI.WinEnum.BaZiFanTui); 
	}

	/// <summary>
	/// The window is loaded on every call, but it is shown on the bottom layer only when IsLoadPage
	/// is true. IsLoad mirrors that flag.
	/// </summary>
	public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        BDFramework.Mgr.ManagerBase<BDFramework.UI.UIManager, BDFramework.UI.UIAttribute>.instance.LoadWindows(
			 (int)BDFramework.UI.WinEnum.BaZiFanTui, true); 
		if (IsLoadPage)
        {

            BDFramework.Mgr.ManagerBase<BDFramework.UI.UIManager, BDFramework.UI.UIAttribute>.instance.ShowWindow(
			  (int)BDFramework.UI.WinEnum.BaZiFanTui, true, BDFramework.UI.UILayer.Bottom);		 
		}
	}


    /// <summary>
    /// Registers handlers for three "bz/" network routes. Each handler casts its payload to
    /// ApiResult and passes it to the window's static _thisPage, so that page must already exist
    /// when a response arrives.
    /// </summary>
    public void ScreenViewCodeBinding()
    {
		// This route delivers the reverse-lookup list to HandleFanTuiList.
		NetMessage.BlindCode("bz/GetShengRiByBaZi",(object obj)=>
		{
			Window_BaZiFanTui._thisPage.HandleFanTuiList((ApiResult)obj);
		}, false);
		
		// This route passes the purchase-status reply to HandleGetIsBuyPuTongPan.
		NetMessage.BlindCode("bz/GetIsBuyPuTongPan",(object obj)=>
		{
			Window_BaZiFanTui._thisPage.HandleGetIsBuyPuTongPan((ApiResult)obj);
		}, false);
		
		// This route passes the purchase result to HandleGouMaiPuTongPan.
		NetMessage.BlindCode("bz/UserGouMaiPuTongPan",(object obj)=>
		{
			Window_BaZiFanTui._thisPage.HandleGouMaiPuTongPan((ApiResult)obj);
		}, false);
    }
}
