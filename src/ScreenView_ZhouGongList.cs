/*
 * Drives the ZhouGongList page. BeginInit loads the window and shows it only when IsLoadPage is
 * true, and BeginExit clears IsLoad and unloads it. ScreenViewCodeBinding routes replies from both
 * list endpoints into the open window through the static Window_ZhouGongList._page field, so those
 * replies expect Window_ZhouGongList.Init to have run first.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 由UI工具自动生成，请勿手动修改
/// </summary>
[ScreenView("ZhouGongList", false)]
public class ScreenView_ZhouGongList : IScreenView
{
  /// <summary>
  /// 构造
  /// </summary>
  public ScreenView_ZhouGongList()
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
    UIManager.instance.UnLoadWindows((int)WinEnum.ZhouGongList);
  }

  /// <summary>
  /// 进入页面
  /// </summary>
  /// <param name="IsLoadPage"></param>
  public void BeginInit(bool IsLoadPage = true)
  {
      IsLoad = IsLoadPage;
      UIManager.instance.LoadWindows((int)WinEnum.ZhouGongList);
      if (IsLoadPage)
      {
          UIManager.instance.ShowWindow((int)WinEnum.ZhouGongList, true);
      }
        Debug.Log("进入  ZhouGongList");
    }
    /// <summary>
    /// 绑定Code到视图
    /// </summary>
    public void ScreenViewCodeBinding()
  {
        // Both handlers decode ReturnData into items and pass them to LoadData, which appends.
        // Later pages requested by the load-more button therefore add to the list instead of
        // replacing it.
        NetMessage.BlindCode("jc/SearchJieMeng", (api) => {
            Window_ZhouGongList._page.LoadData(JsonMapper.ToObject<List<ZhouGongJieMengModel>>((api as ApiResult).ReturnData));
        }, false);
        NetMessage.BlindCode("jc/GetSonClassify", (api) => {
            Window_ZhouGongList._page.LoadData(JsonMapper.ToObject<List<ZhouGongJieMengModel>>((api as ApiResult).ReturnData));
        }, false);
    }
}
