using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// 由UI工具自动生成，请勿手动修改
/// </summary>
[ScreenView("ZeRiListPage", false)]
public class ScreenView_ZeRiListPage : IScreenView
{
  /// <summary>
  /// 构造
  /// </summary>
  public ScreenView_ZeRiListPage()
  {
  }

  /// <summary>
  /// 名称
  /// </summary>
  public string Name { get; private set; }

  /// <summary>
  /// 页面是否加载
  /// </summary>
  public bool IsLoad { get; private set; }

  /// <summary>
  /// 离开页面
  /// </summary>
  public void BeginExit()
  {
    IsLoad = false;
    UIManager.instance.UnLoadWindows((int)WinEnum.ZeRiListPage);
  }

  /// <summary>
  /// 进入页面
  /// </summary>
  /// <param name="IsLoadPage"></param>
  public void BeginInit(bool IsLoadPage = true)
  {
      // IsLoad mirrors the argument, so a page loaded with false counts as not loaded even though
      // its window has been created.
      IsLoad = IsLoadPage;
      UIManager.instance.LoadWindows((int)WinEnum.ZeRiListPage);
      if (IsLoadPage)
      {
          // With false the window is only loaded, not shown, so it can be prepared ahead and shown
          // later by the caller.
          UIManager.instance.ShowWindow((int)WinEnum.ZeRiListPage, true);
      }
        Debug.Log("进入  ZeRiListPage");
    }

    /// <summary>
    /// 绑定Code到视图
    /// </summary>
    public void ScreenViewCodeBinding()
  {
    
  }
}
