/*
 * Screen view for SharePicPage, built like the SharePage view: entering loads and shows the window
 * on the bottom UI layer, and leaving sets IsLoad false before unloading it.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
[ScreenView("SharePicPage", false)]
public class ScreenView_SharePicPage : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.SharePicPage);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        // IsLoadPage is ignored; every entry shows the window.
        IsLoad = true;
        UIManager.instance.LoadWindows((int)WinEnum.SharePicPage, true);
        UIManager.instance.ShowWindow((int)WinEnum.SharePicPage, true, UILayer.Bottom);
        Debug.Log("进入  SharePicPage");
    }

    public void ScreenViewCodeBinding()
    {
    }
}
