/*
 * Screen view for the QiMenDunJiaPaiPang window. It loads, shows and unloads the window the same
 * way as the other views, and it also routes the reply of qg/GetQiMenDunJiaData to that window.
 */
using BDFramework;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;
using LitJson;

[UnityEngine.Scripting.Preserve]
[ScreenView("QiMenDunJiaPaiPang", false)]
public class ScreenView_QiMenDunJiaPaiPang : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

	public void BeginExit()
	{
		IsLoad = false;
        //删除窗口 
        UIManager.instance.UnLoadWindows((int)WinEnum.QiMenDunJiaPaiPang);
    }

	public void BeginInit(bool IsLoadPage = true)
	{
		IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.QiMenDunJiaPaiPang);
        if (IsLoadPage == true)
        {
            //打开窗口 
            UIManager.instance.ShowWindow((int)WinEnum.QiMenDunJiaPaiPang);
        }
    }

    // 可以添加自定义网络协议的方法（绑定）
    public void ScreenViewCodeBinding()
    {
        // Binds a handler to the qg/GetQiMenDunJiaData key. The handler reaches the window through
        // the static Window_QiMenDunJiaPaiPang._thisPage field, so it depends on that field being
        // set when the message arrives.
        NetMessage.BlindCode("qg/GetQiMenDunJiaData", delegate (object obj)
        {
            Window_QiMenDunJiaPaiPang._thisPage.HandleQiMenDunJia((ApiResult)obj);
        });
    }
}
