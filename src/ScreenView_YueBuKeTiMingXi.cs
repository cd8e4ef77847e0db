/*
 * Loads, shows and unloads the YueBuKeTiMingXi window with the same BeginInit and BeginExit steps
 * as the other screen views. ScreenViewCodeBinding registers nothing, so no network reply is
 * routed to a window from here.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

[ScreenView("YueBuKeTiMingXi")]
public class ScreenView_YueBuKeTiMingXi:IScreenView
{
    public ScreenView_YueBuKeTiMingXi(){}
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
        UIManager.instance.UnLoadWindows((int) WinEnum.YueBuKeTiMingXi);
    }

    /// <summary>
    /// 进入
    /// </summary>
    public  void BeginInit(bool IsLoadPage = true )
    {
        this.IsLoad = IsLoadPage;
        //加载资源
        UIManager.instance.LoadWindows((int) WinEnum.YueBuKeTiMingXi,true);
        // Passing false loads the window without showing it and leaves IsLoad false.
        if (IsLoadPage)
        {
            //显示page
            UIManager.instance.ShowWindow((int) WinEnum.YueBuKeTiMingXi, true, UILayer.Bottom);
        }

        Debug.Log("进入  YueBuKeTiMingXi");
    }

    /// <summary>
    /// 绑定代码
    /// </summary>        
    public void ScreenViewCodeBinding()
    {                
    }
}
