using System;

/// <summary>
/// 聊天室消息体
/// </summary>
public class ChatRoomMessage
{

    /// <summary>
    /// Empty constructor kept for JSON mapping.
    /// </summary>
    public ChatRoomMessage()
    {
    }
    /// <summary>
    /// 发送人
    /// </summary>
    public int Sender { get; set; }
    /// <summary>
    /// 消息
    /// </summary>
    public string Message { get; set; }
    /// <summary>
    /// 发送时间
    /// </summary>
    public DateTime SendTime { get; set; }
    /// <summary>
    /// 消息类型  0：文本 1：图片
    /// </summary>
    public int MsgType { get; set; }
}
