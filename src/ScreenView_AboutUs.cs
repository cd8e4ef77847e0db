/**
 *  ScreenView 自己的视图业务逻辑
 */

using BDFramework.ScreenView;

//屏幕名， 是否使用QueneMode
[ScreenView("AboutUs", false)]
public class ScreenView_AboutUs: BDFramework.ScreenView.IScreenView
{

    /// <summary>
    /// This is the same "NetData" channel name that the hotfix start-up uses, and it is created
    /// when this screen object is constructed.
    /// </summary>
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    /// <summary>
    /// Clears the loaded flag, then unloads the AboutUs window from the UI manager.
    /// </summary>
    public void BeginExit()
    {
        IsLoad = false;
       
        BDFramework.Mgr.ManagerBase<BDFramework.UI.UIManager, BDFramework.UI.UIAttribute>.instance.UnLoadWindows(
			 (int)BDFramework.UI.WinEnum.AboutUs); 
	}

	/// <summary>
	/// The window is loaded on every call, but it is shown on the bottom layer only when IsLoadPage
	/// is true. IsLoad records that choice.
	/// </summary>
	public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        BDFramework.Mgr.ManagerBase<BDFramework.UI.UIManager, BDFramework.UI.UIAttribute>.instance.LoadWindows(
			 (int)BDFramework.UI.WinEnum.AboutUs, true); 
		if (IsLoadPage)
        {

            BDFramework.Mgr.ManagerBase<BDFramework.UI.UIManager, BDFramework.UI.UIAttribute>.instance.ShowWindow(
			  (int)BDFramework.UI.WinEnum.AboutUs, true, BDFramework.UI.UILayer.Bottom);		 
		}
	}


    public void ScreenViewCodeBinding()
    {
    }
}
