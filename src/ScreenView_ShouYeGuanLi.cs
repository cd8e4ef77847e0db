/*
 * Screen view that loads the ShouYeGuanLi window on entry and shows it only when IsLoadPage is
 * true. It unloads the window on exit, and IsLoad tracks whether display was requested.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using LitJson;
using BDFramework.Net;

[ScreenView("ShouYeGuanLi", false)]
public class ScreenView_ShouYeGuanLi : IScreenView
{
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.ShouYeGuanLi);
    }
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.ShouYeGuanLi);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.ShouYeGuanLi);
        }
        UnityEngine.Debug.Log("进入  ShouYeGuanLi");
    }
    /// <summary>
    /// No network responses are bound for this screen.
    /// </summary>
    public void ScreenViewCodeBinding()
    {

    }
}
