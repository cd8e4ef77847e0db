/*
 * Screen view for ShengJiFenXiangKe: entry loads its window and shows it only on request, and
 * ScreenViewCodeBinding registers a handler for the tg/SpreadGradeRenew reply. Return code -1
 * opens the payment URL in the web view page, 2 opens a popup carrying the server message, and any
 * other code shows that message as a toast.
 */
using BDFramework.Mgr;
using BDFramework.Net;
using BDFramework.ScreenView;
using BDFramework.UI;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
[ScreenView("ShengJiFenXiangKe", false)]
public class ScreenView_ShengJiFenXiangKe : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.ShengJiFenXiangKe);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        // IsLoad follows IsLoadPage, so a call with false loads the window without showing it and
        // leaves IsLoad false.
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.ShengJiFenXiangKe, true);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.ShengJiFenXiangKe, true, UILayer.Bottom);
        }
        Debug.Log("进入  ShengJiFenXiangKe");
    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("tg/SpreadGradeRenew", (obj) =>
        {
            ApiResult msg = (ApiResult)obj;
			// PayCallBack is cleared in the 2 and fallback branches but is left set in this -1
			// branch.
			if (msg.ReturnCode == -1)
            {
                PayBean payBean = JsonMapper.ToObject<PayBean>(msg.ReturnData);
                UserData.instance.WebViewTitle = "升级充值" ;
                UserData.instance.WebViewUrl = payBean.url;
                CommonUtil.NextPage("WebviewPage");
            }
            else if (msg.ReturnCode == 2)
            {
                // The popup prefab's layout is reached by child index: child 0/1 holds the message
                // text, and children 0/2/0 and 0/2/1 are buttons that both just destroy the popup.
                Transform transform_Popup = (GameObject.Instantiate(BDFramework.ResourceMgr.BResources.Load<GameObject>("PrefabCommon", "PopupWindow"))).transform;
                transform_Popup.GetChild(0).GetChild(1).GetComponent<Text>().text = msg.ReturnMessage;
                transform_Popup.GetChild(0).GetChild(2).GetChild(1).GetComponent<UIMessageButton>().AddClickEvent(() => {
                    GameObject.Destroy(transform_Popup.gameObject);
                });
                transform_Popup.GetChild(0).GetChild(2).GetChild(0).GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    GameObject.Destroy(transform_Popup.gameObject);
                });
                NetMessageProcessing.instance.PayCallBack = null;
            }
            else
            {
                NetMessageProcessing.instance.PayCallBack = null;
                CommonUtil.Toast(msg.ReturnMessage); 
            }
        }, false);
    }
}
