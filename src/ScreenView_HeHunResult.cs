/*
 * Wraps the marriage-match result window as a screen. The window loads on init, shows on the
 * bottom layer only when IsLoadPage is true, and unloads on exit.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

[ScreenView("HeHunResult", isMainLayer: false)]
public class ScreenView_HeHunResult : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.HeHunResult);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.HeHunResult, IsBlock: true);

        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.HeHunResult, IsBlock: true, UILayer.Bottom);
        }
        Debug.Log("进入  HeHunResult");
    }

    /// <summary>
    /// No replies are bound here; the window reads its stored "bz/GetBaZiHeHun" result itself in
    /// FirstLoadData.
    /// </summary>
    public void ScreenViewCodeBinding()
    {

    }
}
