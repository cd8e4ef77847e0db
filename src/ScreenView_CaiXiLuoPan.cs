/*
 * Screen view registered as "CaiXiLuoPan" that loads, optionally shows and unloads the compass
 * window with the same WinEnum id. The IsLoad flag follows the argument given to BeginInit and is
 * cleared again by BeginExit.
 */
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine.UI;

/// <summary>
/// 游戏场景类.
/// </summary>
[ScreenView("CaiXiLuoPan", false)]
public class ScreenView_CaiXiLuoPan : IScreenView
{
    /// <summary>
	/// 界面名
	/// </summary>
	public string Name { get; private set; }
    /// <summary>
    /// 是否加载了
    /// </summary>
    public bool IsLoad { get; private set; }

    /// <summary>
    /// 离开.
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.CaiXiLuoPan);
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        // The window is loaded in every case; passing false only skips ShowWindow and leaves
        // IsLoad false.
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.CaiXiLuoPan);
        //这里没有传asset参数，会自动去获取table_id所对应的ui设定，item_path路径
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.CaiXiLuoPan);
        }
    }

    /// <summary>
    /// Empty, so the view binds no code to its screen.
    /// </summary>
    public void ScreenViewCodeBinding()
    {

    }
}
