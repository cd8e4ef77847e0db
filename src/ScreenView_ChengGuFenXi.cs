/*
 * Ties the ChengGuFenXi screen to its window: BeginInit loads it and shows it on the bottom layer,
 * BeginExit clears IsLoad and unloads it, and ScreenViewCodeBinding sends jc/UserBuyChengGu
 * replies to the window's purchase handler.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

///	<summary>
/// 代码由csv生成
///	</summary>
[ScreenView("ChengGuFenXi", false)]
public class ScreenView_ChengGuFenXi : IScreenView
{
	public string Name { get; private set; }
	
	public bool IsLoad { get; private set; }
	/// <summary>
	/// 退出前
	/// </summary>
	public void BeginExit()
	{
this.IsLoad = false;
		UIManager.instance.UnLoadWindows((int)WinEnum.ChengGuFenXi);
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void BeginInit(bool IsLoadPage = true)
	{
		//加载本屏幕对应
this.IsLoad = IsLoadPage;
		UIManager.instance.LoadWindows((int)WinEnum.ChengGuFenXi, true);
		//如果要显示界面，执行下面的，默认是显示，不需要显示的话，传入false
		if (IsLoadPage)
		{
			UIManager.instance.ShowWindow((int)WinEnum.ChengGuFenXi, true, UILayer.Bottom);
		}
	}

	/// <summary>
	/// 代码关联
	/// </summary>
	public void ScreenViewCodeBinding()
	{
		// Goes through the static Window_ChengGuFenXi._thisPage, which is set only in that
		// window's Init and is null until then.
		NetMessage.BlindCode("jc/UserBuyChengGu", (obj) => { Window_ChengGuFenXi._thisPage.HandleUserBuyChengGu((ApiResult)obj); });
	}


}
