/*
 * Wraps the number-calculation detail window as a navigable screen. The window loads on init,
 * shows on the bottom layer only when IsLoadPage is true, and unloads on exit.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using BDFramework.ResourceMgr;

[ScreenView("HaoMaDetail", isMainLayer: false)]
public class ScreenView_HaoMaDetail : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.HaoMaDetail);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.HaoMaDetail, IsBlock: true);

        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.HaoMaDetail, IsBlock: true, UILayer.Bottom);
        }
        Debug.Log("进入  HaoMaDetail");
    }

    /// <summary>
    /// Nothing is bound, because Window_HaoMaDetail reads its result from NetMessage's data store
    /// rather than from a live reply.
    /// </summary>
    public void ScreenViewCodeBinding()
    {

    }
}
