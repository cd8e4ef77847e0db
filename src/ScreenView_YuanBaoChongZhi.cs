/*
 * Registers the YuanBaoChongZhi screen. BeginInit loads the window and, if asked, shows it on the
 * bottom layer. BeginExit clears IsLoad and unloads the window. ScreenViewCodeBinding subscribes
 * to the GetYuanBaoList and BuyYuanBao keys on the NetData listener. It passes each reply, cast to
 * ApiResult, to the static _thisPage of Window_YuanBaoChongZhi, so those handlers depend on that
 * window's Init having set _thisPage.
 */
using System;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

[ScreenView("YuanBaoChongZhi")]
public class ScreenView_YuanBaoChongZhi:IScreenView
{
    protected DataListenerService listener = DataListenerServer.Create("NetData");

  public ScreenView_YuanBaoChongZhi(){}
  public string Name { get; private set; }
  public bool IsLoad { get; private set; }

  /// <summary>
  /// 退出释放
  /// </summary>
  public  void BeginExit()
  {
    //设置状态
    this.IsLoad = false;
    //释放UI资源
    UIManager.instance.UnLoadWindows((int) WinEnum.YuanBaoChongZhi);
  }

  /// <summary>
  /// 进入
  /// </summary>
  public  void BeginInit(bool IsLoadPage = true )
  {
    this.IsLoad = IsLoadPage;
    //加载资源
    UIManager.instance.LoadWindows((int) WinEnum.YuanBaoChongZhi,true);
    // With IsLoadPage false the window is loaded but not shown, and IsLoad stays false.
    if (IsLoadPage)
    {
      //显示page
      UIManager.instance.ShowWindow((int) WinEnum.YuanBaoChongZhi, true, UILayer.Bottom);
    }

    Debug.Log("进入  YuanBaoChongZhi");
  }

    /// <summary>
    /// 绑定界面代码
    /// </summary>
    protected void BlindCode(string optname,System.Action<object> action,bool IsMany = false)
    {
        // Each binding first registers the key and then attaches the handler, passing IsMany
        // through unchanged.
        listener.AddData(optname);
        listener.AddListenerMany(optname, action, IsMany);
    }

    /// <summary>
    /// 绑定代码
    /// </summary>        
    public void ScreenViewCodeBinding()
    {                
        BlindCode("GetYuanBaoList",(obj)=>
        {
                 Window_YuanBaoChongZhi._thisPage.HandleYuanBaoList((ApiResult)obj);
        });
        BlindCode("BuyYuanBao",(obj)=> 
        {
                 Window_YuanBaoChongZhi._thisPage.HandleBuyYuanBao((ApiResult)obj);
        });
    }
}
