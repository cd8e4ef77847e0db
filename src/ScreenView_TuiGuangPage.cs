/*
 * Drives the TuiGuangPage window. BeginInit loads it and shows it only when IsLoadPage is true,
 * and BeginExit clears IsLoad and unloads it. Update, FixedUpdate and ScreenViewCodeBinding are
 * empty.
 */
using BDFramework.UI;
using UnityEngine;
using BDFramework.ScreenView;

/// <summary>
/// ScreenView_TuiGuangPage
/// 视图
/// Tip:唯一代码不能省
/// </summary>
[ScreenView(("TuiGuangPage"), false)]
public class ScreenView_TuiGuangPage : IScreenView
{
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    /// <summary>
    /// 加载界面
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.TuiGuangPage);
        // IsLoad was just copied from IsLoadPage, so passing false loads the window without
        // showing it.
        if (IsLoad)
        {
            UIManager.instance.ShowWindow((int)WinEnum.TuiGuangPage);
        }
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.TuiGuangPage);
    }

    /// <summary>
    /// UI监听
    /// </summary>
    /// <param name="delta"></param>
    public void Update(float delta)
    {
    }

    /// <summary>
    /// 固定帧监听.30ms
    /// </summary>
    /// <param name="delta"></param>
    public void FixedUpdate(float delta)
    {
    }

    public void ScreenViewCodeBinding()
    {
    }
}
