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
        UIManager.Instance.UnLoadWindows((int) WindowsEnum.Window_YueBuKeTiMingXi);
    }

    /// <summary>
    /// 进入
    /// </summary>
    public  void BeginInit(bool IsLoadPage = true )
    {
        this.IsLoad = IsLoadPage;
        //加载资源
        UIManager.Instance.LoadWindows((int) WindowsEnum.Window_YueBuKeTiMingXi,true);
        if (IsLoadPage)
        {
            //显示page
            UIManager.Instance.ShowWindow((int) WindowsEnum.Window_YueBuKeTiMingXi, true, UILayer.Bottom);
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
