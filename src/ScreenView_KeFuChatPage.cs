/*
 * Ties the KeFuChatPage window to the screen-view lifecycle. BeginInit always loads the window but
 * shows it only when IsLoadPage is true, and BeginExit clears IsLoad and unloads the window.
 * ScreenViewCodeBinding registers two NetMessage handlers, one for KeFu and one for Notice, and
 * each parses ReturnData as a ChatRoomMessageKey before handing it to the window.
 */
using System;
using BDFramework.ScreenView;
using BDFramework.UI;
using LitJson;
using UnityEngine;

/// <summary>
///   场景视图_客服页面
/// </summary>
[ScreenView("KeFuChatPage")]
public class ScreenView_KeFuChatPage : IScreenView
{
	#region 属性

	public String Name { get; private set; }

	public bool IsLoad { get; private set; }


	#endregion

	#region 接口方法

	/// <summary>
	///   退出场景视图
	/// </summary>
	public void BeginExit()
	{
		this.IsLoad = false;
		//卸载窗口
		UIManager.instance.UnLoadWindows((int)WinEnum.KeFuChatPage);
	}

	/// <summary>
	///   初始化场景视图
	/// </summary>
	public void BeginInit(bool IsLoadPage = true)
	{
		this.IsLoad = IsLoadPage;
		//加载窗口
		UIManager.instance
		         .LoadWindows((int)WinEnum.KeFuChatPage);
		if (IsLoadPage)
		{
			UIManager.instance
			         .ShowWindow((int)WinEnum.KeFuChatPage, true);
		}
		Debug.Log("进入  KeFuChatPage");
	}

	/// <summary>
	///   场景绑定协议，回调事件监听更新界面
	/// </summary>
	public void ScreenViewCodeBinding()
	{
		//加载客服消息
		NetMessage.BlindCode(string.Format("GetMessage{0}", (int)PlateEnumCode.KeFu), (r) =>
		{
			var op = (OperationResponse)r;
			// Both handlers reach the window only through its static _thisPage, which
			// Window_KeFuChatPage.Init assigns, so the window must be initialized before any reply
			// arrives.
			Window_KeFuChatPage._thisPage.GetMessage(JsonMapper.ToObject<ChatRoomMessageKey>(op.ReturnData));
		});

		//加载通知消息
		NetMessage.BlindCode(string.Format("GetMessage{0}", (int)PlateEnumCode.Notice), (r) =>
		{
			var op = (OperationResponse)r;
			Window_KeFuChatPage._thisPage.GetTongZhi(JsonMapper.ToObject<ChatRoomMessageKey>(op.ReturnData));
		});
	}

	#endregion
}
