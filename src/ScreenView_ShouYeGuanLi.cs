using Message.CL2C;
using BDFramework.ScreenView;
using BDFramework.UI;
using Config;
using LC.Protobuff;
using LitJson;
using BDFramework.Net;

[ScreenView("ShouYeGuanLi", false)]
public class ScreenView_ShouYeGuanLi : IScreenView
{
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    /// <summary>
    /// Exit clears IsLoad and unloads the window, so the next entry builds it again.
    /// </summary>
    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinUIEnum.Window_ShouYeGuanLi);
    }
    /// <summary>
    /// Loading always happens; showing only when IsLoadPage is true, which lets the screen be
    /// preloaded without becoming visible.
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinUIEnum.Window_ShouYeGuanLi);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinUIEnum.Window_ShouYeGuanLi);
        }
        UnityEngine.Debug.Log("进入  ShouYeGuanLi");
    }
    public void ScreenViewCodeBinding()
    {

    }
}
