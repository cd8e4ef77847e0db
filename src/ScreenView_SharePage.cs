/*
 * Screen view for SharePage: entering loads and shows its window on the bottom UI layer, leaving
 * unloads it, and IsLoad tracks which of the two happened last.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
[ScreenView("SharePage", false)]
public class ScreenView_SharePage : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.SharePage);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        // IsLoadPage is not read here, so every entry shows the window.
        IsLoad = true;
        UIManager.instance.LoadWindows((int)WinEnum.SharePage, true);
        UIManager.instance.ShowWindow((int)WinEnum.SharePage, true, UILayer.Bottom);
        Debug.Log("进入  SharePage");
    }

    public void ScreenViewCodeBinding()
    {
    }
}
