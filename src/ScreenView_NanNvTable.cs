/*
 * Loads the NanNvTable window on init and shows it on the bottom layer only when IsLoadPage is
 * true. On exit it unloads the window. IsLoad copies that flag and is cleared on exit.
 */
using BDFramework.ScreenView;
using UnityEngine;
using BDFramework.UI;


[ScreenView("NanNvTable", false)]
public class ScreenView_NanNvTable : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.NanNvTable);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.NanNvTable, true);
        // When IsLoadPage is false, the window is loaded but stays hidden.
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.NanNvTable, true, UILayer.Bottom);
        }
        Debug.Log("进入  NanNvTable");
    }

    public void ScreenViewCodeBinding()
    {
    }
}
