using BDFramework.ScreenView;
using BDFramework.UI;
using DataListener;
using UnityEngine;

[ScreenView("GongDengPage", false)]
public class ScreenView_GongDengPage : IScreenView
{

    public ScreenView_GongDengPage() {

    }
    /// <summary>
    /// Creates a listener service on the "NetData" channel when the page is built.
    /// </summary>
    protected DataListenerService ddd = DataListenerServer.Create("NetData");
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit() {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WindowEnum.Window_GongDengPage);
    }

    public void BeginInit(bool IsLoadPage = true) {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WindowEnum.Window_GongDengPage, true);

        if (IsLoadPage) {
            //显示首页
            UIManager.instance.ShowWindow((int)WindowEnum.Window_GongDengPage, true, BDFramework.UI.UILayer.Bottom);
        }

        // Logged each time the page starts, whether or not it is shown.
        Debug.Log("进入  GongDengPage");
    }

    public void ScreenViewCodeBinding() {
		
    }
}
