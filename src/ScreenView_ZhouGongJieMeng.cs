using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// 由UI工具自动生成，请勿手动修改
/// </summary>
[ScreenView("ZhouGongJieMeng", false)]
public class ScreenView_ZhouGongJieMeng : IScreenView
{
  /// <summary>
  /// 构造
  /// </summary>
  public ScreenView_ZhouGongJieMeng()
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
    UIManager.instance.UnLoadWindows((int)WinEnum.ZhouGongJieMeng);
  }

  /// <summary>
  /// 进入页面
  /// </summary>
  /// <param name="IsLoadPage"></param>
  public void BeginInit(bool IsLoadPage = true)
  {
      // With IsLoadPage false the window is loaded but left hidden, and IsLoad stays false.
      IsLoad = IsLoadPage;
      UIManager.instance.LoadWindows((int)WinEnum.ZhouGongJieMeng);
      if (IsLoadPage)
      {
          UIManager.instance.ShowWindow((int)WinEnum.ZhouGongJieMeng, true);
      }
        Debug.Log("进入  ZhouGongJieMeng");
    }

    /// <summary>
    /// 绑定Code到视图
    /// </summary>
    public void ScreenViewCodeBinding()
  {
    
  }
}
