/*
 * Drives the WenDaTiWen window. BeginInit loads it, shows it only when asked and logs entry.
 * BeginExit clears IsLoad and unloads it.
 */
using BDFramework.UI;
using UnityEngine;
using BDFramework.ScreenView;

/// <summary>
/// ScreenView_WenDaTiWen
/// 视图
/// Tip:唯一代码不能省
/// </summary>
[ScreenView(("WenDaTiWen"), false)]
public class ScreenView_WenDaTiWen : IScreenView
{
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    /// <summary>
    /// 加载界面
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        // Passing false leaves the window loaded but hidden, with IsLoad false.
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.WenDaTiWen);

        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.WenDaTiWen);
        }
        Debug.Log("进入  WenDaTiWen");
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.WenDaTiWen);
    }

    public void ScreenViewCodeBinding()
    {
    }
}
