/*
 * Screen view for the DaShiPingLun window, with the same load, show and unload steps as the list
 * screen, plus a network binding for the comment data.
 */
using BDFramework.ScreenView;
using BDFramework.UI;

/// <summary>
///   ScreenView大师评论
/// </summary>
[ScreenView("DaShiPingLun", false)]
public class ScreenView_DaShiPingLun : IScreenView
{
	public string Name { get; private set; }

	public bool IsLoad { get; private set; }


	public void BeginExit()
	{
		IsLoad = false;
		UIManager.instance.UnLoadWindows((int)WinEnum.DaShiPingLun);
	}

	public void BeginInit(bool IsLoadPage = true)
	{
		IsLoad = IsLoadPage;
		UIManager.instance.LoadWindows((int)WinEnum.DaShiPingLun, true);
		if (IsLoadPage)
		{
			UIManager.instance.ShowWindow((int)WinEnum.DaShiPingLun, true, UILayer.Bottom);
		}
	}

	public void ScreenViewCodeBinding()
	{
		// Queues the first comment page for the master in MasterHelper.DaShiDetail, and binds the
		// reply so its ApiResult goes to the window instance stored in
		// Window_DaShiPingLun._thisPage.
		NetMessage.ExpectedLoad("ds/GetMasterComment", string.Format("MasterId={0}&Page=1", MasterHelper.DaShiDetail.MasterId), null);
		NetMessage.BlindCode("ds/GetMasterComment", delegate(object api)
		{
			Window_DaShiPingLun._thisPage.LoadDataPage((ApiResult)api);
		}, false);
	}
}
