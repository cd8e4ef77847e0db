/*
 * Registers the YuanBaoMingXi screen. BeginInit loads the window and shows it on the bottom layer
 * unless told not to. BeginExit clears IsLoad and unloads the window. ScreenViewCodeBinding
 * subscribes to GetIntegralDetailed on the NetData listener. Each reply is cast to ApiResult and
 * handed to Window_YuanBaoMingXi._thisPage.HandleYuanBaoDetailed, which only works once that
 * window's Init has stored _thisPage.
 */
using System;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

[ScreenView("YuanBaoMingXi")]
public class ScreenView_YuanBaoMingXi:IScreenView
{
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    public ScreenView_YuanBaoMingXi(){}
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    
    /// <summary>
    /// 绑定界面代码
    /// </summary>
    protected void BlindCode(string optname,System.Action<object> action,bool IsMany = false)
    {
        listener.AddData(optname);
        listener.AddListenerMany(optname, action, IsMany);
    }

    /// <summary>
    /// 退出释放
    /// </summary>
    public  void BeginExit()
    {
        //设置状态
        this.IsLoad = false;
        //释放UI资源
        UIManager.instance.UnLoadWindows((int) WinEnum.YuanBaoMingXi);
    }

    /// <summary>
    /// 进入
    /// </summary>
    public  void BeginInit(bool IsLoadPage = true )
    {
        this.IsLoad = IsLoadPage;
        //加载资源
        UIManager.instance.LoadWindows((int) WinEnum.YuanBaoMingXi,true);
        // Passing false loads the window without showing it and leaves IsLoad false.
        if (IsLoadPage)
        {
            //显示page
            UIManager.instance.ShowWindow((int) WinEnum.YuanBaoMingXi, true, UILayer.Bottom);
        }

        Debug.Log("进入  YuanBaoMingXi");
    }

    /// <summary>
    /// 绑定代码
    /// </summary>        
    public void ScreenViewCodeBinding()
    {                
        BlindCode("GetIntegralDetailed",(obj)=>
        {
                 // The cast assumes the listener always delivers an ApiResult for this key.
                 Window_YuanBaoMingXi._thisPage.HandleYuanBaoDetailed((ApiResult)obj);
        });
    }
}
