/*
 * Screen view for the consultation form, which uses window 18, loaded and shown the same way as
 * the other screen views. Its binding handles the "ds/ImmediateWrite" reply that the form's submit
 * button posts. ReturnMessage is always shown as a toast. On ReturnCode 0 the current order is
 * marked complete, the view steps back one page, and page 1 of that order's chat messages is
 * requested on the Master plate.
 */
using BDFramework.Net;
using BDFramework.UI;
using System;

using BDFramework.ScreenView;

/// <summary>
/// ScreenView:ZiXunTianXiePage 的Code逻辑绑定
/// </summary>
[ScreenView("ZiXunTianXiePage")]
public class ScreenView_ZiXunTianXiePage : IScreenView
{
    /// <summary>
    /// 页面的name
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// 页面开启的时候，IsLoadPage代表编辑器下是否加载的标志
    /// 热更代码里，一定要付onLoading回调
    /// </summary>
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        this.IsLoad = false;

        UIManager.instance.UnLoadWindows(18);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;

        UIManager.instance.LoadWindows(18);

        //如果END为false，则表示不需要开启页面（loading）
        if (IsLoadPage)
        {
            //加载窗口，并设置所在层级
            UIManager.instance.ShowWindow(18);
        }

        //打印一个日志，方便调试
        UnityEngine.Debug.Log("进入  ZiXunTianXiePage");

    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("ds/ImmediateWrite", (api) => {

            var apiresult = (ApiResult)api;

            CommonUtil.Toast(apiresult.ReturnMessage);

            if(apiresult.ReturnCode==0)
            {
                // Set before navigating. From here on, the list shows the order as "进行中" and taps
                // on it open the chat, and the form's submit button rejects a second submission.
                MasterHelper.NowChatRoom.IsDataIntact = true;

                ScreenViewManager.instance.MainLayer.BeginToBackToNext(1, () => {

                    // ReturnData is used as the message key here, whereas the list's equivalent
                    // request uses the order number. The plate is sent as the string "Master", not
                    // as its byte value.
                    ConnecteManager.instance.OnOperationRequest(Convert.ToInt32(OptCode.ChatRoom), Convert.ToInt32(ChatRoomEnum.GetMessage),
                            new System.Collections.Generic.Dictionary<int, object> {
                                  { (int)ChatRoomEnumCode.UserId, UserData.instance.UserId },
                                  { (int)ChatRoomEnumCode.MessageKey, apiresult.ReturnData },
                                  { (int)ChatRoomEnumCode.Page,1 },
                                  { (int)ChatRoomEnumCode.Plate ,PlateEnumCode.Master.ToString() }

                    });
                });
              
            }


        },false);

    }

  
}
