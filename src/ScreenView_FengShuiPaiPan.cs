/*
 * Registers the screen named FengShuiPaiPan and drives its single window through UIManager.
 * BeginInit sets IsLoad from its argument, loads the window, and shows it on the bottom layer only
 * when IsLoadPage is true. BeginExit clears IsLoad and unloads the window.
 */
using BDFramework.UI;
using
UnityEngine;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using UnityEngine.UI;
using DG.Tweening;

[ScreenView("FengShuiPaiPan", false)]
public class ScreenView_FengShuiPaiPan : IScreenView
{
	public string Name { get; private set; }
	public bool IsLoad { get; private set; }

	public void BeginExit()
	{
		IsLoad = false;
		UIManager.instance.UnLoadWindows((int)WinEnum.FengShuiPaiPan);
	}

	public void BeginInit(bool IsLoadPage = true)
	{
		IsLoad = IsLoadPage;
		UIManager.instance.LoadWindows((int)WinEnum.FengShuiPaiPan, true);
		if (IsLoadPage)
		{
			UIManager.instance.ShowWindow((int)WinEnum.FengShuiPaiPan, true, UILayer.Bottom);
		}
	}

	public void ScreenViewCodeBinding()
	{
	}
}
