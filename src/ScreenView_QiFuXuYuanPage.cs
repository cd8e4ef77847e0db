/*
 * Screen view for the QiFuXuYuanPage window. BeginInit loads the window, shows it only when
 * IsLoadPage is true, and logs entry. BeginExit clears IsLoad and unloads the window.
 */
using BDFramework;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;
using LitJson;

[UnityEngine.Scripting.Preserve]
[ScreenView("QiFuXuYuanPage", false)]
public class ScreenView_QiFuXuYuanPage : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

	public void BeginExit()
	{
		IsLoad = false;
        //删除窗口 
        UIManager.instance.UnLoadWindows((int)WinEnum.QiFuXuYuanPage);
    }

	public void BeginInit(bool IsLoadPage = true)
	{
		IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.QiFuXuYuanPage);
        // With IsLoadPage false the window is loaded but stays hidden, and IsLoad records false.
        if (IsLoadPage == true)
        {
            //打开窗口 
            UIManager.instance.ShowWindow((int)WinEnum.QiFuXuYuanPage);
        }
        Debug.Log("进入  QiFuXuYuanPage");
    }

    // 可以添加自定义网络协议的方法（绑定）
    public void ScreenViewCodeBinding()
    {
    }
}
