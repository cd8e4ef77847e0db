/*
 * Loads the PaiHangBang window on init and shows it on the bottom layer only when IsLoadPage is
 * true. On exit it unloads the window. IsLoad copies that flag and is cleared on exit.
 */
using BDFramework.ScreenView;
using UnityEngine;
using BDFramework.UI;


[ScreenView("PaiHangBang", false)]
public class ScreenView_PaiHangBang : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.PaiHangBang);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        // The window is loaded in both cases; only showing it depends on IsLoadPage.
        UIManager.instance.LoadWindows((int)WinEnum.PaiHangBang, true);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.PaiHangBang, true, UILayer.Bottom);
        }
        Debug.Log("进入  PaiHangBang");
    }

    public void ScreenViewCodeBinding()
    {
    }
}
