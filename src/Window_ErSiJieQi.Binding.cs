using System.Diagnostics;
using BDFramework.UI;
using BDFramework.ResourceMgr;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// Window_ErShiSiJieQi
/// Window_ErShiSiJieQi
/// </summary>
[UI(64,"Windows/ErSiJieQi")]
public partial class Window_ErSiJieQi: AWindow
{
	//绑定所有UGUI组件
	//如果编译出错，这边需要手动把被删掉的代码修复 ( •̀ ω •́ )
	
	/// <summary>
	///  StatusBar
	/// </summary>
	[TransformPath("StatusBar")]
	public RawImage StatusBar;
	
	/// <summary>
	///  TitleBar
	/// </summary>
	[TransformPath("TitleBar")]
	public RawImage TitleBar;
	
	/// <summary>
	///  TitleBar/back
	/// </summary>
	[TransformPath("TitleBar/back")]
	public UIMessageButton btn_back;
	
	/// <summary>
	///  TitleBar/title
	/// </summary>
	[TransformPath("TitleBar/title")]
	public Text text_title;
	
	/// <summary>
	///  ScrollView/Viewport/Content
	/// </summary>
	[TransformPath("ScrollView/Viewport/Content")]
	public Transform rect_JieQiContent;
	
	/// <summary>
	///  ScrollView/Viewport/JieQiGe
	/// </summary>
	[TransformPath("ScrollView/Viewport/JieQiGe")]
	public RawImage rect_ErShiSiJieQiGe;
	
	/// <summary>
	///  ScrollView/Viewport/Item
	/// </summary>
	[TransformPath("ScrollView/Viewport/Item")]
	public Transform rect_JieQiItem;
	
	/// <summary>
	///  ScrollView/Viewport/JieShao
	/// </summary>
	[TransformPath("ScrollView/Viewport/JieShao")]
	public Transform rect_JieQiJieShao;
	
	//自定义代码，绑定代码请写这个分部类的其他分部函数
}
