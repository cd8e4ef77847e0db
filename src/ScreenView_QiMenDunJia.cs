/*
 * Screen view for the QiMenDunJia window. BeginInit loads it and shows it when IsLoadPage is true,
 * BeginExit resets IsLoad and unloads it, and it binds no network messages.
 */
using BDFramework;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;
using LitJson;

[UnityEngine.Scripting.Preserve]
[ScreenView("QiMenDunJia", false)]
public class ScreenView_QiMenDunJia : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

	public void BeginExit()
	{
		IsLoad = false;
        //删除窗口 
        UIManager.instance.UnLoadWindows((int)WinEnum.QiMenDunJia);
    }

	public void BeginInit(bool IsLoadPage = true)
	{
		// IsLoad mirrors the argument, so a preload with false leaves the view marked as not
		// loaded.
		IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.QiMenDunJia);
        if (IsLoadPage == true)
        {
            //打开窗口 
            UIManager.instance.ShowWindow((int)WinEnum.QiMenDunJia);
        }
    }

    // 可以添加自定义网络协议的方法（绑定）
    public void ScreenViewCodeBinding()
    {
    }
}
