/// <summary>
/// 聊天室群发
/// </summary>
public class ChatRoomSendMessage
{

    /// <summary>
    /// Wraps one message with the key of the room it is sent to.
    /// </summary>
    public ChatRoomSendMessage()
    {
    }
    /// <summary>
    /// Key
    /// </summary>
    public string MessageKey { get; set; }
    /// <summary>
    /// 发送人
    /// </summary>
    public ChatRoomMessage chatRoomMessage { get; set; }

}
