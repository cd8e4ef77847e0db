/*
 * Drives the ZiXunChatPage window. BeginInit loads it and shows it only when IsLoadPage is true,
 * BeginExit unloads it, and the binding handles replies from the ds/MasterStatement endpoint.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// 由UI工具自动生成，请勿手动修改
/// </summary>
[ScreenView("ZiXunChatPage", false)]
public class ScreenView_ZiXunChatPage : IScreenView
{
  /// <summary>
  /// 构造
  /// </summary>
  public ScreenView_ZiXunChatPage()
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
    UIManager.instance.UnLoadWindows((int)WinEnum.ZiXunChatPage);
  }

  /// <summary>
  /// 进入页面
  /// </summary>
  /// <param name="IsLoadPage"></param>
  public void BeginInit(bool IsLoadPage = true)
  {
      IsLoad = IsLoadPage;
      UIManager.instance.LoadWindows((int)WinEnum.ZiXunChatPage);
      // With IsLoadPage false the window is loaded but stays hidden, and IsLoad records false.
      if (IsLoadPage)
      {
          UIManager.instance.ShowWindow((int)WinEnum.ZiXunChatPage, true);
      }
    }

    /// <summary>
    /// 绑定Code到视图
    /// </summary>
    public void ScreenViewCodeBinding()
  {
        // ReturnMessage is toasted on every reply, success or not. Only ReturnCode 0 calls
        // MasterStatement, on the window held in Window_ZiXunChatPage._thisPage.
        NetMessage.BlindCode("ds/MasterStatement", (api) => {

            var returnjson = api as ApiResult;
            CommonUtil.Toast(returnjson.ReturnMessage);
            if (returnjson.ReturnCode == 0)
            {
                Window_ZiXunChatPage._thisPage.MasterStatement();
            }
        },false);
    }
}
