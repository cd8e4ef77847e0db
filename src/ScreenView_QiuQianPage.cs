/*
 * Loads the QiuQianPage window through UIManager on entry, showing it on the bottom layer only
 * when asked, and unloads it on exit. IsLoad records whether the window was shown.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// Screen view_ qiu qian page.
/// </summary>
[ScreenView("QiuQianPage", false)]
public class ScreenView_QiuQianPage : IScreenView
{ 

    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {

        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.QiuQianPage);

    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.QiuQianPage, true);
        // With false, the window is loaded but left hidden.
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.QiuQianPage, true, UILayer.Bottom);
        }
        Debug.Log("进入  QiuQianPage");

    }

    public void ScreenViewCodeBinding() { }
}
