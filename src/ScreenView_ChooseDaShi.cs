/*
 * Drives the ChooseDaShi screen: BeginInit loads the ChooseDaShi window and shows it on the bottom
 * layer only when IsLoadPage is true, BeginExit resets IsLoad and unloads it, and
 * ScreenViewCodeBinding hands ds/SelectMaster and ds/BuyInteract replies to MasterHelper.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

///	<summary>
/// 代码由csv生成
///	</summary>
[ScreenView("ChooseDaShi", false)]
public class ScreenView_ChooseDaShi : IScreenView
{
	public string Name { get; private set; }
	
	public bool IsLoad { get; private set; }
	/// <summary>
	/// 退出前
	/// </summary>
	public void BeginExit()
	{
this.IsLoad = false;
		UIManager.instance.UnLoadWindows((int)WinEnum.ChooseDaShi);
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void BeginInit(bool IsLoadPage = true)
	{
		//加载本屏幕对应
this.IsLoad = IsLoadPage;
		// The window is loaded even when IsLoadPage is false; that flag only decides whether it is
		// also shown.
		UIManager.instance.LoadWindows((int)WinEnum.ChooseDaShi, true);
		//如果要显示界面，执行下面的，默认是显示，不需要显示的话，传入false
		if (IsLoadPage)
		{
			UIManager.instance.ShowWindow((int)WinEnum.ChooseDaShi, true, UILayer.Bottom);
		}
	}

	/// <summary>
	/// 代码关联
	/// </summary>
	public void ScreenViewCodeBinding()
	{
		NetMessage.BlindCode("ds/SelectMaster", MasterHelper.ReceiveDsSelectMaster);

		NetMessage.BlindCode("ds/BuyInteract", MasterHelper.ReceiveDsBuyInteract);
	}


}
