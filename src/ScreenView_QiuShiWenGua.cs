/*
 * Loads the QiuShiWenGua window through UIManager on entry, showing it on the bottom layer only
 * when asked, and unloads it on exit. IsLoad records whether it was shown.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// Screen view_ qiu shi wen gua.
/// </summary>
[ScreenView("QiuShiWenGua", false)]
public class ScreenView_QiuShiWenGua : IScreenView
{
    
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.QiuShiWenGua);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.QiuShiWenGua, true);
        // When IsLoadPage is false, the window is loaded but stays hidden.
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.QiuShiWenGua, true, UILayer.Bottom);
        }

    }

    public void ScreenViewCodeBinding() { }
}
