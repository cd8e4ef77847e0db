using System;
using System.Collections.Generic;

/// <summary>
/// 聊天室消息
/// </summary>
public class ChatRoomMessageKey
{
    public ChatRoomMessageKey()
    {
        // The list is created so chatRoomMessages is not null when the JSON gives no messages.
        this.chatRoomMessages = new List<ChatRoomMessage>();
    }
    /// <summary>
    /// 加号消息
    /// </summary>
    public List<ChatRoomMessage> chatRoomMessages { get; set; }

    /// <summary>
    /// 总页数
    /// </summary>
    public int allPage { set; get; }

	/// <summary>
	/// 作业信箱类型
	/// </summary>
	public string Plate { get; set; }
    /// <summary>
    /// 订单类型对应订单中的追问滤网  OType
    /// </summary>
    public int SecondType { get; set; }

    /// <summary>
    /// 聊天室Key
    /// </summary>
    public string MessageKey { get; set; }
	/// <summary>
	/// Expiry time of the chat room key.
	/// </summary>
	public System.DateTime ExpireTime { get; set; }

    /// <summary>
    /// 创建者ID
    /// </summary>
    public int CreateUserId { set; get; }
	/// <summary>
	/// 创建时间
	/// </summary>
	public DateTime CreateTime { get; set; }

    /// <summary>
    /// The members of this room; it stays null unless the JSON provides it.
    /// </summary>
    public List<ChatRoomMamber> Mambers { get; set; }

    /// <summary>
    /// 未读数
    /// </summary>
    public int UnreadNumber { get; set; }

    /// <summary>
    /// 最后一条消息
    /// </summary>
    public ChatRoomMessage LastMessage { get; set; }


}
