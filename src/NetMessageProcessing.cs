/*
 * Keeps app-wide network callbacks on one static instance and routes pushed chat messages.
 * HttpHelper reads and clears ApiMsgCallBack. ReceiveMessage passes a consultation message on only
 * while that page is open on the room whose order number equals the message key. A
 * customer-service message goes on only while its page is open.
 */
using System;
using LitJson;

/// <summary>
/// 网络消息处理：一次性回调、支付回调、聊天上线与推送消息
/// </summary>
public class NetMessageProcessing
{
    public static NetMessageProcessing instance = new NetMessageProcessing();

    /// <summary>
    /// 支付页报告支付成功后执行
    /// </summary>
    public Action PayCallBack;

    /// <summary>
    /// 设置后，下一次请求的回包只交给它（HttpHelper 用一次即清除）
    /// </summary>
    public Action<object> ApiMsgCallBack;

    /// <summary>
    /// 连接聊天服务；新连上时绑定咨询消息（GetMessage2）。返回是否已连接
    /// </summary>
    public bool OnlineSocket()
    {
        // ToZiXun runs only after a fresh successful connect. When already connected, it is
        // skipped and true is returned.
        if (!ConnecteManager.instance.connected)
        {
            if (!ConnecteManager.instance.Connect())
            {
                CommonUtil.Toast("聊天服务连接失败");
                return false;
            }
            MasterHelper.ToZiXun();
        }
        return true;
    }

    /// <summary>
    /// 本用户该类聊天室的编号
    /// </summary>
    public string GetChatRoomKey(int type)
    {
        // For example, type 2 and user 1001 give "2_1001".
        return string.Format("{0}_{1}", type, UserData.instance.UserId);
    }

    /// <summary>
    /// 推送来的新消息交给打开着的聊天页
    /// </summary>
    public void ReceiveMessage(OperationResponse response)
    {
        var message = JsonMapper.ToObject<ChatRoomMessage>(response.ReturnData);
        if (response.Plate == PlateEnumCode.Master.ToString())
        {
            // WinCode equals QueryChatMessage only while the consultation page is open, so this
            // test stands for that page being visible.
            if (totalGamePage.WinCode == (int)SingleReturnCode.QueryChatMessage && MasterHelper.NowChatRoom != null && MasterHelper.NowChatRoom.OrderNumber == response.MessageKey)
            {
                Window_ZiXunChatPage._thisPage.SendMessage(message);
            }
        }
        else if (response.Plate == PlateEnumCode.KeFu.ToString() && Window_KeFuChatPage._thisPage != null && Window_KeFuChatPage._thisPage.IsOpen)
        {
            Window_KeFuChatPage._thisPage.SendMessage(message);
        }
    }

    public static class totalGamePage
    {
        /// <summary>
        /// 咨询聊天页打开时为 SingleReturnCode.QueryChatMessage，否则为 -1
        /// </summary>
        public static int WinCode
        {
            get
            {
                var page = Window_ZiXunChatPage._thisPage;
                return page != null && page.IsOpen ? (int)SingleReturnCode.QueryChatMessage : -1;
            }
        }
    }
}
