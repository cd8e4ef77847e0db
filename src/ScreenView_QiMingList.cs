/*
 * Registers a screen view that loads and unloads the QiMingList window and binds handlers for two
 * network message codes. BeginInit loads the window and shows it on the bottom layer only when
 * IsLoadPage is true, and BeginExit unloads it. The handlers call Window_QiMingList._thisPage when
 * a reply arrives, so that page has to be set by then.
 */
using BDFramework;
using BDFramework.ScreenView;
using BDFramework.Mgr;
using BDFramework.UI;
using LitJson;
using UnityEngine;

[ScreenView("QiMingList", false)]
public class ScreenView_QiMingList : IScreenView
{
    public ScreenView_QiMingList()
    {
    }

    public string Name 
    {
        get;
        private set;
    }
    
    public bool IsLoad
    {
        get;
        private set;
    }

    public void BeginExit()
    {
        IsLoad = false;
        //-------------UI Window MAKE END----------------  

        UIManager.instance.UnLoadWindows((int)WinEnum.QiMingList);
    }
    
    /// <summary>
    /// 2.0 流程 开始初始化界面
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        // IsLoad follows IsLoadPage, so loading without showing leaves IsLoad false.
        IsLoad = IsLoadPage;
        //-------------UI Window MAKE ----------------  


        UIManager.instance.LoadWindows((int)WinEnum.QiMingList , true);
        //如果需要主动调用显示，这里给false
        if(IsLoadPage)
             UIManager.instance.ShowWindow((int)WinEnum.QiMingList, true , UILayer.Bottom);

        //-------------UI Window MAKE END----------------  

        Debug.Log("进入  QiMingList") ;
    }


    /// <summary>
    /// 协议模块
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("qm/GetQiMing" , (obj) =>
        {
            ApiResult r = (ApiResult)obj;
            Window_QiMingList._thisPage.QmGetQiMing(r);
        }, false);
        
        //请求起名内容
        NetMessage.BlindCode("qm/BuyQiMing" , (obj) =>
        {
            ApiResult r = (ApiResult)obj;
            switch (r.ReturnCode)
            {
                
                // A successful purchase reuses the same page handler as qm/GetQiMing.
                case 0:
                {
                    Window_QiMingList._thisPage.QmGetQiMing(r);
                }
                    break;
                // ReturnData holds PayBean JSON; its url and the title are stored in UserData
                // before NextPage runs.
                case -1: //余额不足 需要 支付
                {
                    PayBean pr = JsonMapper.ToObject<PayBean>(r.ReturnData);
                    UserData.instance.WebViewTitle = "支付";
                    UserData.instance.WebViewUrl = pr.url ;
                    CommonUtil.NextPage("WebviewPage");
                }
                    break;
                // Any other return code only shows ReturnMessage as a toast.
                default:
                {
                    CommonUtil.Toast(r.ReturnMessage);
                }
                    break;
            }
        }, false);
    }
}
