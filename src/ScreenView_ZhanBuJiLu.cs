using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// 由UI工具自动生成，请勿手动修改
/// </summary>
[ScreenView("ZhanBuJiLu", false)]
public class ScreenView_ZhanBuJiLu : IScreenView
{
  /// <summary>
  /// 构造
  /// </summary>
  public ScreenView_ZhanBuJiLu()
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
    UIManager.instance.UnLoadWindows((int)WinEnum.ZhanBuJiLu);
  }

  /// <summary>
  /// 进入页面
  /// </summary>
  /// <param name="IsLoadPage"></param>
  public void BeginInit(bool IsLoadPage = true)
  {
      // IsLoad mirrors the argument; with false the window is created but not shown.
      IsLoad = IsLoadPage;
      UIManager.instance.LoadWindows((int)WinEnum.ZhanBuJiLu);
      if (IsLoadPage)
      {
          // Showing is skipped when IsLoadPage is false, leaving display to the caller.
          UIManager.instance.ShowWindow((int)WinEnum.ZhanBuJiLu, true);
      }
     
    }

    /// <summary>
    /// 绑定Code到视图
    /// </summary>
    public void ScreenViewCodeBinding()
  {
    
  }
}
