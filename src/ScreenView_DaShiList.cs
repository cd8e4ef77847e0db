/*
 * Screen view that ties the DaShiList window to the screen lifecycle: initialising loads the
 * window and, when asked, shows it on the bottom layer; exiting unloads it.
 */
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using LitJson;
using BDFramework.ScreenView;

/// <summary>
///   ScreenView大师列表
/// </summary>
[ScreenView("DaShiList", false)]
public class ScreenView_DaShiList : IScreenView
{
	public string Name { get; private set; }

	public bool IsLoad { get; private set; }


	public void BeginExit()
	{
		IsLoad = false;
		UIManager.instance.UnLoadWindows((int)WinEnum.DaShiList);
	}

	public void BeginInit(bool IsLoadPage = true)
	{
		// IsLoad mirrors the flag, so a load that does not show the window reports false.
		IsLoad = IsLoadPage;
		UIManager.instance.LoadWindows((int)WinEnum.DaShiList, true);
		if (IsLoadPage)
		{
			UIManager.instance.ShowWindow((int)WinEnum.DaShiList, true, UILayer.Bottom);
		}
	}

	public void ScreenViewCodeBinding()
	{
	}
}
