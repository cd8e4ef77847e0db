/*
 * Registers the screen view for the BaZiPaiPan window: it loads the window through UIManager,
 * shows it only when asked, and unloads it on exit. It also binds two network response codes to
 * handlers on that window. Both callbacks go through Window_BaZiPaiPan._thisPage, so that field
 * must be set before a response arrives.
 */
using BDFramework.UI;
using BDFramework.ScreenView;
using BDFramework.Mgr;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  八字排盘页
/// </summary>
[ScreenView("BaZiPaiPan")]
public class ScreenView_BaZiPaiPan : IScreenView
{
    /*
     * 实现的接口在ScreenView里查看
     */
    public bool IsLoad { get; private set; }
    public string Name { get; private set; }

    /// <summary>
	/// 退出
	/// </summary>
	public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.BaZiPaiPan);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        // IsLoad records the flag, but LoadWindows runs either way. With false, the window is
        // loaded but stays hidden.
        IsLoad = IsLoadPage;

        //加载窗体01
        UIManager.instance.LoadWindows((int)WinEnum.BaZiPaiPan);

        //显示窗体01
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.BaZiPaiPan);
        }
    }

    /// <summary>
    /// 绑定Code
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        // Each response object is cast to ApiResult before it is handed to the window's matching
        // handler.
        NetMessage.BlindCode("bz/GetIsBuyPuTongPan", (obj) =>
        {
            Window_BaZiPaiPan._thisPage.HandleGetIsBuyPuTongPan((ApiResult)obj);
        }, false);

        NetMessage.BlindCode("bz/UserGouMaiPuTongPan", (obj) =>
        {
            Window_BaZiPaiPan._thisPage.HandleGouMaiPuTongPan((ApiResult)obj);
        }, false);
    }
}
