using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
/// <summary>
/// Shows window 85 on the bottom layer and unloads it again on exit.
/// </summary>
[ScreenView("SharePage", false)]
public class ScreenView_SharePage : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows(85);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = true;
        UIManager.instance.LoadWindows(85, true);
        UIManager.instance.ShowWindow(85, true, UILayer.Bottom);
        Debug.Log("进入  SharePage");
    }

    public void ScreenViewCodeBinding()
    {
    }
}
