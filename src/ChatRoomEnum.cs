using LitJson;
/// <summary>
/// 聊天室操作码
/// </summary>
public enum ChatRoomEnum
{
    /// <summary>
    /// 连接成功
    /// </summary>
    ChatRoomOnLine,

    /// <summary>
    /// 发送消息(要求通用型业务范围比较广，但执行逻辑的时候，只能发送的时候会进行判断。采用用平台区分，客服和大师)
    /// </summary>
    SendMessage,

    /// <summary>
    /// 获取消息(接口方式不定，不定时做一次异步请求，请求的时候也做重复操作控制，要考虑一些类型的记录管理，当客服标签的时候不需要去请求)
    /// </summary>
    GetMessage,


    /// <summary>
    /// 获取消息列表
    /// </summary>
    GetChatRoomList,

    /// <summary>
    /// 进入聊天室的时候需要发送准备完毕
    /// </summary>
    SetReadyMessage
}


/// <summary>
/// 聊天室操作码
/// </summary>
public enum ChatRoomEnumCode
{
    /// <summary>
    /// Keys of the parameter dictionary sent with a chat room request; the server reads each value
    /// by these integer positions.
    /// </summary>
    UserId,

    MessageKey,

    Message,

    Page,

    Plate,

    MsgType
}

public enum PlateEnumCode : byte
{
    KeFu,

    Notice,

    /// <summary>
    /// The plate is sent as its name string, not its number.
    /// </summary>
    Master


}


/// <summary>
/// 公共服务
/// </summary>
public enum PublicProjectEnumCode
{
    UserId

}
