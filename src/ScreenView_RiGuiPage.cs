/*
 * Loads the RiGuiPage window through UIManager on entry, showing it on the bottom layer only when
 * asked, and unloads it on exit. IsLoad records whether it was shown.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// Screen view_ ri gui page.
/// </summary>
[ScreenView("RiGuiPage", false)]
public class ScreenView_RiGuiPage : IScreenView
{
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {

        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.RiGuiPage);

    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.RiGuiPage, true);
        // With false, the window is loaded but not displayed, and IsLoad reads false.
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.RiGuiPage, true, UILayer.Bottom);
        }
        Debug.Log("进入  RiGuiPage");
    }

    public void ScreenViewCodeBinding() { }
}
