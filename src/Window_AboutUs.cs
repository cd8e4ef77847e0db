using System;
using System.Linq.Expressions;
using BDFramework.UI;

using UnityEngine;

/// <summary>
///  代码绑定和初始化
/// </summary>
[global::BDFramework.UI.UI(83, "Windows/AboutUs")]
public class Window_AboutUs:AWindow
{
	/// <summary>
   /// 成员绑定
   /// </summary>
	#region UI绑定


	[BDFramework.UI.TransformPath("StatusBar")]
	public UnityEngine.UI.RawImage StatusBar;
	
	[BDFramework.UI.TransformPath("TitleBar")]
	public UnityEngine.UI.RawImage TitleBar;
	
	[BDFramework.UI.TransformPath("TitleBar/back")]
	public UIMessageButton btn_back;
	
	[BDFramework.UI.TransformPath("Version")]
	public UnityEngine.UI.Text text_Version;
	
	[BDFramework.UI.TransformPath("Copyright")]
	public UnityEngine.UI.Text text_Copyright;
	

	#endregion

   /// <summary>
   /// 窗口初始化
   /// </summary>
   #region 窗口生命周期


	public Window_AboutUs(string path) : base(path)
	{
		
	}


	/// <summary>
	/// Base Init runs first because the tagged fields below are used directly and must already be
	/// bound.
	/// </summary>
	public override void Init()
	{
		base.Init();

			//状态栏颜色
		StatusBar.color  = 	CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		//标题栏颜色
		TitleBar.color  = 	CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

		// Application.version returns the version set in the build's player settings.
		text_Version.text = Application.version;//当前版本号
		// The year is read when Init runs, so the text shows the year in which the window was
		// opened.
		text_Copyright.text = "Copyright © "+DateTime.Now.Year;//当前年份

		//返回上一页操作
		btn_back.AddClickEvent(() =>
		{
			// The back button returns to the previous page through CommonUtil.
			CommonUtil.BackPage();
		});
	}

	public override void Destroy()
	{
		base.Destroy();
	}


	public override void Close()
	{
		base.Close();
	}


	public override void Update()
	{
		base.Update();
	}
    #endregion
}
