/*
 * Screen-level lifecycle for the GongDengPage window. BeginInit loads it and shows it on the
 * bottom layer when IsLoadPage is true, and BeginExit clears IsLoad and unloads it.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

[ScreenView("GongDengPage", false)]
public class ScreenView_GongDengPage : IScreenView
{

    public ScreenView_GongDengPage() {

    }
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit() {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.GongDengPage);
    }

    public void BeginInit(bool IsLoadPage = true) {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.GongDengPage, true);

        if (IsLoadPage) {
            //显示首页
            UIManager.instance.ShowWindow((int)WinEnum.GongDengPage, true, BDFramework.UI.UILayer.Bottom);
        }

        Debug.Log("进入  GongDengPage");
    }

    /// <summary>
    /// No network handlers are bound here, because Window_GongDengPage builds its list from
    /// BlessTowerHelper data during Init.
    /// </summary>
    public void ScreenViewCodeBinding() {
		
    }
}
